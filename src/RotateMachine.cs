/*
 * Turns a ring of five arena machines in 72-degree steps on swipe or button input, and turns the
 * current angle into the selected theme index shared through Constants and GameManager. Input sets
 * targetAngle from startAngle, then RotateMachineSelection runs on a repeating invoke and eases
 * toward the target until it is within 2 degrees; isSwipeDetected and isRotateMachine block new
 * input meanwhile. The instance whose GameObject has the MACHINES_PARENT_NAME_IN_HIERARCHY name
 * serves the player; another instance shows the AI machine in multiplayer. Lock state comes from a
 * LockManager on each machine's child 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class RotateMachine : MonoBehaviour
{
    [SerializeField]
    private const int CHILD_INDEX_CANVAS = 1;

    public Text arenaSelectionText;
    public GameObject machineParent;
    public GameObject platform;

    /// <summary>
    /// One step per arena: 360 / 72 gives the five positions that index arenasText and
    /// machineController.
    /// </summary>
    private float degreesToRotate = 72f;
    private float targetAngle;
    private float targetAngleOffset;
    private float startAngle;
    private float speed = 10f;
    private bool isSwipeDetected;
    private bool isRotateMachine = true;

    public MachineController[] machineController;

    private string[] arenasText = { "Arena1", "Arena2", "Arena3", "Arena4", "Arena5" };


    private MachineController firstUserMachine;
    /// <summary>
    /// Static, so every instance shares the AI machine picked by SetObjectForAIScoreBoard.
    /// </summary>
    private static MachineController MachinecontrollerAI;
    public GameObject AI;
    private int index;
    public GameObject spotlight;
    public GameObject watchVideo;
    private int indexToAITheme;
    private int countText;


    public void Awake()
    {
        targetAngle = startAngle = 0f;
        targetAngleOffset = 0f;
        isSwipeDetected = false;
        countText = 0;
    }

    void Start()
    {
        CheckForLocks();
    }

    private void SettingsAfterRestart()
    {

    }

    /// <summary>
    /// Every handler added here is removed in OnDisable, so a disabled ring ignores these events
    /// and re-enabling does not add a second copy.
    /// </summary>
    public void OnEnable()
    {
        //Subscribe EveNT
        SwipeManager.OnLeftRightSwipeDetect += OnSwipeDetected;
        UIManager.onUnlockTheme += UnlockTheme;
        CameraController.onLevelSelected += OnThemeSelected;
        UIManager.onSingleModeSelection += SettingsOnSinglePlayer;
        UIManager.onMultiModeSelection += SettingsOnMultiPlayer;
        GameManager.OnChangeTheme += ChangeAITheme;
        GameManager.OnShowScoreboard += ShowCurrentScoreboard;
        UIManager.onBackPressed += SettingsAfterBackPressedOnSearchingScreen;

    }

    public void OnDisable()
    {
        // UnSubscribe EveNT
        SwipeManager.OnLeftRightSwipeDetect -= OnSwipeDetected;
        UIManager.onUnlockTheme -= UnlockTheme;
        CameraController.onLevelSelected -= OnThemeSelected;
        UIManager.onSingleModeSelection -= SettingsOnSinglePlayer;
        UIManager.onMultiModeSelection -= SettingsOnMultiPlayer;
        GameManager.OnChangeTheme -= ChangeAITheme;
        GameManager.OnShowScoreboard -= ShowCurrentScoreboard;
        UIManager.onBackPressed -= SettingsAfterBackPressedOnSearchingScreen;
    }

    private void SettingsAfterBackPressedOnSearchingScreen()
    {
        for (int i = 0; i < machineController.Length; i++)
        {
            machineController[i].Machine.SetActive(true);
        }
        EnableAllLocks();
        CheckForLocks();
    }

    private void ShowCurrentScoreboard()
    {
        SetActiveScoreboard(index, true);
    }
    private void SettingsOnSinglePlayer()
    {

        targetAngle = startAngle = 0f;
        targetAngleOffset = 0f;

        machineParent.transform.localEulerAngles = new Vector3(0f, targetAngle, 0f);

        AI.SetActive(false);

        SetSelectetMachineObject();
        ResetSetScoreBoard();
    }

    private void SettingsOnMultiPlayer()
    {
        targetAngle = startAngle = 0f;
        machineParent.transform.localEulerAngles = new Vector3(0f, targetAngle, 0f);

        AI.SetActive(true);
        SetSelectetMachineObject();
        ResetSetScoreBoard();
    }

    public float GetPostiveAngle(float angle)
    {
        return angle < 0 ? 360 + angle : angle;
    }

    public void SetSelectetMachineObject()
    {
        // NormalizeAngle keeps the sign of %, so GetPostiveAngle adds 360 to negatives. For
        // example, targetAngle -72 gives 288, and 288 / 72 gives index 4. For targets that are
        // multiples of 72, the index stays within 0 to 4.
        index = (int)(GetPostiveAngle(NormalizeAngle(targetAngle)) / degreesToRotate);
        Constants.ThemeIndex = index;
        if (index == 2)
        {
            spotlight.SetActive(false);
        }
        else
        {
            spotlight.SetActive(true);
        }
        arenaSelectionText.text = "" + arenasText[index];
        GameManager.CurSelectedTheme = (GameThemes)index;
        // The machine is read from the named player instance's array, so both instances point
        // firstUserMachine at the player's machine. The selected machine's child 0 of child 0 is
        // then moved back to BASKET_DEFALUT_POSITION.
        firstUserMachine = GameObject.Find(Constants.MACHINES_PARENT_NAME_IN_HIERARCHY).GetComponent<RotateMachine>().machineController[index];
        firstUserMachine.Machine.transform.GetChild(0).transform.GetChild(0).transform.localPosition = Constants.BASKET_DEFALUT_POSITION;
        SetActiveScoreboard(index, false);
    }



    private void SetObjectForAIScoreBoard()
    {
        if (!Constants.singlePlayer)
        {
            // Like firstUserMachine, the AI machine comes from the named instance's array, here at
            // the theme index passed to ChangeAITheme.
            MachinecontrollerAI = GameObject.Find(Constants.MACHINES_PARENT_NAME_IN_HIERARCHY).GetComponent<RotateMachine>().machineController[indexToAITheme];
        }
    }

    private void ChangeAITheme(int index)
    {
        if (!Constants.singlePlayer)
        {
            indexToAITheme = index;
            ChangeThemeOfAI();
        }
    }

    private void ChangeThemeOfAI()
    {
        SetObjectForAIScoreBoard();
        GameManager.GetInstance().ResetScoreForAIMachine();
    }

    private void OnThemeSelected()
    {
        for (int i = 0; i < machineController.Length; i++)
        {
            machineController[i].Machine.SetActive(false);
        }
        // Every machine is hidden first. The player instance then shows only the selected machine,
        // and the other instance shows the AI machine in multiplayer, which needs ChangeAITheme to
        // have set MachinecontrollerAI.
        if (this.gameObject.name == Constants.MACHINES_PARENT_NAME_IN_HIERARCHY)
            firstUserMachine.Machine.SetActive(true);

        else
        {
            if (!Constants.singlePlayer)
            {
                MachinecontrollerAI.Machine.SetActive(true);
            }
        }

    }

    private void SetActiveScoreboard(int index, bool status)
    {
        if (Constants.singlePlayer)
        {

            // The single or multiplayer panel is reparented under the selected machine and reset
            // to a fixed local pose, so it turns with that machine.
            GameManager.GetInstance().singlePlayerGameUiPanel.transform.parent = firstUserMachine.Machine.gameObject.transform;

            SetPositionOfScoreboard(GameManager.GetInstance().singlePlayerGameUiPanel);
        }
        else
        {

            GameManager.GetInstance().multiPlayerGameUiPanel.transform.parent = firstUserMachine.Machine.gameObject.transform;

            SetPositionOfScoreboard(GameManager.GetInstance().multiPlayerGameUiPanel);
        }
    }

    void SetPositionOfScoreboard(GameObject scoreboard)
    {
        scoreboard.transform.localPosition = Constants.DefalutMultiplayerPosition;
        scoreboard.transform.localEulerAngles = Vector3.zero;
    }

    private void SetActiveScoreboardAI(int index)
    {
    }

    private void UnlockTheme()
    {
        firstUserMachine.Machine.transform.GetChild(1).GetComponent<LockManager>().SetActiveLocks((int)GameManager.CurSelectedTheme);
        ResetSetScoreBoard();
    }

    private void ResetSetScoreBoard()
    {
        // The current theme's lock status decides whether the watch-video button shows, and lives
        // and time reset for the newly shown arena.
        Constants.isThemeLocked = firstUserMachine.Machine.transform.GetChild(1).GetComponent<LockManager>().CheckForLockStatus((int)GameManager.CurSelectedTheme);
        watchVideo.SetActive(Constants.isThemeLocked);
        GameManager.GetInstance().ResetLivesAndTime();
    }

    private void StartMachineToRotate()
    {
        // Both flags stay set until RotateMachineSelection stops, so swipes and button clicks
        // during a turn are ignored. CancelInvoke first keeps only one repeating invoke running.
        // The index and scoreboard update at once, before the motion ends.
        isRotateMachine = false;
        CancelInvoke("RotateMachineSelection");
        InvokeRepeating("RotateMachineSelection", 0.01f, 0.05f);
        SetSelectetMachineObject();
        ResetSetScoreBoard();
    }

    public void CheckForLocks()
    {
        for (int i = 0; i < 5; i++)
        {
            if (this.gameObject.name == Constants.MACHINES_PARENT_NAME_IN_HIERARCHY)
            {
                GameObject.Find(Constants.MACHINES_PARENT_NAME_IN_HIERARCHY).GetComponent<RotateMachine>().machineController[i].Machine.transform.GetChild(1).GetComponent<LockManager>().CheckForLockStatus(i);
            }
        }
        // The ring starts at angle 0, so the first machine's lock status is the starting one.
        Constants.isThemeLocked = machineController[0].Machine.transform.GetChild(1).GetComponent<LockManager>().CheckForLockStatus(0);
    }

    void EnableAllLocks()
    {
        for (int i = 0; i < 5; i++)
        {
            if (this.gameObject.name == Constants.MACHINES_PARENT_NAME_IN_HIERARCHY)
            {
                GameObject.Find(Constants.MACHINES_PARENT_NAME_IN_HIERARCHY).GetComponent<RotateMachine>().machineController[i].Machine.transform.GetChild(1).GetComponent<LockManager>().enabled = true;
            }
        }
    }

    bool CheckForWeekCompletion(int index)
    {
        // Each character of the stored string stands for one machine by index. A '1' returns
        // false, any other character returns true, and an index past the end throws.
        string value = PreferenceManager.MachineLockStatus;
        if (value[index] == '1')
        {
            return false;
        }
        return true;
    }
    public void OnSwipeDetected(Swipe swipeDirection)
    {
        if (!isSwipeDetected && isRotateMachine)
        {
            isSwipeDetected = true;
            startAngle = NormalizeAngle(startAngle);


            // A left swipe uses the same +72 step as the right button, and a right swipe uses the
            // -72 step of the left button.
            if (swipeDirection == Swipe.Left)
            {
                FindRightTargetAngle();
            }
            else if (swipeDirection == Swipe.Right)
            {
                FindLeftTargetAngle();
            }


            StartMachineToRotate();
        }
    }

    public float NormalizeAngle(float angle)
    {
        angle %= 360;
        return angle;
    }

    public void OnLeftButtonClicked()
    {
        if (!isSwipeDetected && isRotateMachine)
        {
            isSwipeDetected = true;
            startAngle = NormalizeAngle(startAngle);


            FindLeftTargetAngle();
            Debug.Log("<color=green> Targetangle =" + targetAngle + "Estimated=" + targetAngleOffset + "</color>");
            StartMachineToRotate();
        }
    }

    public void OnRightButtonClicked()
    {
        if (!isSwipeDetected && isRotateMachine)
        {
            isSwipeDetected = true;
            startAngle = NormalizeAngle(startAngle);


            FindRightTargetAngle();
            Debug.Log("<color=yellow> Targetangle =" + targetAngle + "Estimated=" + targetAngleOffset + "</color>");
            StartMachineToRotate();
        }
    }

    void FindLeftTargetAngle()
    {
        // For example, startAngle 0 gives targetAngle -72, which SetSelectetMachineObject reads as
        // 288, index 4.
        targetAngle = startAngle - degreesToRotate;
        targetAngleOffset = targetAngle - 10f;
    }

    void FindRightTargetAngle()
    {
        targetAngle = startAngle + degreesToRotate;
        targetAngleOffset = targetAngle + 10f;
    }
    public void RotateMachineSelection()
    {
        // Each call, every 0.05 seconds, moves a Time.deltaTime * speed fraction of the remaining
        // turn, so the motion eases out near the target.
        machineParent.transform.rotation = Quaternion.Slerp(machineParent.transform.rotation, Quaternion.Euler(0f, targetAngle, 0f), Time.deltaTime * speed);
        startAngle = machineParent.transform.localEulerAngles.y;

        // Only the y difference counts here, and % 360 treats a full turn as zero. For example, y
        // at 288 and targetAngle -72 give a distance of 360, which becomes 0, so the turn stops.
        float distance = Vector3.Distance(machineParent.transform.eulerAngles, new Vector3(machineParent.transform.eulerAngles.x, targetAngle, machineParent.transform.eulerAngles.z)) % 360f;

        if (distance < 2f)
        {
            // Snapping to the exact target and copying it into startAngle keeps later steps on
            // multiples of 72. The flags are then cleared so input is accepted again.
            machineParent.transform.localEulerAngles = new Vector3(0f, targetAngle, 0f);
            startAngle = targetAngle;
            CancelInvoke("RotateMachineSelection");
            isSwipeDetected = false;
            isRotateMachine = true;
            Debug.Log("On Machine Stopped");
        }

        Debug.Log("Target " + new Vector3(machineParent.transform.eulerAngles.x, targetAngle, machineParent.transform.eulerAngles.z));
        Debug.Log("Current " + machineParent.transform.eulerAngles);
    }
}
