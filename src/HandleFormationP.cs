/*
 * Player formations; GameHandlerSP copies each Transform's position in jagged[FormP] to a player.
 */
using UnityEngine;

public class HandleFormationP : MonoBehaviour {
    public formatonlistP[] jagged;
}

    [System.Serializable]
    public class formatonlistP
    {
        public Transform[] formations;
    }
