/*
 * Runs one of the two orientation-choice buttons. The same script is on both and branches on the
 * object name: "ButtonHorizontalMoveSelection" is horizontal and any other name is treated as
 * vertical. Each frame it reads which orientations the current player may use. It shows the button
 * at its start position or moves it to HiddenPos, and presses it automatically when that
 * orientation is the only one allowed. A press colours this orientation's pair of helper squares
 * in the current player's colour and greys the other pair. It also clears the other button's
 * pressed flag and restyles the "TextSelectMove" label.
 */
using CramGame_Domineering;
using UnityEngine;
using UnityEngine.UI;

public class CanvasHorizontalSelectionBehaviour : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start, where the click listener is attached.
    /// </summary>
    Button btn;

    /// <summary>
    /// Set by this button's DoOnClick and cleared by the other button's DoOnClick, so at most one
    /// is left true after a press.
    /// </summary>
    public bool pressed;

    /// <summary>
    /// Only one of these two positions is filled per instance, taken from the initial transform
    /// position in Start.
    /// </summary>
    public Vector2 HorizontalSelectionPos;
    public Vector2 VerticalSelectionPos;

    public Color DefaultColour = new Color(201/255f, 201/255f, 201/255f);

    /// <summary>
    /// A position far outside the visible canvas, used to hide the button without disabling it.
    /// </summary>
    public readonly Vector2 HiddenPos = new Vector2(-100000, -1000000);

    // Start is called before the first frame update
    void Start()
    {
        btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(DoOnClick);

        // The object name alone decides whether this instance acts as the horizontal or the
        // vertical button.
        if ((this.gameObject.name == "ButtonHorizontalMoveSelection"))
            HorizontalSelectionPos = gameObject.transform.position;
        else
            VerticalSelectionPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        var currentPlayer = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
        int movesAvailable =
            GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayerAvailableMoves(currentPlayer.Id);
        if ((this.gameObject.name == "ButtonHorizontalMoveSelection"))
        {
            if (movesAvailable == CramOptions.BOTH || movesAvailable == CramOptions.HORIZONTAL)
            {
                gameObject.transform.position = HorizontalSelectionPos;
                // When this orientation is the only one allowed, DoOnClick runs every frame and
                // reapplies the same colours and flags.
                if (movesAvailable != CramOptions.BOTH)
                {
                    DoOnClick();
                }
            }
            else
            {
                 // The player cannot use this orientation, so the button is moved off-screen.
                 gameObject.transform.position = HiddenPos;
            }
        }
        else
        {
            if (movesAvailable == CramOptions.BOTH || movesAvailable == CramOptions.VERTICAL)
            {
                gameObject.transform.position = VerticalSelectionPos;
                if (movesAvailable != CramOptions.BOTH)
                {
                    DoOnClick();
                }
            }
            else
            {
                gameObject.transform.position = HiddenPos;
            }  
        }
    }

    void DoOnClick()
    {

        // Stops the prompt flashing and shows it in the current player's colour at size 28.
        GameObject.Find("TextSelectMove").GetComponent<TextSelectMoveBehaviour>().Flash = false;
        var currentPlayer = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
        GameObject.Find("TextSelectMove").GetComponent<Text>().color =
            new Color(currentPlayer.Colour[0]/255f, currentPlayer.Colour[1]/255f,currentPlayer.Colour[2]/255f);
        GameObject.Find("TextSelectMove").GetComponent<Text>().fontSize = 28;
        pressed = true;
        if ((this.gameObject.name == "ButtonHorizontalMoveSelection"))
        {
            GameObject horizontalFixingBlock1 = GameObject.Find("SquareHelper");
            GameObject horizontalFixingBlock2 = GameObject.Find("SquareHelper1");
            currentPlayer = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
            // Player colour bytes are divided by 255 to give Unity's 0–1 channel range.
            horizontalFixingBlock1.GetComponent<SpriteRenderer>().color  = new Color(currentPlayer.Colour[0]/255f, currentPlayer.Colour[1]/255f,currentPlayer.Colour[2]/255f);
            horizontalFixingBlock2.GetComponent<SpriteRenderer>().color =  new Color(currentPlayer.Colour[0]/255f, currentPlayer.Colour[1]/255f,currentPlayer.Colour[2]/255f);
            GameObject verticalFixingBlock1 = GameObject.Find("SquareHelper2");
            GameObject verticalFixingBlock2 = GameObject.Find("SquareHelper3");
            verticalFixingBlock1.GetComponent<SpriteRenderer>().color = DefaultColour;
            verticalFixingBlock2.GetComponent<SpriteRenderer>().color = DefaultColour;
            // Clears the other button's flag so only this orientation stays pressed.
            GameObject.Find("ButtonVerticalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed =
                false;
        }
        else
        {
            GameObject verticalFixingBlock1 = GameObject.Find("SquareHelper2");
            GameObject verticalFixingBlock2 = GameObject.Find("SquareHelper3");
            currentPlayer = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
            verticalFixingBlock1.GetComponent<SpriteRenderer>().color = new Color(currentPlayer.Colour[0]/255f, currentPlayer.Colour[1]/255f,currentPlayer.Colour[2]/255f);
            verticalFixingBlock2.GetComponent<SpriteRenderer>().color  = new Color(currentPlayer.Colour[0]/255f, currentPlayer.Colour[1]/255f,currentPlayer.Colour[2]/255f);
            GameObject horizontalFixingBlock1 = GameObject.Find("SquareHelper");
            GameObject horizontalFixingBlock2 = GameObject.Find("SquareHelper1");
            
            horizontalFixingBlock1.GetComponent<SpriteRenderer>().color = DefaultColour;
            horizontalFixingBlock2.GetComponent<SpriteRenderer>().color = DefaultColour;
            GameObject.Find("ButtonHorizontalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed =
                false;
        }
    }
    
    
}
