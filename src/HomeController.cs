/*
 * Runs the home screen. On first launch, or after a reset, Awake writes default PlayerPrefs
 * values. Start then applies the theme, the sound icon and a help panel that is shown only once.
 * Two endless DOTween loops slide a LEVEL/SCORE label and its matching number across the screen.
 * Buttons forward to IPController and SceneTransmit, and purchase results come back through
 * IPController events that are subscribed only while the component is enabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class HomeController : MonoBehaviour {

    public RectTransform rectLable;
    public Text textLable;

    public RectTransform rectNumb;
    public Text textNumb;

    public Image buttonSound;
    public Sprite buttonSoundOn;
    public Sprite buttonSoundOff;

    public RectTransform panelHelp;
    public ScrollViewAnimation scPanel;

    public bool ResetPref;


	/// <summary>
	/// Flips on each ShowLableMessage call, so the label alternates between LEVEL and SCORE,
	/// starting with LEVEL.
	/// </summary>
	private bool isOddLable = true;
	/// <summary>
	/// Starts in step with isOddLable and uses the same timings, so the reached level appears while
	/// LEVEL is shown and the score appears while SCORE is shown.
	/// </summary>
	private bool isOddNum = true;
	
	void OnEnable()
	{
		IPController.OnAlertViewClosedWithButtonName += OnAlertViewClosedWithButtonName;
		IPController.OnProductPurchasedAtIndex += OnProductPurchasedAtIndex;
	}
	
	/// <summary>
	/// Unsubscribing here stops IPController events from reaching a disabled or destroyed
	/// controller.
	/// </summary>
	void OnDisable()
	{
		IPController.OnAlertViewClosedWithButtonName -= OnAlertViewClosedWithButtonName;
		IPController.OnProductPurchasedAtIndex -= OnProductPurchasedAtIndex;
	}

    void Awake()
    {
        Application.targetFrameRate = 60;

        // Setting ResetPref in the inspector clears the firstTime flag, so the defaults below are
        // written again on this launch.
        if (ResetPref)
        {
            PlayerPrefsX.SetBool("firstTime", false);
        }

        // Seeds starting values: level 1, score 0, sound on, help on and no ad removal.
        if (!PlayerPrefsX.GetBool("firstTime"))
        {
            Debug.Log("PlayerPrefsX.GetBool (firstTime) " + PlayerPrefsX.GetBool("firstTime"));
            PlayerPrefsX.SetBool("firstTime", true);

            PlayerPrefs.SetInt(GameKeys.kPrefGameCount, 0);
            PlayerPrefs.SetInt(GameKeys.kPrefScore, 0);
            PlayerPrefs.SetInt(GameKeys.kLevelReached, 1);
            PlayerPrefs.SetInt(GameKeys.kLeaderBoardRank, 0);
            PlayerPrefs.SetInt(GameKeys.kCombinationComplete, 0);
            PlayerPrefsX.SetBool(GameKeys.kPrefSoundOn, true);
            PlayerPrefsX.SetBool(GameKeys.kIsRemoveAdPurchased, false);
            PlayerPrefsX.SetBool(GameKeys.kPrefShowHelp, true);
        }

    }


	/// <summary>
	/// Awake has already run, so on first launch the sound and help reads below see the seeded
	/// defaults.
	/// </summary>
	void Start () {

        ThemeManager.instance.ChangeCurrentTheme();

		ShowLableMessage();
		ShowNumbMessage();

        bool isActiveSound = PlayerPrefsX.GetBool(GameKeys.kPrefSoundOn);
        if (isActiveSound)
        {
            buttonSound.overrideSprite = buttonSoundOn;
        }
        else
        {
            buttonSound.overrideSprite = buttonSoundOff;
        }

        // The flag is cleared before the panel is shown, so the help slides in automatically only
        // once.
        if(PlayerPrefsX.GetBool(GameKeys.kPrefShowHelp))
        {
            PlayerPrefsX.SetBool(GameKeys.kPrefShowHelp, false);
            OnScrollViewHelpShow();
        }

      

	
	}

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }


    public void LoadScene(int idx)
    {
        SceneTransmit.instnace.SetFadeOut(idx);
    }


    public void ShowLableMessage()
    {
        if (isOddLable)
        {
            isOddLable = false;
            textLable.text = "LEVEL";
        }
        else
        {
            isOddLable = true;
            textLable.text = "SCORE";
        }

        // A zero-length tween snaps the label to x -643 on the left. After a 1 s delay it eases in
        // to the centre, and on completion the exit half starts.
        rectLable.DOAnchorPosX(-643, 0);
        rectLable.DOAnchorPosX(0, 1).SetEase(Ease.OutExpo).OnComplete(OnCompletLableHalf).SetDelay(1);
    }
    void OnCompletLableHalf()
    {
        // Exits to x 643 on the right and then calls ShowLableMessage again. Each loop takes about
        // 3 s (1 s delay, 1 s in, 1 s out).
        rectLable.DOAnchorPosX(643, 1).SetEase(Ease.InExpo).OnComplete(ShowLableMessage);
    }

    public void ShowNumbMessage()
    {
        if (isOddNum)
        {
            isOddNum = false;
            textNumb.text = PlayerPrefs.GetInt(GameKeys.kLevelReached).ToString();
        }
        else
        {
            isOddNum = true;
            textNumb.text = PlayerPrefs.GetInt(GameKeys.kPrefScore).ToString();
        }

        // Mirrors the label's motion from the opposite side: it enters from the right and leaves
        // to the left.
        rectNumb.DOAnchorPosX(643, 0);
        rectNumb.DOAnchorPosX(0, 1).SetEase(Ease.OutExpo).OnComplete(OnCompletNumbHalf).SetDelay(1);
    }
    void OnCompletNumbHalf()
    {
        rectNumb.DOAnchorPosX(-643, 1).SetEase(Ease.InExpo).OnComplete(ShowNumbMessage);
    }

    public void ButtonRateUs()
    {
        IPController.instance.OpenRateUsURL();
    }

	public void ButtonOpenGameCenter()
	{
		IPController.instance.ShowLeaderBoard();
	}


	public void ButtonRemoveAd()
	{
       // The Buy and Restore captions must match the strings tested in
       // OnAlertViewClosedWithButtonName. Cancel matches neither, so it does nothing.
       IPController.instance.SHowAlertviewWith("BUY", "Do you want to disable Ads?", "Buy", "Restore", "Cancel");

	}

    public void ButtonSound()
    {
        // Reads the stored flag, inverts it, saves it and updates the icon.
        bool isActiveSound = PlayerPrefsX.GetBool(GameKeys.kPrefSoundOn);
        isActiveSound = !isActiveSound;

        PlayerPrefsX.SetBool(GameKeys.kPrefSoundOn, isActiveSound);

        if (isActiveSound)
        {
            buttonSound.overrideSprite = buttonSoundOn;
        }
        else
        {
            buttonSound.overrideSprite = buttonSoundOff;
        }
    }


	void OnAlertViewClosedWithButtonName(string nameButton)
	{
		if (nameButton == "Buy")
		{
			// Buy maps to product index 0, the ad-removal product.
			IPController.instance.BuyItemAtIndex(0);
            
		}
		else if (nameButton == "Restore")
		{
            IPController.instance.RestoreItems();
		}
    }
	void OnProductPurchasedAtIndex(int indexPurchasedProduct, string purchaseType) 
	{
        // Only product 0 sets the ad-removal flag. The flag is set for any purchaseType, but an
        // alert appears only for PURCHASED or RESTORED.
        if (indexPurchasedProduct == 0)
        {
            if (purchaseType == IPController.PURCHASED)
                IPController.instance.ShowAlertview("Successfully Purchased", "");
            else if (purchaseType == IPController.RESTORED)
                IPController.instance.ShowAlertview("Successfully Restored", "");
            

			PlayerPrefsX.SetBool(GameKeys.kIsRemoveAdPurchased, true);
			Debug.Log ("OnProductPurchasedAtIndex - kIsRemoveAdPurchased - " + PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));
        }
	}

    public void ButtonLoadStatusScreen()
    {
        SceneTransmit.instnace.SetFadeOut(2);
    }

    public void OnScrollViewHelpShow()
    {
        panelHelp.DOAnchorPosY(0, 0.8f).SetEase(Ease.OutExpo);
    }

    public void OnScrollViewHelpHide()
    {
        // Moves the panel down to y -1140 and resets the scroll view only after the motion has
        // finished.
        panelHelp.DOAnchorPosY(-1140, 0.8f).SetEase(Ease.OutExpo).OnComplete(OnCompleteScroll);
    }
    void OnCompleteScroll()
    {
        scPanel.ResetScrollview();
    }


	void AlertViewClosedWithButtonName(string nameButton)
	{
		if(nameButton == "Yes")
		{
			Application.Quit();
		}
	}

}
