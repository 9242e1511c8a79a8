using UnityEngine;
using UnityEngine.UI;

public class ControlCameraAspectRatio : MonoBehaviour {

	/// <summary>
	/// Runs only at Start, so a later screen resize or rotation leaves the viewport unchanged.
	/// </summary>
	void Start(){

		// set this to the aspect ratio (w/h) you're going for
		float ratio = 0.75f;
		
		// determine the game window's current aspect ratio
		float windowaspect = (float)Screen.width / Screen.height;
		
		// current viewport height should be scaled by this amount
		float normalizedheight = windowaspect / ratio;
		
		// obtain camera component so we can modify its viewport
		Camera camera = GetComponent<Camera>();
		
		// if scaled height is less than current height, add letterbox
		if (normalizedheight < 1f)
		{
			Rect rect = camera.rect;
			
			rect.width = 1f;
			rect.height = normalizedheight;
			
			rect.x = 0;
			rect.y = (1f - normalizedheight) / 2f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			// On a 1920x1080 landscape screen, windowaspect is 1.778 and normalizedheight is 2.37.
			// This branch then sets width to 0.42 and x to 0.29.
			float scalewidth = 1f / normalizedheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1f;
			
			rect.x = (1f - scalewidth) / 2f;
			rect.y = 0;
			
			camera.rect = rect;
		}
		
	}

}
