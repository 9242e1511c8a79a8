/*
 * Positions the main camera and plays the zoom into the play area when a game starts. Start places
 * the camera 0.65 units behind the zoom target in z. On game start the viewport rect is chosen for
 * single-player or two-player play. ZoomPlayArea then runs every 0.01 seconds until the camera
 * arrives, raising onLevelSelected once.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	Camera mainCamera;
	public delegate void LevelSelected();
	public static LevelSelected onLevelSelected;
 
	Vector3 defalutCameraPos = new Vector3(0,1.49f,7.65f);
	Vector3 ScorePos = new Vector3(0,-0.46f,7);
	Vector3 levelSelectionCameraPos;
	float speed=5.0f;

	void Start () {
		mainCamera = Camera.main;
		mainCamera.transform.position = new Vector3(Constants.CAMERA_POS_AFTER_ZOOM.x, Constants.CAMERA_POS_AFTER_ZOOM.y, Constants.CAMERA_POS_AFTER_ZOOM.z + 0.65f);
		levelSelectionCameraPos = mainCamera.transform.position;
		Camera.main.rect = Constants.SINGLE_PLAYER_CAMERA_RECT;

	}

	void SettingsOnSinglePlayer(){
		Camera.main.rect = Constants.SINGLE_PLAYER_CAMERA_RECT;
	}

	void SettingsOnMultiPlayer(){
		Camera.main.rect = Constants.MULTI_PLAYER_CAMERA_RECT;
	}

	void OnEnable(){
		GameManager.OnGameStart+=OnCurrentThemeSelected;
		UIManager.onMultiModeSelection+=MultiplayerPressed;
		UIManager.onSingleModeSelection+=SettingsOnSinglePlayer;
		UIManager.onBackPressed += SettingsAfterBackPressedOnSearchingScreen;
		
	}

	void OnDisable(){
		GameManager.OnGameStart-=OnCurrentThemeSelected;
		UIManager.onMultiModeSelection-=MultiplayerPressed;
		UIManager.onSingleModeSelection -=SettingsOnSinglePlayer;
		UIManager.onBackPressed-=SettingsAfterBackPressedOnSearchingScreen;
		// Stops a zoom still in progress, so it cannot move the camera after this component is
		// disabled.
		CancelInvoke("ZoomPlayArea");
	}
	void MultiplayerPressed(){
	}
	void SettingsAfterBackPressedOnSearchingScreen(){

		mainCamera.transform.position = defalutCameraPos;
		
	}
	void OnCurrentThemeSelected(){
			if(!Constants.singlePlayer)
				SettingsOnMultiPlayer();
			else 
		   		SettingsOnSinglePlayer();
		InvokeRepeating("ZoomPlayArea", 0.01f, 0.01f);
	}
	/// <summary>
	/// Each call covers smoothDeltaTime × 5 of the remaining distance, about 10% at 0.02 seconds.
	/// It snaps the final 0.1 units so that the repeat ends.
	/// </summary>
	void ZoomPlayArea(){
		
		mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, Constants.CAMERA_POS_AFTER_ZOOM, Time.smoothDeltaTime*speed);
		if(Vector3.Distance(mainCamera.transform.position, Constants.CAMERA_POS_AFTER_ZOOM)<0.1f){
			mainCamera.transform.position = Constants.CAMERA_POS_AFTER_ZOOM;
			
			onLevelSelected();
			
			CancelInvoke("ZoomPlayArea");
		}
	}

}
