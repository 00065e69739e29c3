using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;

public class OnAvailableMovesChange : MonoBehaviour {

    public Dropdown dropDown;
    public int pIndex;

    // Use this for initialization
    void Start () {
        dropDown.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void ValueChangeCheck() {
        int selectVal = dropDown.value;
        CramOptions opts = GlobalObjectsBehaviour.Singleton.GameOptions;
        GameRules rules = GlobalObjectsBehaviour.Singleton.GameRules;

        // The dropdown index is stored as-is as this player's available-moves value.
        opts.SetPlayerAvailableMoves(selectVal, pIndex);

        // allow/disallow the moves based on new dropdow selection
        rules.SetPlayerMoveType(GameRules.HORIZONTAL, pIndex, opts.IsMoveAllowed(CramOptions.HORIZONTAL, pIndex));
        // Rules move type 0 follows option 1 and type 1 follows option 2, so the two numberings
        // are offset by one.
        rules.SetPlayerMoveType(GameRules.VERTICAL, pIndex, opts.IsMoveAllowed(CramOptions.VERTICAL, pIndex));
    }
}
