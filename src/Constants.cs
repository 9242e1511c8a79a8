/*
 * Holds game-wide values in three kinds. Const strings serve as tags, hierarchy names, scene
 * names, store and leaderboard identifiers, and on-screen messages. Const numbers hold mode rules
 * and layout sizes. Public static fields act as shared mutable game state. Consts are fixed at
 * compile time, while the static fields can be read and written by any script and, because they
 * belong to the class rather than to a scene object, keep their values across scene loads until
 * code resets them.
 */
using UnityEngine;

public class Constants
{
    public const string PARTICLE_PATH = "Prefabs/ParticlePrefab";
    public const string BALL_PORT_TARGET_TAG = "Target";
    public const string LIFE_DETECTION_COLLIDER_TAG = "LifeDudctionCollider";
    public const string NOT_SUFFICIENT_DUNKS = "Need  more Dunks";
    public const string UNLOCK_THEME_HEADING = "Unlock Theme";
    public const string NEED_DUNKS = "";
    public const string BALL1_TAG = "Ball1";
    public const string BALL2_TAG = "Ball2";
    public const string BALL3_TAG = "Ball3";
    public const string BALLS_PARENT_TAG = "UserBalls";
    public const string AI_BALLS_PARENT_TAG = "AIBalls";
    public const string AI_BALL1_TAG = "AIBall1";
    public const string AI_BALL2_TAG = "AIBall2";
    public const string AI_BALL3_TAG = "AIBall3";
    public const string MACHINES_PARENT_NAME_IN_HIERARCHY = "MachineSelection";
    public const string AI_MACHINES_PARENT_NAME_IN_HIERARCHY = "MachineSelectionAI";
    public const string NO_INTERNET_CONNECTION = "No internet connection";
    public const string NO_ITEM_TO_RESTORED = "No item to restore";
    public const string ITEM_RESTORED = "All your previously purchased products restored succcessfully";
    public const string SINGLE_PLAYER_SCENE_NAME = "SinglePlayer";
    public const string MULTI_PLAYER_SCENE_NAME = "Multiplayerscene";
    public const string AI_CAMERA = "AICamera";
    public const string AI_BASKET_NAME_IN_HIERARCHY = "AIBasket";
    public const string AVATAR_INDEX  = "avtarIndex";
    public const string THEME_INDEX = "themeIndex";
    public const string TIME_TRAIL = "TimeTrail";
    public const string SKIP_TUTORIAL = "SkipTutorial";
    public const string ARCADE = "Arcade"; 
    public const string SEARCHING_FOR_PLAYER = "Searching for player...";

    //Googke public key
    public const string GOOGLE_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    public const string REMOVE_ADS_ID = "com.example.freeshots3d.removeads";

    //leaderboard "time highscore"  id
    public const string LEADERBOARD_TOTAL_WINS_ID = "com.example.freeshots3d.wins";
    public const string LEADERBOARD_TIME_HIGHSCORE_ID = "fs3d_1";
    public const string LEADERBOARD_ARCADE_HIGHSCORE_ID = "com.example.freeshots3d.arcadehighscore";

    //leaderboard "time highscore" id for android
    public const string LEADERBOARD_TOTAL_WINS_ID_ANDROID = "YOUR_ANDROID_TOTAL_WINS_LEADERBOARD_ID";
    public const string LEADERBOARD_TIME_HIGHSCORE_ID_ANDROID = "YOUR_ANDROID_TIME_HIGHSCORE_LEADERBOARD_ID";
    public const string LEADERBOARD_ARCADE_HIGHSCORE_ID_ANDROID = "YOUR_ANDROID_ARCADE_HIGHSCORE_LEADERBOARD_ID";

    //target pop up msgs
    public const string TARGET_FOR_ARCADE = "You got 3 Lives! Make every shot count, and try not to miss any.";
    public const string BONUS_ON_VIDEO_WATCH = "You got 2 Dunks.";
    public const string TARGET_FOR_TIMETRAIL = "You got 40 seconds! Make as many shots as possible to earn quick dunks. ";

    //game edit settings
    public const int LIVES_FOR_ARCADE = 3;
    public const int TIME_FOR_TIME_TRAIL = 40;
    public const int DUNKS_DEFAULT_COUNT = 20;
    public const float PLAYER_TURN_TIME_MULTIPLAYER = 10f;
    /// <summary>
    /// Declared as float although it holds a whole count of 3, so comparing it with an int counter
    /// promotes the counter to float.
    /// </summary>
    public const float NO_OF_SHOTS = 3;

    //Game vars
    public static int ThemeIndex = 0;
    public static bool isBallCompltedItsTurn = false;
    public static int FirstPlayerTurnIndex = 0;
    public static int SecondPlayerTurnIndex = 0;
    public static bool singlePlayer = true;
    public static Vector3 DefalutMultiplayerPosition = new Vector3(0, 9.31f, -90f);
    public static Vector3 DefalutMultiplayerRoatation = new Vector3(0, 0, 0);
    public static string secondPlayerName = "Jaysean";
    public static int SECOND_PLAYER_IMAGE_INDEX = 0;
    public static Vector3 CAMERA_POS_AFTER_ZOOM = new Vector3(0f, 1.49f, 7f);
    public static Vector3 BASKET_DEFALUT_POSITION = new Vector3(0f, 1.074f, -0.093f);
    public static Vector3 AICAMERA_DEFAULT_POS = new Vector3(-50F, 1.4F, 7F);
    /// <summary>
    /// Both viewport rects span the whole screen, with origin 0,0 and size 1 by 1 in normalized
    /// coordinates, so single player and multiplayer give the camera the same area.
    /// </summary>
    public static Rect SINGLE_PLAYER_CAMERA_RECT = new Rect(0, 0, 1, 1);
    public static Rect MULTI_PLAYER_CAMERA_RECT = new Rect(0, 0, 1, 1);
    /// <summary>
    /// Null until some script assigns them, since nothing here creates these managers.
    /// </summary>
    public static ScoreBoardManager scoreBoardManager;
    public static ScoreBoardManager scoreBoardAIManager;
    public static int multiplayerTurnCount = 0;
    public static bool isComingFromRestart = false;
    public static bool isThemeLocked = true;
    public static bool IS_AI_OBJECT_CREATED = false;
    public static bool IS_AI_TURN = false;
    public static bool BUFFER_TIME_START = false;
    public static bool canUserInterectInTutorial = false;
    public static bool PlayingFirstTimeAfterQuit = true;

    //Vars for the items
    public const float BUFFER_TIME = 3F;
    /// <summary>
    /// The reduced ball collider size of 0.07 is 70% of the default 0.1.
    /// </summary>
    public const float BALL_COLLIDER_REDUCED_SIZE = 0.07f;
    public const float BALL_COLLIDER_DEFAULT_SIZE = 0.1f;
    /// <summary>
    /// Reference screen size in portrait, with a height to width ratio of 960 / 640 = 1.5.
    /// </summary>
    public const float DEFALUT_SCREEN_WIDTH = 640f;
    public const float DEFAULT_SCREEN_HEIGHT = 960f;
    /// <summary>
    /// One row by five columns gives 5 grid cells.
    /// </summary>
    public const int ROWS_COUNT = 1;
    public const int COL_COUNT = 5;
    public const float TIME_TO_COME_BACK = 3;
}
