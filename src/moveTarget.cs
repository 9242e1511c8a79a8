/*
 * Moves the basket side to side once the score passes 200 and speeds it up in steps as the score
 * climbs, reading the score each frame from GameManager's scoreboard. OnEnable records the
 * starting x, and a restart announced through UIManager.onRestartPressed puts the basket back
 * there.
 */
using UnityEngine;

public class moveTarget : MonoBehaviour {

    float positionX;
    private Direction direction;
    private bool ismoveTarget;
    private GameManager managerScript;
    private float basketMovementSpeed=0.1f;
    

    void OnEnable()
    {
        UIManager.onRestartPressed += new UIManager.ButtonClicked(SettingsAfterRestart);
        // Starting x, restored by SettingsAfterRestart.
        positionX = this.transform.position.x;

    }
    void OnDisable()
    {
        UIManager.onRestartPressed -= new UIManager.ButtonClicked(SettingsAfterRestart);
    }

    void SettingsAfterRestart()
    {
        transform.position = new Vector3(positionX, this.transform.position.y, this.transform.position.z);
    }
    void Update()
    {
        // There is no scoreboard until a game is chosen.
        if (GameManager.GetInstance().scoreBoard == null)
            return;
        // PingPong sweeps x between -0.3 and 0.3 in world space regardless of the stored start: at
        // speed 0.1 one 0.6 sweep takes 6 seconds, at 0.2 it takes 3; Time.time is scaled, so
        // pausing freezes it.
        if (ismoveTarget)
            transform.position = new Vector3(Mathf.PingPong(Time.time * basketMovementSpeed, 0.6f) - 0.3f, this.transform.position.y, this.transform.position.z);

        // Bounds are exclusive, so a score exactly on a boundary changes nothing that frame, and
        // scores from 520 to 620 keep the previous speed; once set, movement and speed persist,
        // and restart resets only the position.
        if (GameManager.GetInstance().scoreBoard.Score > 200 && GameManager.GetInstance().scoreBoard.Score < 250)
        {
            ismoveTarget = true;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 250 && GameManager.GetInstance().scoreBoard.Score < 300)
        {
            basketMovementSpeed = 0.2f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 300 && GameManager.GetInstance().scoreBoard.Score < 350)
        {
            basketMovementSpeed = 0.25f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 350 && GameManager.GetInstance().scoreBoard.Score < 370)
        {
            basketMovementSpeed = 0.28f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 370 && GameManager.GetInstance().scoreBoard.Score < 390)
        {
            basketMovementSpeed = 0.32f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 390 && GameManager.GetInstance().scoreBoard.Score < 420)
        {
            basketMovementSpeed = 0.35f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 420 && GameManager.GetInstance().scoreBoard.Score < 450)
        {
            basketMovementSpeed = 0.38f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 450 && GameManager.GetInstance().scoreBoard.Score < 480)
        {
            basketMovementSpeed = 0.4f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 480 && GameManager.GetInstance().scoreBoard.Score < 500)
        {
            basketMovementSpeed = 0.45f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 500 && GameManager.GetInstance().scoreBoard.Score < 520)
        {
            basketMovementSpeed = 0.48f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 620 && GameManager.GetInstance().scoreBoard.Score < 650)
        {
            basketMovementSpeed = 0.5f;
        }
        else if (GameManager.GetInstance().scoreBoard.Score > 650)
        {
            basketMovementSpeed = 0.52f;
        }
    }
    enum Direction
    {
        right,
        left
    }
}
