using CramGame_Domineering;
using UnityEngine;

public class SelectMoveTextBehavior : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
        // Shown at its editor position only while the current player may choose both directions
        // (BOTH); otherwise parked off screen.
        pos = gameObject.transform.position;
	}

    // Update is called once per frame
    void Update () {
        int moves = GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayerAvailableMoves(GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer().Id);

        if(moves == CramOptions.BOTH) {
            gameObject.transform.position = this.pos;
        } else {
            gameObject.transform.position = hidepos;
        }
	}

    private Vector2 pos;
    private readonly Vector2 hidepos = new Vector2(-10000, -10000);
}
