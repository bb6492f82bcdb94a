/*
 * Shows the saved progress on start by reading level reached, completed combinations and score
 * from PlayerPrefs into text fields and turning the level into a rank title. Escape quits the app,
 * and the home button fades out through the SceneTransmit singleton before loading scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusController : MonoBehaviour {

	public Text textRank;
	public Text textLeaderBRank;
	public Text textCombinations;
	public Text textLevel;
	public Text textScore;

	// Use this for initialization
	void Start () {

		Application.targetFrameRate = 60;
		getData ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}

	}

	void getData (){

		// Levels map to ranks in bands of five, with the last band running from 45 to 50; for
		// example, level 17 falls in 15 to 19 and shows SKILLED. A level of 0, which PlayerPrefs
		// returns for a missing key, or a level above 50 leaves the rank text as it was.
		if (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 1 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 4) {
			textRank.text = "NEWBIE";

		} else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 5 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 9) {
			textRank.text = "APPRENTICE";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 10 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 14) {
			textRank.text = "PROFICIENT";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 15 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 19) {
			textRank.text = "SKILLED";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 20 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 24) {
			textRank.text = "GIFTED";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 25 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 29) {
			textRank.text = "EXPERT";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 30 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 34) {
			textRank.text = "INTELLIGENT";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 35 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 39) {
			textRank.text = "BRILLIANT";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 40 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 44) {
			textRank.text = "GENIUS";

		}else if  (PlayerPrefs.GetInt(GameKeys.kLevelReached) >= 45 && PlayerPrefs.GetInt(GameKeys.kLevelReached) <= 50) {
			textRank.text = "MASTERMIND";

		}

		textCombinations.text = PlayerPrefs.GetInt(GameKeys.kCombinationComplete).ToString();
		textLevel.text = PlayerPrefs.GetInt(GameKeys.kLevelReached).ToString();
		textScore.text = PlayerPrefs.GetInt(GameKeys.kPrefScore).ToString();


	}


	public void ButtonLoadHomeScreen () {

		// Needs SceneTransmit.instnace to be set and enabled with its Hud image found; the fade
		// ends by loading build index 0.
		SceneTransmit.instnace.SetFadeOut(0);

	}

	void AlertViewClosedWithButtonName(string nameButton) {

		if (nameButton == "Yes") {

			Application.Quit();
		}
	}
}
