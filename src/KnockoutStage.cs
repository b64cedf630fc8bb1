/*
 * Puts every flag except the player's saved one onto the objects tagged knockoutteam. Start reads
 * the flag index from the flagP preference, collects the other sprites in order, then gives list
 * entry i to team i, so there must be at least as many remaining flags as teams.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KnockoutStage : MonoBehaviour {
    public Sprite[] flagsP;
    private Sprite playerFlag;
    private int counterflag;
    private GameObject[] knockoutteams;
    private List<Sprite> knockeoutTeamFlags = new List<Sprite>();

    // Use this for initialization
    void Start ()
    {
        
        if (this.gameObject.activeSelf)
        {
            counterflag = PlayerPrefs.GetInt("flagP", 0);
            print(counterflag);
            playerFlag = this.flagsP[counterflag];
            knockoutteams = GameObject.FindGameObjectsWithTag("knockoutteam");
            fillKnockoutTeamsArray();
            fillKnockoutTeamsFlags();
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    void fillKnockoutTeamsFlags()
    {
        for (int i = 0; i < knockoutteams.Length; i++)
        {
            knockoutteams[i].GetComponent<Image>().sprite = knockeoutTeamFlags[i];
        }
    }

    void fillKnockoutTeamsArray()
    {
        for (int i = 0; i < flagsP.Length; i++)
        {
            // Comparing names drops every sprite named like the player's flag.
            if (flagsP[i].name != playerFlag.name)
            {
                knockeoutTeamFlags.Add(flagsP[i]);
            }
        }
    }
}
