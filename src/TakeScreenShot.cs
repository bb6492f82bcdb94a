/*
 * On E, saves a PNG screenshot under the first unused numbered name, at triple size on a
 * 414-pixel-wide screen and double otherwise.
 */
using UnityEngine;

public class TakeScreenShot : MonoBehaviour {

	int screenshotCount;
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("e"))
		{
			string screenShotName;
			do
			{
				screenshotCount ++;
				screenShotName = "screenshot" + screenshotCount + ".png";
			}while(System.IO.File.Exists(screenShotName));

			if (Screen.width == 414) {
				Application.CaptureScreenshot (screenShotName, 3);
			} else {
				Application.CaptureScreenshot (screenShotName, 2);
			}
		}
	}
}
