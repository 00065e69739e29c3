/*
 * Each board square handles clicks and hovering by a human player. A click is ignored once there
 * is a winner or when an AI is to move. Otherwise the square reads the selected direction from the
 * two selection buttons. It then searches the rules' valid plies for one of that direction that
 * starts on this square or on the square just before it, and either commits that ply and passes
 * the turn or shows a "not allowed" message. Hovering paints this square and the neighbour that
 * the ply would cover in the current player's colour, and leaving the square restores both. A
 * separate timer applies a colour after a delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CramGame_Domineering;
using GameBackend2D;


public class SquareBehavior : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Caches the renderer; OriginalColor records the start colour, which hover exit and
        // ApplyBackupColor restore.
        this.mRenderer = GetComponent<SpriteRenderer>();
        OriginalColor = mRenderer.material.color;

    }

    /// <summary>
    /// True from a DelayedColourSet call until the frame after its colour has been applied.
    /// </summary>
    public bool WillBeShown {get; set;}

    public Vector2 LeftUpSquareMaxPos;
    public Vector2 RightDownSquareMaxPos;
    public Color OriginalColor;

    private SpriteRenderer mRenderer;

    /// <summary>
    /// This square's board row and column, matched against ply start positions and used to index
    /// neighbours in BoardBehaviour.Squares.
    /// </summary>
    public int Row;
    public int Column;

    /// <summary>
    /// The colour waiting to be applied and its delay in milliseconds, both consumed by Update.
    /// </summary>
    private Color _colorToSet;
    private long _delay;

    /// <summary>
    /// The results of inAvailableMoves: no matching ply, a ply starting on this square, or a ply
    /// starting on the square before it (one column back for horizontal, one row back for
    /// vertical).
    /// </summary>
    private const int NO_AVAIL_MOVES = 0;
    private const int THIS_START = 1;
    private const int OTHER_START = 2;

    #region colorAnimations
    /// <summary>
    /// Starts a wall-clock millisecond timer; a later call restarts it and replaces the pending
    /// colour. Example: with delay 300 the colour lands on the first frame at least 300 ms after
    /// the call.
    /// </summary>
    public void DelayedColourSet(Color color, int delay) {
        _startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond ;
        _delay = delay;
        _colorToSet = color;
        WillBeShown = true;
    }
    
    void Update () { 
        // A start time of -1 means nothing is pending, so WillBeShown is cleared here, one frame
        // after the colour was applied.
        if(_startTime == -1) {
            WillBeShown = false;
            return;
        }
        long currentTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - _startTime;

        // Resetting the start time to -1 makes each pending colour apply once only.
        if (currentTime >= _delay) {
            mRenderer.material.color = _colorToSet;
            _startTime = -1;
        }
	}
    #endregion

    /// <summary>
    /// Nothing is pending until DelayedColourSet is called.
    /// </summary>
    private long _startTime = -1;

    void OnMouseDown() { // commit a move
        // Any winner id other than NONE_PLAYER's means the game has ended, so the click does
        // nothing.
        if (GlobalObjectsBehaviour.Singleton.GameRules.GetWinner().Id != GameRules.NONE_PLAYER.Id)
            return; // game over

        // Clicks are ignored while an AI player is to move.
        if (isAi()) {
            return;// ai moves
        }
        

        GameObject NotAllowedMoveText = GameObject.Find("NotAllowedMoveText");

        // inAvailableMoves calls getMoveType, which throws when neither direction button is
        // pressed; the throw ends this handler before any move is committed.
        int inmoves = inAvailableMoves();
        if(inmoves == NO_AVAIL_MOVES) {
            MoveType typ = getMoveType();

            // The rejection message takes the current player's colour, with each byte scaled from
            // 0–255 to 0–1 (for example 255 becomes 1.0 and 0 stays 0).
            Text textComponent = NotAllowedMoveText.GetComponent<Text>();
            Player p = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
            textComponent.color = new Color((float)(p.Colour[0] / 255.0), (float)(p.Colour[1] / 255.0), (float)(p.Colour[2] / 255.0));

            if(typ == MoveType.HORIZONTAL)
                 textComponent.text = "Not a Horizontal move!";
            else
                textComponent.text = "Not a Vertical move!"; 

            NotAllowedMoveText.GetComponent<NotAllowedMoveTextBehavior>().Show = true;

            return;
        } else {
            // Clears any earlier rejection message before the move is committed.
            NotAllowedMoveText.GetComponent<NotAllowedMoveTextBehavior>().Show = false;

            CommitMove(this.getMoveType(), inmoves);
        }
    }

    /// <summary>
    /// When both buttons read pressed, horizontal takes precedence. Before throwing, it enlarges
    /// the "select move" text, tints it with the current player's colour and turns on its flashing.
    /// </summary>
    private MoveType getMoveType() { // return current move selection -- or throw Exception if Player has no valid move selection
        MoveType selecteType = MoveType.HORIZONTAL;
        bool HorisontalButtonPressed = GameObject.Find("ButtonHorizontalMoveSelection")
            .GetComponent<CanvasHorizontalSelectionBehaviour>().pressed;
        bool verticalButtonPressed = GameObject.Find("ButtonVerticalMoveSelection")
            .GetComponent<CanvasHorizontalSelectionBehaviour>().pressed;

        if(HorisontalButtonPressed) {
            selecteType = MoveType.HORIZONTAL;
        } else if(verticalButtonPressed) {
            selecteType = MoveType.VERTICAL;
        } else {
            Player p = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
            GameObject.Find("TextSelectMove").GetComponent<Text>().color = new Color((float)(p.Colour[0] / 255.0), (float)(p.Colour[1] / 255.0), (float)(p.Colour[2] / 255.0));
            GameObject.Find("TextSelectMove").GetComponent<Text>().fontSize = 36;
            GameObject.Find("TextSelectMove").GetComponent<TextSelectMoveBehaviour>().Flash = true;
            // disallow move if no HORS or VERS are selected
            throw new Exception("Exception will be handled by user. Player has to select move first.");
        }

        return selecteType;
    }

    /// <summary>
    /// Matches the selected direction against the current valid plies. A ply starting on this
    /// square is checked first, and a ply starting on the previous square only after that. Example:
    /// a horizontal click at column 0 gives a previous column of -1, which is out of bounds, so
    /// only THIS_START or NO_AVAIL_MOVES can be returned.
    /// </summary>
    private int inAvailableMoves() {
        List<Ply> plies = GlobalObjectsBehaviour.Singleton.GameRules.GetValidPlies();
        MoveType mtype = getMoveType();

        foreach (Ply p in plies) {
            Pos pos = p.Move.GetStartPos();
            if (pos.X == Column && pos.Y == Row) {
                if (mtype == p.Move.GetMovingPiece())
                    return THIS_START;

            }

        }

        // The previous square is built from Row and Column - 1 for horizontal, or Row - 1 and
        // Column for vertical, and it is skipped when it lies outside the board.
        if (mtype == MoveType.HORIZONTAL) {
            Pos previousPos = new Pos(Row, Column - 1);
            if (GlobalObjectsBehaviour.Singleton.GameBoard.IsWithinBounds(previousPos)) {
                foreach (Ply p in plies) {
                    Pos pos = p.Move.GetStartPos();
                    if (pos.X == previousPos.X && pos.Y == previousPos.Y) {
                        if (mtype == p.Move.GetMovingPiece())
                            return OTHER_START;
                    }
                }
            }

        } else {
            Pos previousPos = new Pos(Row - 1, Column);
            if (GlobalObjectsBehaviour.Singleton.GameBoard.IsWithinBounds(previousPos)) {
                foreach (Ply p in plies) {
                    Pos pos = p.Move.GetStartPos();
                    if (pos.X == previousPos.X && pos.Y == previousPos.Y) {
                        if (mtype == p.Move.GetMovingPiece())
                            return OTHER_START;
                    }
                }
            }
        }

        return NO_AVAIL_MOVES;
    }

    private bool isAi() {
        return !GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer().IsHuman;
    }

    /// <summary>
    /// Preview only: shows where the piece would go, and nothing is committed.
    /// </summary>
    void OnMouseOver() { // display 2 squares of current player color
        if (Application.platform == RuntimePlatform.Android) // don't want changing laser colours on android mouse clicks
            return;

        if (GlobalObjectsBehaviour.Singleton.GameRules.GetWinner().Id != GameRules.NONE_PLAYER.Id)
            return; // game over

        if (isAi()) {
            return;
        }

        // Nothing is painted when no ply fits here or when the covered neighbour lies off the
        // board.
        int inmoves = inAvailableMoves();

        if (inmoves == NO_AVAIL_MOVES) {
            return;
        }

        GameObject neighbour = this.GetNeighbourSquare(inmoves);
        if (neighbour == null) {
            return;
        }

        this.ApplyCurrentPlayerColor();
        neighbour.GetComponent<SquareBehavior>().ApplyCurrentPlayerColor();
    }

    /// <summary>
    /// Colour bytes are scaled from 0–255 to 0–1, as for the messages.
    /// </summary>
    public void ApplyCurrentPlayerColor() {
        Player p = GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer();
        mRenderer.material.color = new Color((float)(p.Colour[0] / 255.0), (float)(p.Colour[1] / 255.0), (float)(p.Colour[2] / 255.0));
    }

    /// <summary>
    /// Sets the colour at once, without the delay timer.
    /// </summary>
    public void ApplyColor(Color color) {
        mRenderer.material.color = color;
    }

    /// <summary>
    /// startPos is one of the inAvailableMoves results; with OTHER_START the move's start shifts
    /// back one square. Example: a horizontal move at row 3, column 5 with OTHER_START commits a
    /// move that starts at row 3, column 4.
    /// </summary>
    public void CommitMove(MoveType moveType, int startPos) {
        int stepRow = 0;
        int stepCol = 0;
        if(startPos == OTHER_START) { // -1 one square left or down
            if (moveType == MoveType.HORIZONTAL) {
                stepCol = -1;
            } else {
                stepRow = -1;
            }
        }

        Move move = new Move(new Pos(this.Row + stepRow, this.Column + stepCol), moveType);
        Ply ply = new Ply(move);

        GlobalObjectsBehaviour.Singleton.GameRules.CommitPly(ply);

        if (GlobalObjectsBehaviour.Singleton.GameRules.IsGameOver()) { // if game is over, don't change the turn
            return;   
        }

        GlobalObjectsBehaviour.Singleton.GameRules.ChangeTurn();

    }

    /// <summary>
    /// Returns the square after this one (THIS_START, step +1) or before it (OTHER_START, step -1)
    /// along the selected direction, or null when that square is off the board. The vertical branch
    /// runs whenever horizontal is not pressed, including when neither button is pressed.
    /// </summary>
    private GameObject GetNeighbourSquare(int direction) {
        int step = 1;

        if(direction == OTHER_START) {
            step = -1;
        }

        bool HorisontalButtonPressed = GameObject.Find("ButtonHorizontalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed;
        bool verticalButtonPressed = GameObject.Find("ButtonVerticalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed;

        if (HorisontalButtonPressed) {
            if (GlobalObjectsBehaviour.Singleton.GameBoard.IsWithinBounds(new Pos(this.Row, this.Column + step))) {

                GameObject neighbour = GameObject.Find("BoardObject").GetComponent<BoardBehaviour>()
                    .Squares[this.Row, this.Column + step];
                return neighbour;
            }
        } else {
            if (GlobalObjectsBehaviour.Singleton.GameBoard.IsWithinBounds(new Pos(this.Row + step, this.Column))) {

                GameObject neighbour = GameObject.Find("BoardObject").GetComponent<BoardBehaviour>()
                    .Squares[this.Row + step, this.Column];
                return neighbour;
            }

        }
        return null;
    }

    void OnMouseExit() { // disable current current player color on square mouse exited
        if (Application.platform == RuntimePlatform.Android) // don't want changing laser colours on android mouse clicks
            return;

        if (isAi()) {
            return;
        }

        mRenderer.material.color = OriginalColor;

        // Reset both possible neighbours, because the preview may have used either one.
        GameObject neighbour = this.GetNeighbourSquare(THIS_START);
        if(neighbour != null) {
            neighbour.GetComponent<SquareBehavior>().ApplyBackupColor();
        }

        neighbour = this.GetNeighbourSquare(SquareBehavior.OTHER_START);
        if (neighbour != null) {
            neighbour.GetComponent<SquareBehavior>().ApplyBackupColor();
        }
    }

    /// <summary>
    /// Restores the colour recorded in Start.
    /// </summary>
    public void ApplyBackupColor() {
        mRenderer.material.color = this.OriginalColor;
    }

}
