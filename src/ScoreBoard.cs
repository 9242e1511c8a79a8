/*
 * Holds one game's numeric state: per-turn score grids for the player and the opponent, plus
 * score, opponent score, dunks, lives and time. Each value setter stores the value and then pushes
 * it to the attached ScoreBoardManager, which reads it back through the getters, so ScoreBoardUI
 * must be set before any assignment. Lives and Time ignore writes unless the current game type is
 * ARCADE or TIME_TRIAL respectively.
 */
using UnityEngine;

public class ScoreBoard
{
    public enum playerType { FIRST_PLAYER, OPPONENT }

    ScoreBoardManager scoreBoardUI;
    int lives;
    int score;
    int opponentScore;
    int dunks;
    int time;

    /// <summary>
    /// Both grids are sized ROWS_COUNT by COL_COUNT and are allocated again in the constructor.
    /// </summary>
    int[,] scoreMatrix = new int[Constants.ROWS_COUNT, Constants.COL_COUNT]; 
    int[,] opponentScoreMatrix = new int[Constants.ROWS_COUNT, Constants.COL_COUNT];

    /// <summary>
    /// Exposes a grid by reference, so writes through the indexer change the board's matrix without
    /// calling UpdateScoreboard.
    /// </summary>
    public class Wrapper<T>
    {
        private T[,] array;

        public Wrapper(ScoreBoard sb, T[,] array)
        {
            this.array = array;
        }

        public T this[int x, int y]
        {
            get { return array[x, y]; }
            set { array[x, y] = value; }
        }

        public int Rows
        {
            // Returns the highest row index, one less than the row count; for a 3-row grid this is
            // 2.
            get { return array.GetUpperBound(0); }
        }

        public int Columns
        {
            get { return array.GetUpperBound(1); }
        }
    }

    public ScoreBoard(ScoreBoardManager scoreBoardUI)
    {
        scoreMatrix = new int[Constants.ROWS_COUNT, Constants.COL_COUNT];
        opponentScoreMatrix = new int[Constants.ROWS_COUNT, Constants.COL_COUNT];
        this.ScoreBoardUI = scoreBoardUI;
        // In multiplayer both score rows are cleared or redrawn at once from the current turn
        // indexes.
        if (!Constants.singlePlayer)
            ResetScoreInMultiplayer();
    }

    public Wrapper<int> Data
    {
        get { return new Wrapper<int>(this, scoreMatrix); }
    }

    public Wrapper<int> OpponentData
    {
        get { return new Wrapper<int>(this, opponentScoreMatrix); }
    }

    /// <summary>
    /// i and j must lie inside the grid or the array access throws; the UI is refreshed only for
    /// the side that changed.
    /// </summary>
    public void SetScore(int i, int j, int value, playerType pType)
    {
        if (pType == playerType.FIRST_PLAYER)
        {
            scoreMatrix[i, j] = value;
            scoreBoardUI.UpdateScoreboard(this, playerType.FIRST_PLAYER);
        }
        else
        {
            opponentScoreMatrix[i, j] = value;
            scoreBoardUI.UpdateScoreboard(this, playerType.OPPONENT);
        }
    }

    public int GetScore(int i, int j, playerType pType)
    {
        if (pType == playerType.FIRST_PLAYER)
            return scoreMatrix[i, j];
        else
        {
            Debug.Log("I " + i + " J " + j);
            return opponentScoreMatrix[i, j];
        }
    }

    public void ResetScoreInMultiplayer()
    {
        scoreBoardUI.UpdateScoreboard(this, playerType.FIRST_PLAYER);
        scoreBoardUI.UpdateScoreboard(this, playerType.OPPONENT);
    }

    public ScoreBoardManager ScoreBoardUI
    {
        get { return scoreBoardUI; }
        set { scoreBoardUI = value; }
    }
    /// <summary>
    /// Assignments are ignored outside ARCADE games. Any value below 3 starts the lives blink
    /// again.
    /// </summary>
    public int Lives
    {
        get { return lives; }
        set
        {
            if (GameManager.CurrentGameType == GameType.ARCADE)
            {
                lives = value;
                if (Lives < Constants.LIVES_FOR_ARCADE)
                    ScoreBoardUI.BlinkingLiveText();
                ScoreBoardUI.UpdateValues(this);
            }
        }
    }
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            ScoreBoardUI.UpdateValues(this);
        }
    }
    public int OpponentScore
    {
        get { return opponentScore; }
        set
        {
            opponentScore = value;
            ScoreBoardUI.UpdateValues(this);
        }
    }
    public int Dunks
    {
        get { return dunks; }
        set
        {
            dunks = value;
            ScoreBoardUI.UpdateValues(this);
        }
    }
    public int Time
    {
        get { return time; }
        set
        {
            // Time changes outside TIME_TRIAL are dropped, so time keeps its last value.
            if (GameManager.CurrentGameType == GameType.TIME_TRIAL)
            {

                time = value;
                ScoreBoardUI.UpdateValues(this);
            }
        }
    }

}
