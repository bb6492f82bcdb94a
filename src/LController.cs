/*
 * Runs the level-select screen: it caps the frame rate at 60, quits on Escape, hands a chosen
 * levelButton to its ButtonPlayLevel, and fades back to scene 0.
 */
using UnityEngine;

public class LController : MonoBehaviour {

    public Transform levelPanal;
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }

    public void ButtonPlayLevel(levelButton level)
    {
        level.ButtonPlayLevel();
    }

    public void ButtonBack()
    {
        SceneTransmit.instnace.SetFadeOut(0);
    }



	void AlertViewClosedWithButtonName(string nameButton)
	{
		if(nameButton == "Yes")
		{
			Application.Quit();
		}
	}

}
