/*
 * Turns a press and release on a ball into a throw. OnMouseDown records where and when the press
 * began, marks which of the three balls is picked in the static currentPickedBall, and caches that
 * ball's BallController. OnMouseUp takes the vector from press to release and, if it points upward
 * and play allows, passes it to ApplyForce and then sets the return delay. All input is ignored
 * while UIManager's isBackMultiplayer is set.
 */
using UnityEngine;

public class BounceMe : MonoBehaviour {

	Rigidbody thisRigidBody;
	Vector3 initialPosition;
	Vector3 endPos, startPos;
	private float startTime, endTime;
	private float timePassed;
	private float zPos;
	public static PickedBall currentPickedBall;
	public static PickedBall currentPickedBallAI;
	private bool isTouched;
	private bool moveStarted;
	bool touchOnBall = false;
	float touchStartY, touchEndY;
	Vector2 touchEnd, touchStart;
	

	private float divisionFactor;
	GameObject ballType;
	BallController ballController;
	Vector3 worldAngle;
	GameManager mObject;
	void Start () {
		ballType = null;
		currentPickedBall = PickedBall.BALL1;
	}
	public void OnEnable(){
		CameraController.onLevelSelected+=OnThemeSelected;
	}
	public void OnDisable(){
		CameraController.onLevelSelected-=OnThemeSelected;
	}
	void OnThemeSelected(){
	}
	/// <summary>
	/// Fires a shot while the press is still held, once more than 0.1 seconds have passed and the
	/// pointer has moved more than 1 pixel up. It then uses a fixed 2-second return delay.
	/// </summary>
	void TouchStationary()
	{
		Vector2 end = Input.mousePosition;
		float touchTime = Time.time;
		float timeDiff = touchTime - startTime;
		Vector2 diff = end  - touchStart;
		if(isTouched && timeDiff > 0.1f && diff.y > 1.0f){
			isTouched = false;
			ballController.ApplyForce(ballType, diff);
			ballController.TimePassed = 2.0f;

			touchOnBall = false;
		}
	}

	void OnMouseDown(){
		if(this.gameObject.tag == Constants.BALL1_TAG || this.gameObject.tag == Constants.BALL2_TAG || this.gameObject.tag == Constants.BALL3_TAG ){
		if(!UIManager.Instance.isBackMultiplayer){
		startPos = touchStart = Input.mousePosition;
		touchStartY = touchStart.y;
		touchOnBall = true;
		ballType = gameObject;

		SetEnumForBall(ballType.tag);
		
		ballController = ballType.GetComponent<BallController>();

		isTouched = true;
		startTime = Time.time;
		moveStarted = false;
	}
		}
	}
	/// <summary>
	/// Any tag other than the three ball tags leaves currentPickedBall unchanged.
	/// </summary>
	void SetEnumForBall(string tag){
		switch(tag){
			case Constants.BALL1_TAG:
			currentPickedBall = PickedBall.BALL1;
			break;
			case Constants.BALL2_TAG:
			currentPickedBall = PickedBall.BALL2;
			break;
			case Constants.BALL3_TAG:
			currentPickedBall = PickedBall.BALL3;
			break;
		}
	}

	void OnMouseUp(){
		if(!UIManager.Instance.isBackMultiplayer){
		touchEnd = Input.mousePosition;
		isTouched = false;
		endTime = Time.time;
		
		Vector2 differenceVector=touchEnd-touchStart;

			float direction=touchEnd.y-touchStartY;
			
				
			// Only the vertical move is compared, so a mostly sideways drag still throws if it
			// rises by more than 1 pixel.
			if(direction > 1.0f ){	
				if(this.gameObject.tag == Constants.BALL1_TAG || this.gameObject.tag == Constants.BALL2_TAG || this.gameObject.tag == Constants.BALL3_TAG ){
					if(!Constants.BUFFER_TIME_START && GameManager.GetInstance().CurState == GameState.GamePlay ){
						if(PreferenceManager.IsTutorialComplete || Constants.canUserInterectInTutorial){
					// In the tutorial, the left-ball step accepts only BALL1 and the right-ball
					// step accepts only BALL3. Any other tutorial step accepts any ball.
					if(!PreferenceManager.IsTutorialComplete)
					{
						if((TutorialController.tutorialCurrentlyState == TutorialController.TutorialState.PlayLeftBall && gameObject.tag == Constants.BALL1_TAG || TutorialController.tutorialCurrentlyState == TutorialController.TutorialState.PlayRightBall && gameObject.tag == Constants.BALL3_TAG))
						{
							GameManager.GetInstance().SetActiveArrow();

							ballController.ApplyForce(ballType, differenceVector);
						}
						else if(TutorialController.tutorialCurrentlyState != TutorialController.TutorialState.PlayLeftBall && TutorialController.tutorialCurrentlyState != TutorialController.TutorialState.PlayRightBall)
						{
							GameManager.GetInstance().SetActiveArrow();
							ballController.ApplyForce(ballType, differenceVector);
						}
						
					}
					else{
						ballController.ApplyForce(ballType, differenceVector);
						if(!Constants.singlePlayer){
							// The remote side receives the same swipe vector and the ball index.
							RPCHandler.instance.ShootBall(differenceVector, (int)currentPickedBall);
						}
					}
}
					// The return delay is set whenever buffer time is off and play is running,
					// even when the tutorial step rejected the shot.
					ballController.TimePassed = Constants.TIME_TO_COME_BACK;
					}
					
					}
				
		}
		touchOnBall = false;

		}
	}
	void TouchMoved(){
		if(!moveStarted){
			startTime = Time.time;
			moveStarted = true;
		}
	}
	
}
