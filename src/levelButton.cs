/*
 * Drives one level-select button. A button named "Button_N" unlocks when N is at most the saved
 * reached level, and "ButtonEndless" stays visible only past level 50. The play handlers store the
 * chosen level, or 0 for endless, before fading out.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelButton : MonoBehaviour
{
	
	public int level;
	public bool isLocked = true;
	
	void Start () {
		
		if (gameObject.name.Contains ("Button_")) {
			
			// "Button_12" gives 12; a non-numeric suffix makes int.Parse throw.
			level = int.Parse (gameObject.name.Replace ("Button_", string.Empty));
			
			Transform TextPosition  = transform.FindChild("Text");
			Transform LockPosition = transform.FindChild ("Lock");
			
			// A missing key reads as 0, which locks every level from 1 up.
			if (level <= PlayerPrefs.GetInt(GameKeys.kLevelReached))
			{
				isLocked= false;
				TextPosition.gameObject.SetActive(true);
				TextPosition.GetComponent<Text>().text = level.ToString();
				LockPosition.gameObject.SetActive(false);
			}
			else
			{
				isLocked = true ;
				TextPosition.gameObject.SetActive(false);
				LockPosition.gameObject.SetActive(true);
			}
		} else if (gameObject.name == "ButtonEndless")
		{
			if (PlayerPrefs.GetInt (GameKeys.kLevelReached) <= 50)
				gameObject.SetActive (false);
		}
	}
	
	public void ButtonPlayLevel ()
	{
		if (isLocked) {
			return;
		} else {
			PlayerPrefs.SetInt (GameKeys.kPrefLoadedLevel,level);
			SceneTransmit.instnace.SetFadeOut(1);
		}
	}
	
	public void ButtonPlayEndLess ()
	{
		PlayerPrefs.SetInt (GameKeys.kPrefLoadedLevel,0);
		SceneTransmit.instnace.SetFadeOut(1);
	}
}
