/*
 * Stores whether the first player should change between games. Dropdown index 0 turns the switch
 * off, and every other index turns it on.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;

public class OnSwitchFirstPlayerDropDownChanged : MonoBehaviour {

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
        CramOptions options = GlobalObjectsBehaviour.Singleton.GameOptions;

        // Only the option flag is written here; the rules are not touched.
        if (selectVal == 0) {
            options.DoSwitchPlayerWhoMovesFirst = false;
        } else {
            options.DoSwitchPlayerWhoMovesFirst = true;
        }
    }
}
