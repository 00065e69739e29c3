/*
 * Fills a dropdown once, at start, with the move directions the current player may use. The
 * player's allowed-move code comes from the shared game options and is mapped to one or both of
 * "HORIZONTAL" and "VERTICAL".
 */
using CramGame_Domineering;
using GameBackend2D;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveSelectionBehavior : MonoBehaviour {
    
    // Use this for initialization
	void Start () {
        Dropdown dd = GetComponent<Dropdown>();
        dd.ClearOptions();

        List<string> options = new List<string>();
        Player p = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
        int m = GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayerAvailableMoves(p.Id);
        // BOTH adds both entries, VERTICAL adds only vertical, and every other value falls through
        // to horizontal only.
        if(m == CramOptions.BOTH) {
            options.Add("HORIZONTAL");
            options.Add("VERTICAL");
        }else if(m == CramOptions.VERTICAL) {
            options.Add("VERTICAL");
        } else {
            options.Add("HORIZONTAL");
        }
        dd.AddOptions(options);
        

	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
