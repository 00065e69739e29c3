/*
 * Handles a preset button that, when clicked, fills both players' orientation dropdowns for a
 * named game variant. The button's GameObject name picks the preset. The dropdown values written
 * are CramOptions codes, so the dropdowns' option order must match those codes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GameBackend2D;
using CramGame_Domineering;
using static GameBackend2D.Colours;

public class GamePresets : MonoBehaviour
{
    public Button CramPreset;
    public int BOTH_OPTION = CramOptions.BOTH;
    public int HORIZONTAL_OPTION = CramOptions.HORIZONTAL;
    public int VERTICAL_OPTION = CramOptions.VERTICAL;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ApplyPreset);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ApplyPreset()
    {
        // Cram lets both players place either way; Domineering gives player 1 vertical and player
        // 2 horizontal placements.
        if (gameObject.name == "CramPreset")
        {
            GameObject.Find("P1MovesDropDown").GetComponent<Dropdown>().value = CramOptions.BOTH;
            GameObject.Find("P2MovesDropDown").GetComponent<Dropdown>().value = CramOptions.BOTH;
        }
        else if (gameObject.name == "DomineeringPreset")
        {
            GameObject.Find("P1MovesDropDown").GetComponent<Dropdown>().value = CramOptions.VERTICAL;
            GameObject.Find("P2MovesDropDown").GetComponent<Dropdown>().value = CramOptions.HORIZONTAL;
        }
    }
}
