/*
 * Builds an on-screen grid of square sprites that mirrors the shared game board, then each frame
 * lets a computer player move and repaints every cell. Start reads the template "Square" object
 * and the canvas size, and clones one square per cell row by row from the canvas top-left. It then
 * creates the search object and binds it to the shared rules. Update moves only when the current
 * player is not human and there is no winner yet. It then colours occupied cells in their owner's
 * colour and the last move's cells at reduced alpha, and resets empty cells to the template's
 * original colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CramGame_Domineering;
public class BoardBehaviour : MonoBehaviour
{
    public GameObject squareObject;
    public Vector3 LeftUpPos;
    public Vector3 RightDownPos;
    public CramMinMax minMax;
    public GameObject[,] Squares;
    public const float BOARD_SCREEN_RATIO = 0.63f;
    /// <summary>
    /// The start position is far off the board, so no cell matches the last-move highlight until an
    /// AI move is recorded.
    /// </summary>
    private Ply _lastMove = new Ply(new Move(new GameBackend2D.Pos(-10000,-10000),MoveType.HORIZONTAL));
        // Start is called before the first frame update

        void Start()
    {
        Canvas ourCanvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        squareObject = GameObject.Find("Square");
        LeftUpPos = squareObject.GetComponent<SquareBehavior>().LeftUpSquareMaxPos;
        RightDownPos = squareObject.GetComponent<SquareBehavior>().RightDownSquareMaxPos;
        squareObject = GameObject.Find("Square");
        float squareOriginalWidth =  squareObject.GetComponent<SpriteRenderer>().bounds.size.x;
        float squareOriginalHeight =  squareObject.GetComponent<SpriteRenderer>().bounds.size.y;
        float canvasHeight = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.yMax- GameObject.Find("Canvas").GetComponent<RectTransform>().rect.yMin;
        // Only 63% of the canvas height is used for the grid. Example: canvas height 1000 and 5
        // rows give 630 / 5 - 2 = 124 per square.
        canvasHeight *= BOARD_SCREEN_RATIO;
        Squares = new GameObject[GlobalObjectsBehaviour.Singleton.GameBoard.GetRows(), GlobalObjectsBehaviour.Singleton.GameBoard.GetColumns()];
        int numCols = GlobalObjectsBehaviour.Singleton.GameBoard.GetColumns();
        int numRows = GlobalObjectsBehaviour.Singleton.GameBoard.GetRows();
        // The 2 subtracted from each size is the gap that is added back when stepping positions by
        // size + 2.
        float squareHeight = canvasHeight/numRows - 2;
        float squareWidth = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.width/numCols - 2;
        var squarePos = new Vector3();
        // The first row's centre sits half a square below the canvas top.
        squarePos.y = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.yMax - squareHeight/2;
        for (int i = 0; i < GlobalObjectsBehaviour.Singleton.GameBoard.GetRows(); i++)
        {
            // x restarts at the left edge for every row.
            squarePos.x = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.xMin + squareWidth/2 ;
            for (int j = 0; j < GlobalObjectsBehaviour.Singleton.GameBoard.GetColumns();j++)
            {
                if (Squares[i, j] == null)
                {
                    Squares[i, j] = Instantiate(squareObject);
                    Squares[i, j].transform.position = squarePos;
                    Squares[i, j].transform.SetParent(ourCanvas.transform, false);
                    // The scale is set directly to the computed width and height in canvas units.
                    Squares[i, j].transform.localScale = new Vector3(squareWidth, squareHeight);
                    Squares[i,j].GetComponent<SquareBehavior>().Row = i;
                    Squares[i,j].GetComponent<SquareBehavior>().Column = j;
                    if (!GlobalObjectsBehaviour.Singleton.GameBoard.IsEmpty(i, j))
                    {
                        // The board stores the player's index plus one, so subtracting 1 gives the
                        // index into the options' player list. Empty cells never reach here.
                        int ourPiece = GlobalObjectsBehaviour.Singleton.GameBoard.GetPieceAt(new GameBackend2D.Pos(i,j)) -1;
                        Squares[i, j].GetComponent<SpriteRenderer>().material.color = new Color(GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(ourPiece).Colour[0] / 255f, 
                            GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(ourPiece).Colour[1] / 255f,
                            GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(ourPiece).Colour[2] / 255f);
                    }

                    // Every slot is null in the freshly created array, so x advances for every
                    // cell.
                    squarePos.x += squareWidth + 2;
                }
            }
            squarePos.y -= squareHeight + 2;
        }

        minMax = new CramMinMax();
        minMax.SetBoard(GlobalObjectsBehaviour.Singleton.GameRules);
    }

    private bool isAi()
    {
        return !GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer().IsHuman;
    }

    // Update is called once per frame
    void Update()
	{
		bool ai = false; // whether the AI has moved in this frame
		if (isAi())
		{
			var board = GlobalObjectsBehaviour.Singleton.GameBoard;
			var rules = GlobalObjectsBehaviour.Singleton.GameRules;
			var plies = rules.GetValidPlies();
			var winner = rules.GetWinner();
			if (winner.Id == GameBackend2D.TwoPlayerGameRules<Ply, Move, GameBoard>.NONE_PLAYER.Id)
			{
				// While more than 16 cells are empty the AI picks a random valid ply. The search
				// runs only once 16 or fewer remain.
				if (board.CountEmptyCells() > 16) // early stage of game
				{
					// Random.Range with ints excludes its upper bound, so the index stays below plies.Count.
					int randomIndex = UnityEngine.Random.Range(0, plies.Count);
					Ply ply = plies[randomIndex];
					_lastMove = ply;
					ai = true;
					GlobalObjectsBehaviour.Singleton.GameRules.CommitPly(ply);
					// The turn passes only while the game continues, so the player who made the
					// final move stays current.
					if (!GlobalObjectsBehaviour.Singleton.GameRules.IsGameOver())
					{
						GlobalObjectsBehaviour.Singleton.GameRules.ChangeTurn();
					}
				}
				else // late game stage
				{
					// The difficulty is looked up with the current player's Id used as a list
					// index. getAiDif returns -1 for a human or an out-of-range index, which the
					// search treats as EASY.
					Ply ply = minMax.GetBestPlyAlphaBeta(
						GlobalObjectsBehaviour.Singleton.GameOptions.getAiDif(
							GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer().Id));
					_lastMove = ply;
					ai = true;
					GlobalObjectsBehaviour.Singleton.GameRules.CommitPly(
						ply);
					if (!GlobalObjectsBehaviour.Singleton.GameRules.IsGameOver())
					{
						GlobalObjectsBehaviour.Singleton.GameRules.ChangeTurn();
					}
				}
			}
		}

		// A horizontal piece has its second cell one column right. Otherwise it is
		// one row down.
		Move lastMove = _lastMove.Move;
		// Only the AI branches set _lastMove, so the highlight always marks the most recent AI
		// move and persists across frames.
		var piece1Pos = lastMove.GetStartPos();
		var piece2Pos = new GameBackend2D.Pos();
		if (_lastMove.Move.GetMovingPiece() == MoveType.HORIZONTAL)
		{
			piece2Pos.X = piece1Pos.X + 1;
			piece2Pos.Y = piece1Pos.Y;
		}
		else
		{
			piece2Pos.X = piece1Pos.X;
			piece2Pos.Y = piece1Pos.Y + 1;
		}

		for (int i = 0; i < GlobalObjectsBehaviour.Singleton.GameBoard.GetRows(); i++)
		{
			for (int j = 0; j < GlobalObjectsBehaviour.Singleton.GameBoard.GetColumns(); j++)
			{
				if (!GlobalObjectsBehaviour.Singleton.GameBoard.IsEmpty(i, j))
				{
					Color ourColour;
					// Full alpha is 255. Cells of the last move drop to 164 of 255, which makes
					// them partly transparent.
					float ColourAlpha = 255;
					// Pos.X is the column and Pos.Y is the row, so j is compared with X and i with
					// Y.
					if ((i == piece1Pos.Y && j == piece1Pos.X) || (i == piece2Pos.Y && j == piece2Pos.X))
					{
						ColourAlpha = 164;
					}

					int currentPlayerIndex =
						GlobalObjectsBehaviour.Singleton.GameBoard.GetPieceAt(new GameBackend2D.Pos(i, j)) - 1;
					ourColour = new Color(GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(currentPlayerIndex).Colour[0] / 255f,
						GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(currentPlayerIndex).Colour[1] / 255f,
						GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(currentPlayerIndex).Colour[2] / 255f,
						ColourAlpha / 255f);
					// While a square has WillBeShown set, it is left untouched this frame.
					if (Squares[i, j].GetComponent<SquareBehavior>().WillBeShown)
					{
						continue; //dont do anything until behaviour is processed
					}

					// Only in the frame the AI moved do its two cells get their colour through
					// DelayedColourSet with a 500 argument. In later frames they are coloured
					// immediately like the rest.
					if (ai)
					{
						if ((i == piece1Pos.Y && j == piece1Pos.X) ||
						    (i == piece2Pos.Y && j == piece2Pos.X))
						{
							Squares[i, j].GetComponent<SquareBehavior>().DelayedColourSet(ourColour, 500);
							continue;
						}
					}

					Squares[i, j].GetComponent<SquareBehavior>().ApplyColor(ourColour);
				}
				else
				{
					// Empty cells take the OriginalColor of the template square, not of the clone.
					SquareBehavior ourSquare = squareObject.GetComponent<SquareBehavior>();
					Squares[i, j].GetComponent<SquareBehavior>().ApplyColor(ourSquare.OriginalColor);
				}
			}
		}
	}
}
