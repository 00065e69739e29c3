/*
 * Shows whose turn it is, using the current player's name and colour at size 30, and clears the
 * text once there is a winner.
 */
using UnityEngine;
using UnityEngine.UI;
using CramGame_Domineering;
using GameBackend2D;
using static GlobalFunctions;

public class TurnWinnerTextBehaviour : MonoBehaviour {
    private Text textComponent;

    public Vector2 InitPos = new Vector2(-114, 38);

    // Use this for initialization
    void Start () {
        textComponent = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {
        // Any winner id other than NONE_PLAYER's means the game is over.
        if(GlobalObjectsBehaviour.Singleton.GameRules.GetWinner().Id != 
            GameRules.NONE_PLAYER.Id) {
            textComponent.text = string.Empty;
            return;
        }

        Player p = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
        textComponent.text = "Turn: " + p.Name;
        textComponent.color = new Color((float)(p.Colour[0] / 255.0), (float)(p.Colour[1] / 255.0),
            (float)(p.Colour[2] / 255.0));
        textComponent.fontSize = 30;
	}
}
