/*
 * Copies a name input field into player 1 or player 2 on every edit of the text. The player is
 * chosen from the object name, the name is stored in the options, and the updated Player is passed
 * to the rules.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;

public class OnPlayerNameChange : MonoBehaviour {

    public InputField inputField;

	// Use this for initialization
	void Start () {
        inputField.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ValueChangeCheck() {
        string name = gameObject.name;
        // Names other than the two checked below fall back to player index 0.
        int player = 0;

        if (name == "InputP1Name") {
            player = 0;
        } else if (name == "InputP2Name") {
            player = 1;
        }

        CramOptions options = GlobalObjectsBehaviour.Singleton.GameOptions;
        GameRules rules = GlobalObjectsBehaviour.Singleton.GameRules;

        options.setPlayerName(inputField.text, player);

        rules.SetPlayer(player, options.GetPlayer(player));
    }
}
