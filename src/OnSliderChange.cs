/*
 * Resizes the board from a rows or columns slider. It reads both current sizes and replaces the
 * one that this slider's object name selects. It then resets the rules, rebuilds the board, and
 * records the sizes in the options. Finally it applies the options' first-player switch to the
 * rules.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnSliderChange : MonoBehaviour {

    public Slider mainSlider;

    // Use this for initialization
    void Start () {
        mainSlider.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ValueChangeCheck() {
        int rows = GlobalObjectsBehaviour.Singleton.GameBoard.GetRows();
        int columns = GlobalObjectsBehaviour.Singleton.GameBoard.GetColumns();

        if(gameObject.name == "SliderRows") {
            // The float slider value is truncated, so 7.6 becomes 7.
            rows = (int)mainSlider.value;
        } else if (gameObject.name == "SliderColumns") {
            columns = (int)mainSlider.value;
        }

        // The rules are reset and the board re-initialised even when the name matched neither
        // slider and the sizes are unchanged.
        GlobalObjectsBehaviour.Singleton.GameRules.Reset();
        GlobalObjectsBehaviour.Singleton.GameBoard.Init(rows, columns);

        GlobalObjectsBehaviour.Singleton.GameOptions.Rows = rows; // otherwise it'll get overwritten when color, diff change
        GlobalObjectsBehaviour.Singleton.GameOptions.Columns = columns;

        GlobalObjectsBehaviour.Singleton.GameOptions.SwitchPlayerThatMovesFirst();
        GlobalObjectsBehaviour.Singleton.GameRules.SetFirstPlayerToMove(GlobalObjectsBehaviour.Singleton.GameOptions.PlayerToMoveFirst);
    }
}
