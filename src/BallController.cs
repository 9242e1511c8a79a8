/*
 * Drives one throwable ball. It launches the ball from a swipe, scores target hits, costs lives on
 * misses in arcade mode, and brings the ball back to its spawn point. Input code calls ApplyForce,
 * which frees the Rigidbody and sets isInAir. Trigger callbacks then record a hit or a miss, and
 * FixedUpdate returns the ball once the TimePassed delay has run out, restoring the trigger gate
 * and the collider size. A streak of hits held in count lights the fire effect, which raises the
 * next hit's score from 10 to 20. The static shot and life counters are shared by every ball
 * instance, and they are cleared whenever any ball resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class BallController : MonoBehaviour {

	private bool isInAir;
	private bool isToDecrementLive;
	private bool hitTarget;
	public bool IsInAir{ get{ return isInAir; } set{ isInAir=value; } }
	private bool isFire = false;
	/// <summary>
	/// Shared by all balls. It counts down on arcade misses, wraps back to 3 after reaching 0, and
	/// any target hit sets it back to 3.
	/// </summary>
	public static int countForLives = 3;
	private GameObject ballCurSelected;
	private GameObject fireFinal;
	private int ballCount;
	private Animation slowMotionClip;

	private GameManager managerScript;
	private float timePassed;

	/// <summary>
	/// Gate so that one shot scores at most once. The first target hit clears it, and it is set
	/// again when the ball returns.
	/// </summary>
	private bool shouldTrigger = true;
	private bool playSound = true;
	Vector3 initialPosition;
	Vector3 intialsize;
	GameObject particlePrefab;
	GameObject environment;
	/// <summary>
	/// Counts consecutive target hits. Each hit steps it 0→1→2→3 and the next hit wraps it to 0,
	/// while a return without a hit clears it. FixedUpdate shows the fire effect while it equals 3.
	/// </summary>
	int count;
	int secondsIncreasePerHit;
	public AudioClip[] sounds;
	public static int ShootCount = 0;
	public float TimePassed{ get{ return timePassed;} set{timePassed = value;}}
	public static int completedShootCount = 0;
	public PhysicMaterial pm;
	float res = 0;
	bool BackBall;
	/// <summary>
	/// Awake runs once, so the spawn position captured here is where every later reset puts the
	/// ball.
	/// </summary>
	void Awake(){
		count = 0;
		BackBall = true;
		fireFinal = gameObject.GetComponentInChildren<ParticleSystem>().gameObject;
		// Each ball has one hit particle, created hidden and moved to each hit point by
		// OnTriggerEnter.
		particlePrefab= GameObject.Instantiate(Resources.Load(Constants.PARTICLE_PATH)) as GameObject;
		slowMotionClip = Camera.main.GetComponent<Animation>();

		managerScript=FindObjectOfType<GameManager>();
		initialPosition=transform.position;
		particlePrefab.SetActive(false);
		SettingsAfterRestartPressed();
	}

	void OnEnable(){
		fireFinal.gameObject.SetActive(false);
		hitTarget = false;
		ballCount = 0;
		timePassed=0;
		secondsIncreasePerHit=2;
		ballCurSelected = null;
		SettingsAfterRestartPressed();
		TimePassed = Constants.TIME_TO_COME_BACK;
		// Restart presses from the UI reset this ball. The matching removal is in OnDisable, so a
		// disabled ball is not reset.
		UIManager.onRestartPressed+=SetActiveFireOnBall;
	}
	/// <summary>
	/// Puts the ball at rest at its spawn point with the default collider radius and a kinematic
	/// Rigidbody. Because the counters it clears are static, this resets them for every ball.
	/// </summary>
	void SettingsAfterRestartPressed(){
		BackBall = true;
		GetComponent<SphereCollider>().radius = Constants.BALL_COLLIDER_DEFAULT_SIZE;
		timePassed = 0;
		countForLives=3;
		ShootCount = 0;
		completedShootCount = 0;
		transform.position = initialPosition;
		isInAir = false;
		isToDecrementLive = false;
		GetComponent<Rigidbody>().isKinematic = true;
		shouldTrigger = true;
	}
	public void SetActiveFireOnBall(){
		count = 0;
		particlePrefab.SetActive(false);
		SettingsAfterRestartPressed();
	}

	/// <summary>
	/// Charges a life for a shot that reached the life-detection trigger without hitting the
	/// target. The caller sets isToDecrementLive right after, which stops the same shot being
	/// charged twice. Only balls under the player's parent tag change the scoreboard lives.
	/// </summary>
	private void Arcade()
	{
		if (isInAir && !hitTarget && !isToDecrementLive)
		{
			count = 0;

			if (gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG)
			{
				countForLives--;
				if (managerScript.scoreBoard.Lives > 0)
				{

					managerScript.scoreBoard.Lives--;

					managerScript.LivesDecrementer();
				}
				managerScript.SetActiveLiveLostAnimation();
			}
			StartCoroutine(ScaleDown());
		}

		if(countForLives == 0)
		{
			countForLives = 3;
		}
	}

	IEnumerator ScaleDown(){
		yield return new WaitForSeconds(1.4f);
	}

	void OnTriggerEnter(Collider coll){
		if(coll.transform.tag == Constants.LIFE_DETECTION_COLLIDER_TAG && GameManager.CurrentGameType == GameType.ARCADE && !hitTarget)
		{
			Arcade();
			isToDecrementLive = true;
		}
		// Target hit. The shrunken collider and the cleared shouldTrigger keep this shot from
		// scoring again until FixedUpdate or SeToInitialPosition restores them.
		if (coll.transform.tag==Constants.BALL_PORT_TARGET_TAG && shouldTrigger )
		{
			GetComponent<SphereCollider>().radius = Constants.BALL_COLLIDER_REDUCED_SIZE;
			if(!PreferenceManager.IsGameInMuteMode){
				SoundManager.instance.PlayBallBounceSound();
			}
			// The streak steps before scoring, but fireFinal still reflects the previous
			// FixedUpdate. So after three earlier hits, the fourth hit wraps count to 0 yet still
			// scores 20 as a fire hit.
			if(count==3){count=0;}			
			else{				
        		count++;                
    		}
			particlePrefab.transform.position=coll.transform.position;
			StartCoroutine(ParticleDelay());
			hitTarget = true;
			shouldTrigger = false;
			countForLives =3;
			// Time trial scores every hit, while the other mode scores only while lives remain.
			// Bonus popups show only for the player's ball.
			if (GameManager.CurrentGameType == GameType.TIME_TRIAL )
			{
				if(fireFinal.activeSelf)
				{
					IncreaseScore(20);
					IncreaseDunks();

					if(Constants.singlePlayer)
						PreferenceManager.TotalDunks ++;
					if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG)
					{
					managerScript.SetActiveBonusStickerScaleAnimation();
					managerScript.SetActiveBonusAnimation(true, "+20", "+2 Sec", true);
					}
				}
				else
				{
					IncreaseScore(10);
					if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG)
					{
						managerScript.SetActiveBonusAnimation(false, "+10", "+1", false);
					}
				} 
			}
			else
			{
				
				if (managerScript.scoreBoard.Lives > 0)
				{
					if(fireFinal.activeSelf)
					{
						IncreaseScore(20);
						PreferenceManager.TotalDunks++;
						IncreaseDunks();
						if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG)								
						{	
							managerScript.SetActiveBonusAnimation(true, "+20", "+1", false);
							managerScript.SetActiveBonusStickerScaleAnimation();
						}
					}
					else
					{
						IncreaseScore(10);
						if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG)
						{
							managerScript.SetActiveBonusAnimation(false, "+10", "+1", false);
						}

					}
				}
			}
			if (gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG)
			{
				managerScript.SetActiveBonusTextAnimation();
			}
		}
	}
	/// <summary>
	/// Routes points to the right score. A ball under the AI parent tag in an AI match feeds the AI
	/// score. The player's ball adds to the scoreboard only during GamePlay. In two-player games it
	/// also adds to the first player's current turn slot, and against a network opponent it sends
	/// the points over RPC.
	/// </summary>
	void IncreaseScore(int Score)
	{
		Debug.Log("SCORE INCREASE"+Score);
		if(!Constants.singlePlayer && gameObject.transform.parent.tag == Constants.AI_BALLS_PARENT_TAG && GameManager.currentSecondPlayerType == SecondPlayerType.AI)
				{
						
						GameManager.GetInstance().UpdateAiScore(Score);
				}
		if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG && GameManager.GetInstance().CurState == GameState.GamePlay)
		{
			GameManager.GetInstance().scoreBoard.Score += Score;
			if(!Constants.singlePlayer)
			{
				if(GameManager.currentSecondPlayerType == SecondPlayerType.MULTIPLAYER)
				{
					RPCHandler.instance.UpdateOtherPlayerScoreRPC(Score);
				}
				int turnScore = GameManager.GetInstance().scoreBoard.GetScore(0, Constants.FirstPlayerTurnIndex-1, ScoreBoard.playerType.FIRST_PLAYER);
				GameManager.GetInstance ().scoreBoard.SetScore (0, Constants.FirstPlayerTurnIndex-1, turnScore+Score, ScoreBoard.playerType.FIRST_PLAYER);
			}
			
		}

	}

	void IncreaseDunks(){
		if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG && GameManager.GetInstance().CurState == GameState.GamePlay ){
			GameManager.GetInstance().scoreBoard.Dunks ++;
		}

	}
	void OnCollisionEnter(Collision coll)
	{
		if (coll.transform.tag == "fake" )
		{	
			if(!PreferenceManager.IsGameInMuteMode){
				SoundManager.instance.PlayBallBounceSound();
			}
		}
	}

	/// <summary>
	/// Brings a shot back. Once the return timer has run out, a ball in the air that sits behind
	/// its spawn in z is made kinematic and pulled 10% of the remaining distance each step (a gap
	/// of 1.0 shrinks to 0.9, then 0.81). It is snapped home once past z 2.9. A ball beyond z 3.0
	/// is reset at once. A return without a hit breaks the streak.
	/// </summary>
	void FixedUpdate(){
		if(transform.position.z < initialPosition.z && timePassed <= 0.0f && isInAir)
		{
			GetComponent<Rigidbody>().AddForce(Vector3.zero);	
			if(!shouldTrigger){
				GetComponent<SphereCollider>().radius = Constants.BALL_COLLIDER_DEFAULT_SIZE;
			}
			shouldTrigger = true;
			transform.position = Vector3.Lerp(transform.position, initialPosition, 0.1f);
			transform.GetComponent<Rigidbody>().isKinematic = true;
			if(!hitTarget){
				count = 0;}
			if(transform.position.z> 2.9f)
			{
				SeToInitialPosition();
			CheckForShotInTutorial();
			}
		timePassed =0.0f;
		}
		if(transform.position.z>3.0f)
{
	GetComponent<Rigidbody>().AddForce(Vector3.zero);	
	transform.GetComponent<Rigidbody>().isKinematic = true;
	if(!hitTarget){
				count = 0;}
	
	CheckForShotInTutorial();
	SeToInitialPosition();
}
	
		// TimePassed counts down in fixed steps, so the return waits that many seconds after a
		// throw.
		if(timePassed>0)
		{
			timePassed -= Time.deltaTime;
		}
		if(count==3)
		{
			fireFinal.gameObject.SetActive(true);
			
		}
		else
		{
			fireFinal.gameObject.SetActive(false);
			secondsIncreasePerHit = 0;
		}
		CheckIfFireIsActive();
}

	/// <summary>
	/// During the tutorial, each returned shot is reported as correct or wrong depending on whether
	/// it hit the target.
	/// </summary>
	private void CheckForShotInTutorial()
	{
		if(!PreferenceManager.IsTutorialComplete)
		{
			if(!hitTarget)
				GameManager.GetInstance().WrongShotByUser();
			else
				GameManager.GetInstance().CorrectShotByUser();
		}
	}
	
	/// <summary>
	/// Only a ball that was in the air counts as a completed shot, so repeated calls while it rests
	/// change nothing further.
	/// </summary>
	public void SeToInitialPosition(){
		transform.position=initialPosition;
		if(isInAir){
			shouldTrigger = true;
			GetComponent<SphereCollider>().radius = Constants.BALL_COLLIDER_DEFAULT_SIZE;
		isInAir = false;
		completedShootCount ++;
		}
	}
	/// <summary>
	/// From the first player's turn, hands the turn to the second player and notifies over RPC.
	/// From the second player's turn, it goes back only against an AI. The shot counters restart in
	/// every case.
	/// </summary>
	public static void SwitchTurn()
	{
		if(GameManager.GetInstance().CurrentTurn == ShootTurn.FirstPlayerTurn)
		{
			GameManager.GetInstance().CurrentTurn = ShootTurn.SecondPlayerTurn;
			RPCHandler.instance.ChangeTurn();
		}
		
		else if(!Constants.singlePlayer && GameManager.currentSecondPlayerType == SecondPlayerType.AI){
			GameManager.GetInstance().CurrentTurn = ShootTurn.FirstPlayerTurn;
		}
		
			ShootCount = 0;
			completedShootCount = 0;
		
	}
	
	/// <summary>
	/// ShootCount rises on every call, even when no launch follows. A launch needs an upward swipe
	/// of more than 1 pixel and a ball that is not in the air and rests beyond z 2.94. The impulse
	/// takes x from the mirrored horizontal swipe over the screen width and uses a fixed z of
	/// -1.45. Its y is 32 times the vertical swipe over the screen height, clamped to 1.6–2.8: a
	/// swipe of one twentieth of the height gives exactly 1.6, while one tenth gives 3.2 and is
	/// clamped to 2.8. A torque about x spins the ball.
	/// </summary>
	public void ApplyForce(GameObject ballType, Vector2 differenceVector){
		ShootCount ++;
		ballCurSelected = ballType;
		managerScript.SetBallType(ballCurSelected);

		Vector2 direction = differenceVector;
		float z=-1.45f;
		Vector3 finalDir = new Vector3(-direction.x, Mathf.Abs(direction.y), z); 

		if(direction.y>1.0f && !isInAir){
			if(transform.position.z>2.94){
				if(ballType.GetComponent<Rigidbody>().isKinematic){
					ballType.GetComponent<Rigidbody>().isKinematic=false;
				}
				isInAir = true;
				hitTarget = false;
				isToDecrementLive = false;
				
				 float x= finalDir.x/Constants.DEFALUT_SCREEN_WIDTH;
				 float y=32*direction.y/Constants.DEFAULT_SCREEN_HEIGHT;
				 y=Mathf.Clamp(y,1.6f,2.8f);
				 Vector3 fx=new Vector3(x,y,finalDir.z);
				ballType.GetComponent<Rigidbody>().AddForce(fx, ForceMode.Impulse);

				Vector3 rotation = new Vector3(1, 0, 0);
				ballType.GetComponent<Rigidbody>().AddTorque(rotation * 150);
			}
		}
		if(GameManager.CurrentGameType == GameType.TIME_TRIAL)
		{
			if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG && managerScript.scoreBoard.Time < 3){
			ballCount = 0;}
		}else{
			if(gameObject.transform.parent.tag == Constants.BALLS_PARENT_TAG && managerScript.scoreBoard.Lives == 1 && countForLives == 1){
				ballCount = 0;
			}
		
		}

	}


/// <summary>
/// Shows the hit particle at the target for 0.6 seconds.
/// </summary>
IEnumerator ParticleDelay()
{
	particlePrefab.SetActive(true);
	yield return new WaitForSeconds(0.6f);
	particlePrefab.SetActive(false);
}

	void ResetBackCamera(){
		slowMotionClip.Play("ZoomOut");
	}

	/// <summary>
	/// secondsIncreasePerHit becomes 2 only while the fire effect shows after a hit; FixedUpdate
	/// sets it to 0 otherwise.
	/// </summary>
	void CheckIfFireIsActive()
	{
		if(fireFinal.activeInHierarchy && hitTarget)
			secondsIncreasePerHit = 2;
	}
	void OnDisable()
	{
		UIManager.onRestartPressed-=SetActiveFireOnBall;
	}


}
