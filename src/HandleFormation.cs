/*
 * Serializable wrappers let Unity's inspector store an array of Transform arrays.
 */
using UnityEngine;

public class HandleFormation : MonoBehaviour {
    public formatonlist[] jagged;

}
[System.Serializable]
public class formatonlist
{
    public Transform[] formations;
}
