/*
 * Applies a colour dropdown choice to player 1 or player 2. The selected index is mapped to a byte
 * colour, the player is chosen from the dropdown's object name, and the colour is stored in the
 * shared options. The updated Player is then copied into the game rules so both stay in step.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;
using static GlobalFunctions;


public class OnColourChange : MonoBehaviour {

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
        byte[] colour;

        // When the index has no entry, TryGetValue leaves colour null.
        GlobalFunctions.OptionToByteColour.TryGetValue(selectVal, out colour);

        string name = gameObject.name;
        // Any object name other than the two below keeps player index 0.
        int player = 0;

        if (name == "DropdownP1Colour") {
            player = 0;
        } else if(name == "DropdownP2Colour") {
            player = 1;
        }

        CramOptions options = GlobalObjectsBehaviour.Singleton.GameOptions;
        GameRules rules = GlobalObjectsBehaviour.Singleton.GameRules;

        options.setPlayerColour(colour, player);

        rules.SetPlayer(player, options.GetPlayer(player));
    }
}
