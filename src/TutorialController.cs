/*
 * Runs a fixed tutorial as a state machine held in the static tutorialCurrentlyState. Each step
 * change goes through ShowMessages, which opens a popup for most steps with StartUserInteraction
 * as its callback; that in turn calls ChangetoNextTutorialIndex to place a guide arrow, or to
 * schedule OnCompletionTutorialState half a second later for steps that need no shot.
 * OnCompletionTutorialState advances one step and repeats the cycle, while a miss goes through
 * ThroughBallInWrongDirection and PopUpCallBack instead. The interaction flag on Constants is
 * cleared before every popup and set again only when play should resume.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class TutorialController : MonoBehaviour {
	/// <summary>
	/// Steps in play order; each call to OnCompletionTutorialState advances exactly one step.
	/// </summary>
	public enum TutorialState 
	{
		ThreeContinouslyShots1,
		ThreeContinouslyShots2,
		ThreeContinouslyShots3,
		ShotForDunk,
		DunksToUnlockTheme,
		NextBallAppear,
		PlayLeftBall,
		PlayRightBall,
		TutorialComplete
	}
	private	int Index=0; 
	/// <summary>
	/// Popup texts by index: 0 for ThreeContinouslyShots1, 1 for ShotForDunk, 2 for
	/// DunksToUnlockTheme, 3 for NextBallAppear, 4 shared by PlayLeftBall and PlayRightBall, and 5
	/// for TutorialComplete.
	/// </summary>
	string[] messages =	{
		"Swipe to throw the ball into the basket"
		,"Three straight shots will inflame the ball, Make a shot now to earn a Dunk"
		,"Dunks can be used to unlock different arenas"
		,"Use multiple balls to earn dunks quickly",
		"Throw this ball into the basket."
		,"Well Done! You are good to go."
	};
	/// <summary>
	/// Misses are counted only in PlayLeftBall and PlayRightBall, and ShowMessages resets the count
	/// on entering each, so the three misses must come on one ball.
	/// </summary>
	int count=0;
	public GameObject skipButton;
	public Animator skip;
	string messageOnWrongShot = "Swipe along the arrow to shoot the ball";
	string skipTutorialMessage = "You can skip the tutorial by tapping on the skip button.";
	/// <summary>
	/// Balls and arrows are indexed together: index 1 serves the streak steps, 0 serves
	/// PlayLeftBall and 2 serves PlayRightBall, so each array needs at least three entries.
	/// </summary>
	public GameObject[] balls;
	public GameObject[] arrows;


	void Start () {
		skipButton.SetActive (false);
		StartTutorialfromStarting ();
	}
	/// <summary>
	/// Static, so the current step is shared by every instance and readable from other classes.
	/// </summary>
	public static TutorialState tutorialCurrentlyState;
	public	void StartTutorial()
	{
		ShowMessages();
		foreach(GameObject go in balls)
			go.SetActive(false);
		balls[1].SetActive(true);
	}

	public void ShowMessages()
	{
		Constants.canUserInterectInTutorial=false;
		switch (tutorialCurrentlyState) {
		case TutorialState.ThreeContinouslyShots1:
			PopUpController.instance.ShowPopUpmessage(messages[0],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;
		// The second and third streak shots show no popup: input reopens at once, and
		// ChangetoNextTutorialIndex keeps the arrow on index 1.
		case TutorialState.ThreeContinouslyShots2:
			Constants.canUserInterectInTutorial=true;
			ChangetoNextTutorialIndex();
			break;
		case TutorialState.ThreeContinouslyShots3:
			Constants.canUserInterectInTutorial=true;
			ChangetoNextTutorialIndex();
			break;
		case TutorialState.ShotForDunk:
			PopUpController.instance.ShowPopUpmessage(messages[1],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;
		case TutorialState.DunksToUnlockTheme:
			SetActiveArrow();
			PopUpController.instance.ShowPopUpmessage(messages[2],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;
		case TutorialState.NextBallAppear:
			SetActiveArrow();
			ShowAllballs();
			PopUpController.instance.ShowPopUpmessage(messages[3],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;	
		case TutorialState.PlayLeftBall:
			count=0;
			PopUpController.instance.ShowPopUpmessage(messages[4],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;	
		case TutorialState.PlayRightBall:
			count=0;
			PopUpController.instance.ShowPopUpmessage(messages[4],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;	
		case TutorialState.TutorialComplete:
			PopUpController.instance.ShowPopUpmessage(messages[5],MessageButtonType.Ok,StartUserInteraction, string.Empty);
			break;	
		}
	}
	void SetArrow(int i=0)
	{
		SetActiveArrow();
		arrows [i].SetActive (true);

	}
	public void SetActiveArrow()
	{
		for(int i=0;i<arrows.Length;i++)
			arrows[i].SetActive(false);
		
	}
		/// <summary>
		/// Handles a miss. Example: in PlayLeftBall the third miss makes count 3, which reveals the
		/// skip button and animator and shows the skip prompt; misses one, two and four onward, and
		/// every miss in other steps, show messageOnWrongShot instead.
		/// </summary>
		public void ThroughBallInWrongDirection()
	{
		Constants.canUserInterectInTutorial=false;
		if (tutorialCurrentlyState == TutorialState.PlayRightBall || tutorialCurrentlyState == TutorialState.PlayLeftBall)
			count++;
		if (count == 3) {
			skipButton.SetActive(true);
			skip.enabled=true;
			PopUpController.instance.ShowPopUpmessage(skipTutorialMessage,MessageButtonType.Ok,PopUpCallBack, Constants.SKIP_TUTORIAL);
		}
		else 
		PopUpController.instance.ShowPopUpmessage(messageOnWrongShot,MessageButtonType.Ok,PopUpCallBack, string.Empty);
	}
	/// <summary>
	/// On YES, restores input and the arrow. The ball-specific steps keep their progress, but any
	/// other step falls back to ThreeContinouslyShots1, so a miss during ThreeContinouslyShots3
	/// restarts the three-shot streak.
	/// </summary>
	void PopUpCallBack(PressedButtonType buttonType) {
		switch (buttonType) {
		case PressedButtonType.YES:
			skip.enabled=false;
			PopUpController.instance.NoPressed ();
				if(tutorialCurrentlyState == TutorialState.PlayLeftBall)
					SetArrow(0);
				else if (tutorialCurrentlyState == TutorialState.PlayRightBall)
					SetArrow(2);
				else {
					tutorialCurrentlyState=TutorialState.ThreeContinouslyShots1;
					SetArrow(1);
					}
				Constants.canUserInterectInTutorial=true;
				ChangetoNextTutorialIndex();
			break;
		case PressedButtonType.NO:
		
			break;
		}
	}

	public	void StartTutorialfromStarting()
	{
		Index =0; 
		tutorialCurrentlyState = TutorialState.ThreeContinouslyShots1;
		StartTutorial();
	}


	/// <summary>
	/// Example: from NextBallAppear it moves to PlayLeftBall, whose popup then leads to arrow 0.
	/// </summary>
	public	void OnCompletionTutorialState () {
		Constants.canUserInterectInTutorial=false;
		switch (tutorialCurrentlyState) {
		
		
		case TutorialState.ThreeContinouslyShots1:
			tutorialCurrentlyState = TutorialState.ThreeContinouslyShots2;
			ShowMessages();
			break;
		case TutorialState.ThreeContinouslyShots2:
			tutorialCurrentlyState = TutorialState.ThreeContinouslyShots3;
			ShowMessages();
			break;
		case TutorialState.ThreeContinouslyShots3:
			tutorialCurrentlyState = TutorialState.ShotForDunk;
			ShowMessages();
			break;
		case TutorialState.ShotForDunk:
			tutorialCurrentlyState = TutorialState.DunksToUnlockTheme;
			ShowMessages();
			break;
		case TutorialState.DunksToUnlockTheme:
			tutorialCurrentlyState = TutorialState.NextBallAppear;
			ShowMessages();
			break;
		case TutorialState.NextBallAppear:
			tutorialCurrentlyState = TutorialState.PlayLeftBall;
			MakeArrowOnBall();
			ShowMessages();
			break;
		case TutorialState.PlayLeftBall:
			tutorialCurrentlyState = TutorialState.PlayRightBall;
			MakeArrowOnBall();
			ShowMessages();
			break;
		case TutorialState.PlayRightBall:
			tutorialCurrentlyState = TutorialState.TutorialComplete;
			ShowMessages();
			break;
		case TutorialState.TutorialComplete:
			// The last call saves completion in PreferenceManager and returns home without showing
			// another message.
			PreferenceManager.IsTutorialComplete=true;
			UIManager.Instance.PressHome();
			break;
		}
	}
	void MakeArrowOnBall()
	{

	}


	/// <summary>
	/// Popup callback for step messages: YES reopens input and sets up the step's arrow or timer,
	/// while NO does nothing.
	/// </summary>
	public void StartUserInteraction(PressedButtonType buttonType) {
		switch (buttonType) {
		case PressedButtonType.YES:
			Constants.canUserInterectInTutorial=true;
			PopUpController.instance.NoPressed ();
				ChangetoNextTutorialIndex();
			break;
		case PressedButtonType.NO:
		
			break;
		}
	}
	/// <summary>
	/// Steps that need a shot get an arrow; steps that only inform keep input off and schedule
	/// OnCompletionTutorialState after 0.5 seconds.
	/// </summary>
	void ChangetoNextTutorialIndex()
	{
		switch (tutorialCurrentlyState) {
		case TutorialState.ThreeContinouslyShots1:
		case TutorialState.ThreeContinouslyShots2:
		case TutorialState.ThreeContinouslyShots3:
		case TutorialState.ShotForDunk:
			SetArrow(1);
			break;
		
		case TutorialState.PlayLeftBall:
			SetArrow(0);
			break;
		
		case TutorialState.PlayRightBall:
			SetArrow(2);
			break;
		
		case TutorialState.DunksToUnlockTheme:
		case TutorialState.TutorialComplete:
			Constants.canUserInterectInTutorial=false;
			Debug.Log ("ChangetoNextTutorialIndex"+tutorialCurrentlyState);
			// Cancelling first leaves at most one advance pending, so repeated calls cannot skip a
			// step.
			CancelInvoke("OnCompletionTutorialState");
			Invoke( "OnCompletionTutorialState", .5f);
			break;
			
		case TutorialState.NextBallAppear:
			Debug.Log ("NextBallAppear"+tutorialCurrentlyState);
			Constants.canUserInterectInTutorial=false;
				
			CancelInvoke("OnCompletionTutorialState");
			Invoke( "OnCompletionTutorialState", .5f);
			break;
			
		
		default:
			break;
		}
	}
	Vector3 intitialPostionball1,intitialPostionball2;

	/// <summary>
	/// Records the resting positions of balls 0 and 2, shows both, and moves them to local z 1.7 so
	/// that Update can glide them back.
	/// </summary>
	void ShowAllballs()
	{
		intitialPostionball1=balls[0].transform.localPosition;
	    intitialPostionball2=balls[2].transform.localPosition;
		for(int i=0;i<balls.Length;i++)
			if(i==0|| i==2)
			{
			balls[i].SetActive(true);
			balls[i].transform.localPosition=new Vector3(balls[i].transform.localPosition.x,balls[i].transform.localPosition.y,1.7f);
			isToLerpBothBallsToinitialPosition=true;
		}
	}

	bool isToLerpBothBallsToinitialPosition=false;
	/// <summary>
	/// Each frame moves balls 0 and 2 a tenth of the remaining way home, then snaps both into place
	/// once ball 0 passes z 2.9. Example: with a resting z of 3.0, the gap from 1.7 is 1.3, which
	/// drops below 0.1 after 25 frames.
	/// </summary>
	void Update()
	{
		if(isToLerpBothBallsToinitialPosition)
		{
			balls[0].transform.localPosition=Vector3.Lerp(balls[0].transform.localPosition,intitialPostionball1,.1f);
			balls[2].transform.localPosition=Vector3.Lerp(balls[2].transform.localPosition,intitialPostionball2,.1f);
			if(balls[0].transform.localPosition.z>2.9f)
			{
				balls[0].transform.localPosition=(intitialPostionball1);
				balls[2].transform.localPosition=(intitialPostionball2);
				isToLerpBothBallsToinitialPosition=false;
			}
		}
	}
}
