/*
 * Applies a difficulty dropdown choice to player 1 or player 2. Index 0 makes that player human,
 * and any higher index makes it an AI. The player is chosen from the object name, the choice is
 * stored in the shared options, and the updated Player is then pushed into the game rules.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;
using static GlobalFunctions;

public class OnDifficultyChanged : MonoBehaviour {

    public Dropdown dropDown;

    // Use this for initialization
    void Start () {
        dropDown.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ValueChangeCheck() {
        int selectVal = dropDown.value;
        string name = gameObject.name;
        int player = 0;

        // Unmatched names default to player index 0.
        if (name == "DropDownP1Diff") {
            player = 0;
        } else if (name == "DropDownP2Diff") {
            player = 1;
        }

        CramOptions options = GlobalObjectsBehaviour.Singleton.GameOptions;
        GameRules rules = GlobalObjectsBehaviour.Singleton.GameRules;


        if (selectVal == 0) { // HUMAN
            options.setHumanAI(true, player, 0);
        } else {// AI

            // Example: dropdown index 3 gives an AI difficulty of 2.
            options.setHumanAI(false, player, selectVal - 1); // AI with difficulty 0 = 1 in dropdown
        }

        rules.SetPlayer(player, options.GetPlayer(player));
    }
}
