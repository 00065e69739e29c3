/*
 * Undo button. Each frame it is disabled and moved off-screen while the board is empty, and
 * restored to its start position otherwise. A press undoes the last move; when the last move came
 * from an AI, it also undoes the move before it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UndoButtonBehaviour : MonoBehaviour, IPointerDownHandler
{

    private Button button;
    private Vector2 originalPos;

    // Use this for initialization
    void Start () {
        button = gameObject.GetComponent<Button>();
        originalPos = gameObject.transform.position;
	}

    // Update is called once per frame
    void Update () {
        var board = GlobalObjectsBehaviour.Singleton.GameBoard;

        // The button is hidden while there is nothing on the board to undo.
        if (board.IsWholeBoardEmpty()) {
            button.enabled = false;
            button.transform.position = new Vector3(-10000, -10000);
        } else {
            button.enabled = true;
            button.transform.position = new Vector2(originalPos.x, originalPos.y);
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        var rules = GlobalObjectsBehaviour.Singleton.GameRules;
        var board = GlobalObjectsBehaviour.Singleton.GameBoard;

        // Example: a human moves and the AI replies; one press removes both moves. The second undo
        // is skipped if the first one emptied the board.
        if (!rules.GetLastPlayerMoved().IsHuman) {
            rules.UndoLastMove();

            if (!board.IsWholeBoardEmpty()) {
                rules.UndoLastMove();
            }
        } else {
            rules.UndoLastMove();
        }
    }
}
