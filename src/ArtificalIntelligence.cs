/*
 * Plays the computer's shots: it picks one of three AI balls and applies a force to it. A
 * difficulty is chosen at random in the constructor. PlayByAI acts only on the second player's
 * turn; it picks a ball different from the last one, records that choice in
 * BounceMe.currentPickedBallAI, and builds a direction from the ball's tag. The overload instead
 * takes a caller-given direction and ball index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArtificalIntelligence
{
	BallController ballController;
	GameObject ballType;
	GameObject ballAI1, ballAI2, ballAI3;
	float OFFSET_FOR_MIDDLE_BALL = 50f;
	float OFFSET_IN_X ;
	Camera AICamera;
	AIDifficultLevel dificultyLevel;
	 static Dictionary<string, int > listOfBallColor,listOfIndex;
	/// <summary>
	/// Only the first row's three values are read, as base x components for the three ball tags.
	/// </summary>
	int [,] randomLowerValues = new int [,] { { 200, 0, -150 }, { 50, -120, -290 }, { 350, 180, 0 } };
	int [,] randomUpperValues = new int [,] { { 270, 50, -270 }, { 80, -80, -270 } };

	public ArtificalIntelligence (GameObject ball1, GameObject ball2, GameObject ball3)
	{
		ballAI1 = ball1;
		ballAI2 = ball2;
		ballAI3 = ball3;
		BounceMe.currentPickedBallAI = PickedBall.BALL3;
		AICamera = Camera.main;
		// Random.Range with integer bounds returns 0, 1 or 2, cast to the difficulty enum.
		dificultyLevel =(AIDifficultLevel) UnityEngine.Random.Range (0, 3);
	}

	public void PlayByAI ()
	{
	// Getball must run before SetEnumForBall, since it compares against the previously picked
	// ball.
	if(GameManager.GetInstance().CurrentTurn==ShootTurn.SecondPlayerTurn)
		{
			ballType = Getball ();
			SetEnumForBall (ballType.tag);
			ballController = ballType.GetComponent<BallController> ();
			ballController.ApplyForce (ballType, GetDirectionForMultiplayer ());
			ballController.TimePassed  = 2f;
		}
	}
	
    /// <summary>
    /// An index outside 0–2 leaves ballType as the previous call chose it. The ball is reset to its
    /// start position before the force is applied.
    /// </summary>
    public void PlayByAI(Vector2 direction, int ballIndex = 0)
    {
       
        switch (ballIndex)
        {
            case 0:
                ballType = ballAI1;
                break;
            case 1:
                ballType = ballAI2;
                break;
            case 2:
                ballType = ballAI3;
                break;
        }
        ballController = ballType.GetComponent<BallController>();
        ballController.SeToInitialPosition();
        ballController.ApplyForce(ballType, direction);
        ballController.TimePassed = 2f;
    }
    
	void SetEnumForBall (String tag)
	{
		switch (tag) {
		case Constants.AI_BALL1_TAG:
			BounceMe.currentPickedBallAI = PickedBall.BALL1;
			break;
		case Constants.AI_BALL2_TAG:
			BounceMe.currentPickedBallAI = PickedBall.BALL2;
			break;
		case Constants.AI_BALL3_TAG:
			BounceMe.currentPickedBallAI = PickedBall.BALL3;
			break;
		default:
			
			break;
		}
	}




	/// <summary>
	/// Range(0,10) % 3 gives 0 for four of the ten values and 1 or 2 for three each. A case whose
	/// ball was picked last moves to the next ball, so the same ball is never chosen twice in a
	/// row; for example, case 2 with BALL3 current returns ballAI1.
	/// </summary>
	GameObject Getball ()
	{
		switch (UnityEngine.Random.Range (0, 10) % 3) {
		case 0:
			if (BounceMe.currentPickedBallAI != PickedBall.BALL1)
				return ballAI1;
			return ballAI2;
        
		case 1:
			if (BounceMe.currentPickedBallAI != PickedBall.BALL2)
				return ballAI2;
			return ballAI3;
           
		case 2:
			if (BounceMe.currentPickedBallAI != PickedBall.BALL3)
				return ballAI3;
			return ballAI1;
        
		}
		return GameObject.FindWithTag (Constants.BALL1_TAG);
	}
	
	/// <summary>
	/// x is the base value plus the difficulty offset, scaled by (width/height)/0.6666667. For
	/// example, on a 1080×1920 screen with HARD and an offset of 10, ball 1 gets x = 210 × 0.84375
	/// ≈ 177.2 and y = 261.
	/// </summary>
	Vector2 GetDirectionForMultiplayer ()
	{
		SetDifficultyOfAI ();
		Vector2 dir;
		switch (ballType.tag) {
		case Constants.AI_BALL1_TAG:
			dir = new Vector2 (randomLowerValues[0, 0] + OFFSET_IN_X, 261);
			dir.x *=(float)Screen.width / Screen.height / 0.6666667f;
			return dir;
		case Constants.AI_BALL2_TAG:
			dir = new Vector2 (randomLowerValues[0, 1] + OFFSET_IN_X, 261);
			dir.x *=(float)Screen.width / Screen.height / 0.6666667f;
			return dir;
              
		case Constants.AI_BALL3_TAG:
			dir = new Vector2 (randomLowerValues[0, 2] + OFFSET_IN_X, 261);
			dir.x *=(float)Screen.width / Screen.height / 0.6666667f;
			return dir;
        default:
			// The x value is the moveTarget's position from GetValueFromRange, and y is random
			// between 166 and 236.
			dir = new Vector2(GetValueFromRange(-40.2f,   -96.2f), UnityEngine.Random.Range(166f, 236f));
            return dir;
		}
	}
	
	/// <summary>
	/// Integer Range excludes its upper bound, so the offset is 0–54, 0–39 or 0–24.
	/// </summary>
	void SetDifficultyOfAI ()
	{
		switch (dificultyLevel) {
		case AIDifficultLevel.EASY:
			OFFSET_IN_X = UnityEngine.Random.Range (0, 55);
			break;
		case AIDifficultLevel.MEDIUM:
			OFFSET_IN_X = UnityEngine.Random.Range (0, 40);
			break;
		case AIDifficultLevel.HARD:
			OFFSET_IN_X = UnityEngine.Random.Range (0, 25);	
			break;
		}
		
	}

	/// <summary>
	/// Returns the world x position of the first moveTarget object found in the scene.
	/// </summary>
	float GetValueFromRange (float x1, float x2)
	{
        var value = GameObject.FindObjectOfType<moveTarget>().gameObject
            .transform.position.x;
        return value;
	}
}
