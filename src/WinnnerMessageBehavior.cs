/*
 * Shows the winner's name in their colour once the game has a winner, and parks the message far
 * off-screen otherwise. While shown, the text blinks once per second of wall-clock time.
 */
using UnityEngine;
using UnityEngine.UI;
using CramGame_Domineering;
using GameBackend2D;

public class WinnnerMessageBehavior : MonoBehaviour {
    protected Text textComponent;
    public Vector2 HidePos = new Vector2(-1090000, -1010000);
    public Vector2 InitPos = new Vector2(-13, 98);

    // Use this for initialization
    void Start () {
        textComponent = GetComponentInChildren<Text>();
        // The editor placement replaces the default InitPos, and the message returns there when
        // shown.
        InitPos.x = gameObject.transform.position.x;
        InitPos.y = gameObject.transform.position.y;
    }

    // Update is called once per frame
    void Update () {
        if (GlobalObjectsBehaviour.Singleton.GameRules.GetWinner().Id != GameRules.NONE_PLAYER.Id) {  
            gameObject.transform.position = InitPos;

            Player p = GlobalObjectsBehaviour.Singleton.GameRules.GetWinner();
            var winner = "Winner is " + p.Name;

            long mSec = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
            long seconds = mSec / 1000;
            // Even seconds blank the text: at 5,300 ms (second 5) it shows, and at 6,100 ms
            // (second 6) it is empty.
            if (seconds % 2 == 0) { 
                winner = string.Empty;
            }

            textComponent.text = winner;
            textComponent.color = new Color((float)(p.Colour[0] / 255.0), (float)(p.Colour[1] / 255.0), 
                (float)(p.Colour[2] / 255.0));
            textComponent.fontSize = 36;
        } else {
            gameObject.transform.position = HidePos;
        }
	}
}
