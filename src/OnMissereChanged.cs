/*
 * Flips the misère setting in the shared options on every dropdown change, whatever value was
 * picked, then copies the result into the game rules.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;

public class OnMissereChanged : MonoBehaviour {

    public Dropdown dropDown;

    // Use this for initialization
    void Start () {
        dropDown.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ValueChangeCheck() {
        CramOptions options = GlobalObjectsBehaviour.Singleton.GameOptions;
        GameRules rules = GlobalObjectsBehaviour.Singleton.GameRules;

        // A toggle rather than a read of the value, so two changes in a row restore the first
        // setting.
        options.ToggleMissere();

        rules.IsMissere = options.IsMissere;
    }
}
