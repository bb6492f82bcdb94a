/*
 * Runs one round of a number-path puzzle on a nine-tile board, from dealing the numbers to the win
 * or game-over screen. Touches from the swipe events, or from the mouse in the editor, pick a
 * chain of tiles. On release the chain is evaluated and compared with the shown target. A
 * countdown on a slider limits the round, and five matches win it. The stored score, current level
 * and game count are kept in PlayerPrefs, so progress and the cumulative score carry over between
 * rounds. Running out of time can offer a rewarded video, whose dismissal adds time back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Input is ignored while isGameOver, isGameWin or isPaused is set, so these three flags also
/// freeze the board whenever a panel or an ad prompt is up.
/// </summary>
public class GameController : MonoBehaviour
{
    public LayerMask onlyPlayTiles;

    public Transform tileParent;
    /// <summary>
    /// Shows the digits and sign values of the tiles chosen so far, in the order they were picked.
    /// </summary>
    public Text textSumDisplay;
    /// <summary>
    /// Holds the current target as text; TouchEnd parses it back with int.Parse to compare against
    /// the chain result.
    /// </summary>
    public Text textResult;
    public Transform rectResult;
    public Slider sliderTime;
    public Text textLevel;
    public Text textScore;
    public Text textRemainCombi;
    public RectTransform pausePannel, gameOverPannel, gameWinPannel;
    public Text textScoreGW;
    public Text textScoreGO;
    public RectTransform matchedRect;
    /// <summary>
    /// Seconds left in the round; Start overwrites the Inspector value through ResetTimer, which
    /// converts minutes to seconds.
    /// </summary>
    public float timeTocomplete = 2.0f;

    Ray rayDetect;
    RaycastHit hit;

    /// <summary>
    /// The chain being built by the current touch, in pick order; it is emptied at the end of every
    /// touch.
    /// </summary>
    List<TileController> listSelectedTile = new List<TileController>();
    /// <summary>
    /// The nine tile values in board order: numbers at even indices and sign strings at odd
    /// indices, so list[i] goes to Tile_(i+1).
    /// </summary>
    List<string> listNumberWIthSign = new List<string>();
    /// <summary>
    /// Pool of distinct positive targets reachable on this board; GenerateNewResult removes each
    /// value it shows so a target is not repeated within a round.
    /// </summary>
    List<int> listPossibeCombinatins = new List<int>();

    /// <summary>
    /// Mirrors the stored kPrefScore after each UpdateScore, so it is a running total across
    /// rounds, not a per-round score.
    /// </summary>
    int score = 0;
    /// <summary>
    /// Starts at 1 and is shown as "n/6"; reaching 6 after five matches wins the round.
    /// </summary>
    int completedCombination = 1;
    /// <summary>
    /// Replaced by LoadLevel before use; it multiplies score gains and picks the level table entry.
    /// </summary>
    int level = 2;
    bool isPaused = false;
    bool isGameWin = false;
    bool isGameOver = false;
    bool isRewardPopup = false;
    /// <summary>
    /// Shared between DecreaseSiiderTime, which sets it, and OnCompleteScore, which banks it after
    /// the count-up finishes.
    /// </summary>
    int intScoreMultiplier = 0;

    #region Unity methods
    void OnEnable()
    {
        // On device these swipe events are the only input path; Update feeds the same Touch
        // methods from the mouse only in the editor.
        MySwipe.GestureTouchBegin += MyGestureTouchBegin;
        MySwipe.GestureTouchMove += MyGestureTouchMove;
        MySwipe.GestureTouchEnd += MyGestureTouchEnd;
        IPController.OnAlertViewClosedWithButtonName += AlertViewClosedWithButtonName;
        MyChartBoostAds.MyChartboostVideoDismissed += ChartboostVideoDismissed;
    }
    void OnDisable()
    {
        // Unsubscribing here matters because the events are static; a destroyed controller left
        // subscribed would still receive touches and ad callbacks.
        MySwipe.GestureTouchBegin -= MyGestureTouchBegin;
        MySwipe.GestureTouchMove -= MyGestureTouchMove;
        MySwipe.GestureTouchEnd -= MyGestureTouchEnd;
        IPController.OnAlertViewClosedWithButtonName -= AlertViewClosedWithButtonName;
        MyChartBoostAds.MyChartboostVideoDismissed -= ChartboostVideoDismissed;
    }
    void Awake()
    {
        // The countdown uses Time.deltaTime, so this cap changes smoothness, not how fast time
        // runs out.
        Application.targetFrameRate = 60;
    }
    // Use this for initialization
    void Start()
    {
        // LoadLevel must run first because the timer length and the board both depend on level.
        LoadLevel();
        // The level table covers levels 1 to 80 at index level-1; higher levels get a fixed 2.1
        // minutes, 126 seconds after ResetTimer.
        if(level <= 80)
            ResetTimer(LevelController.instance.levels[level-1].time);
        else
            ResetTimer(2.1f);
        // Deals the board and shows the first target; UpdateScore(0) then shows the stored score
        // without changing it.
        FillNumberWithArrayList();
        UpdateScore(0);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey fires on every frame the key is held, quitting at once with no confirmation.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Mouse input is routed only in the editor; builds rely on the MySwipe events wired in
        // OnEnable.
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                TouchBegin(Input.mousePosition);

            }
            else if (Input.GetMouseButtonUp(0))
            {
                TouchEnd(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                TouchMove(Input.mousePosition);

            }
        }

        // The countdown stops while paused or after a win, leaving the slider to the
        // DecreaseSiiderTime tween; once timeTocomplete drops below zero this branch no longer
        // runs.
        if(timeTocomplete >= 0 && !isPaused && !isGameWin)
        {
            timeTocomplete -= Time.deltaTime;
            sliderTime.value = timeTocomplete;
        }
        else if(timeTocomplete < 0 && !isGameWin && !isGameOver)
        {
            isGameOver = true;
            AskforGameover();
        }
    }
    #endregion

    /// <summary>
    /// With a video ad ready, game over is postponed: isRewardPopup marks the yes/no alert so
    /// AlertViewClosedWithButtonName knows the answer is about reviving. Without an ad, the round
    /// ends at once.
    /// </summary>
    void AskforGameover()
    {
        if(MyChartBoostAds.hasChartboostVideoAd())
        {
            isRewardPopup = true;
            IPController.instance.ShowAlertviewWithYesNo("Continue!", "Watch video to get more time.");
        }
        else
        {
            GameOver();
        }
    }

    /// <summary>
    /// Takes minutes and stores seconds, e.g. 2.1 becomes 126; the slider runs from 0 to that full
    /// time, which later sets the size of time bonuses and the win bonus ratio.
    /// </summary>
    void ResetTimer(float _timeMin)
    {
        timeTocomplete = _timeMin;
        timeTocomplete *= 60;
        sliderTime.minValue = 0;
        sliderTime.maxValue = timeTocomplete;
    }
    /// <summary>
    /// Adds a fifth of the full time and caps at the full time, e.g. with max 126 and 110 left, 110
    /// + 25.2 is clamped to 126.
    /// </summary>
    void IncreaseSiiderTime()
    {
        timeTocomplete += (sliderTime.maxValue / 5);
        if(timeTocomplete > sliderTime.maxValue)
        {
            timeTocomplete = sliderTime.maxValue;
        }
    }
    /// <summary>
    /// Animates the slider to _timeMin while the score text counts up a bonus. The ratio of time
    /// left to full time is rounded to 0 or 1, so the bonus is either 0 or level*6; e.g. at level 4
    /// with 70% left it is 24, with 40% left it is 0. OnCompleteScore runs when the count-up ends
    /// and then calls GameWin.
    /// </summary>
    void DecreaseSiiderTime(float _timeMin, float _timeSpeed)
    {
        sliderTime.DOValue(_timeMin, _timeSpeed);
        float _value = sliderTime.value / sliderTime.maxValue;
        intScoreMultiplier = Mathf.RoundToInt(_value) * level * 6;
        DOTween.To(DoTweenScore, 0, intScoreMultiplier, _timeSpeed).OnComplete(OnCompleteScore);

    }

    /// <summary>
    /// Shows the stored score plus the tweened part of the bonus; it only changes the label, and
    /// the real score is saved in OnCompleteScore.
    /// </summary>
    void DoTweenScore(float _newScore)
    {
        int _intScore = Mathf.RoundToInt(_newScore);
        _intScore += score;
        textScore.text = _intScore + string.Empty;
    }
    void OnCompleteScore()
    {
        // UpdateScore multiplies by level, so dividing first banks exactly intScoreMultiplier,
        // e.g. 24 / 4 = 6, and 6 * 4 = 24.
        UpdateScore(intScoreMultiplier / level);
        GameWin();
    }
    #region UtilityMethods
    /// <summary>
    /// Adds _scoreAdd times level to the stored total and saves it, e.g. one match at level 3 adds
    /// 3. A zero total is not sent to the leaderboard.
    /// </summary>
    void UpdateScore(int _scoreAdd)
    {
        score = PlayerPrefs.GetInt(GameKeys.kPrefScore) + (_scoreAdd*level);
        PlayerPrefs.SetInt(GameKeys.kPrefScore, score);
        textScore.GetComponent<RectTransform>().DOScale(1.1f, 0.1f).SetLoops(2,LoopType.Yoyo);
        textScore.text = score + string.Empty;
        if(PlayerPrefs.GetInt(GameKeys.kPrefScore) != 0)
        {
            IPController.instance.ReportScoreToLeaderboard(PlayerPrefs.GetInt(GameKeys.kPrefScore));
        }
    }
    /// <summary>
    /// Called with 0 to refresh the label after completedCombination is reset.
    /// </summary>
    void IncreaseCombination(int _comb)
    {
        completedCombination += _comb;
        textRemainCombi.text = completedCombination + string.Empty + "/6";
    }
    /// <summary>
    /// Reloads the level from PlayerPrefs, so which level comes next depends on what GameWin or
    /// DecrementToPreviousLevel stored beforehand. isRewive is cleared so a late ad dismissal
    /// cannot add time to the new round.
    /// </summary>
    void RestartGame()
    {
        isRewive = false;
        LoadLevel();
        completedCombination = 1;
        IncreaseCombination(0);
        if(level <= 80)
            ResetTimer(LevelController.instance.levels[level-1].time);
        else
            ResetTimer(2.1f);
        FillNumberWithArrayList();
        isGameWin = false;
        isGameOver = false;
        isPaused = false;
        // Prepares ads again for the next timeout or end-of-round ad.
        MyChartBoostAds.CacheChartboostAds();
    }
    /// <summary>
    /// A stored loaded level of 0 means none was chosen, so play continues from the highest level
    /// reached. Each load also counts as one game, and that count decides which ad GameWin and
    /// GameOver show.
    /// </summary>
    void LoadLevel()
    {
        if (PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel) == 0)
        {
            level = PlayerPrefs.GetInt(GameKeys.kLevelReached);
        }
        else
        {
            level = PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel);
        }
        
        textLevel.text = "LEVEL " + level;
        int _count = PlayerPrefs.GetInt(GameKeys.kPrefGameCount);
        _count++;
        PlayerPrefs.SetInt(GameKeys.kPrefGameCount, _count);
        AndroidDebug.debug("kPrefGameCount"  + _count);
    }
    /// <summary>
    /// Advances whichever key LoadLevel read, so the next RestartGame opens the following level.
    /// When playing a chosen level beyond the highest reached, the highest reached moves up with
    /// it, e.g. loaded 7 with reached 5 becomes loaded 8 and reached 8.
    /// </summary>
    void IncreaseToNextLevel()
    {
        
        if (PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel) == 0)
        {
            int _level = PlayerPrefs.GetInt(GameKeys.kLevelReached);
            _level++;
            PlayerPrefs.SetInt(GameKeys.kLevelReached, _level);
        }
        else
        {
            int _level = PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel);
            _level++;
            PlayerPrefs.SetInt(GameKeys.kPrefLoadedLevel, _level);

            if(PlayerPrefs.GetInt(GameKeys.kLevelReached) < PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel))
            {
                PlayerPrefs.SetInt(GameKeys.kLevelReached, _level);
            }
        }
        
    }

    /// <summary>
    /// Called before RestartGame to replay the level that was just won, since GameWin has already
    /// advanced it. With no chosen level, the won level becomes the chosen one, so kLevelReached
    /// keeps its progress.
    /// </summary>
    void DecrementToPreviousLevel()
    {
        if (PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel) == 0)
        {
            PlayerPrefs.SetInt(GameKeys.kPrefLoadedLevel, PlayerPrefs.GetInt(GameKeys.kLevelReached) - 1);
        }
        else
        {
            int _level = PlayerPrefs.GetInt(GameKeys.kPrefLoadedLevel);
            _level--;
            PlayerPrefs.SetInt(GameKeys.kPrefLoadedLevel, _level);
        }
    }


    /// <summary>
    /// GameWin advances the level before the panel appears, so Next Level only needs to restart,
    /// while replay has to step back first.
    /// </summary>
    void GameWin()
    {
        // Runs before the panel appears, so the win panel's buttons already see the next level
        // stored.
        IncreaseToNextLevel();
        textScoreGW.text = score + string.Empty;
        IPController.instance.ReportScoreToLeaderboard(PlayerPrefs.GetInt(GameKeys.kPrefScore));
        ShowHideGameWinMenu(true);
        AudioController.instance.PlayGameWinClip();
        Debug.Log("GameWin - kIsRemoveAdPurchased - " + PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));
        // On every fifth game counted by LoadLevel a video ad is shown, otherwise a full-screen
        // ad, and neither is shown once ad removal is bought. isRewive is cleared first so this
        // video's dismissal does not add time.
        if (PlayerPrefs.GetInt(GameKeys.kPrefGameCount) % 5 == 0)
        {
            
            if (!PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased))
            {
                isRewive = false;
                Debug.Log("GameWin - Reward - " + PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));
                MyChartBoostAds.ShowChartboostVideoAds();
            }
        }
        else
        {
            if (!PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased))
            {
                Debug.Log("GameWin - Fullcsreen - " + PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));
                MyChartBoostAds.ShowChartboostFullScreenAds();
            }
        }
    }

    /// <summary>
    /// Ends the round without changing the level, so Restart replays the same one. It uses the same
    /// fifth-game ad rule as GameWin.
    /// </summary>
    void GameOver()
    {
        textScoreGO.text = score + string.Empty;
        
        ShowHideGameOverMenu(true);
        AudioController.instance.PlayGameOverClip();

        if (PlayerPrefs.GetInt(GameKeys.kPrefGameCount) % 5 == 0)
        {
           
            if (!PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased))
            {
                // Clearing isRewive keeps this ad's dismissal from reviving a round that has
                // already ended.
                isRewive = false;
                MyChartBoostAds.ShowChartboostVideoAds();
            }
        }
        else
        {
            if (!PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased))
            {
                MyChartBoostAds.ShowChartboostFullScreenAds();
            }
        }
    }

    /// <summary>
    /// The panel slides to y 0 to show and to y 1145 to hide, over 0.2 seconds; the pause and win
    /// panels use the same positions.
    /// </summary>
    public void ShowHideGameOverMenu(bool show)
    {
        if (show) gameOverPannel.DOAnchorPosY(0, 0.2f);
        else gameOverPannel.DOAnchorPosY(1145, 0.2f);
    }

    public void ShowHideGameWinMenu(bool show)
    {
        if (show) gameWinPannel.DOAnchorPosY(0, 0.2f);
        else gameWinPannel.DOAnchorPosY(1145, 0.2f);
    }

    /// <summary>
    /// Also sets isPaused, which stops both the countdown and tile input.
    /// </summary>
    public void ShowHidePauseMenu(bool show)
    {
        if (show)
        {
            isPaused = true;
            pausePannel.DOAnchorPosY(0, 0.2f);
        }
        else
        {
            isPaused = false;
            pausePannel.DOAnchorPosY(1145, 0.2f);
        }
    }

    /// <summary>
    /// The zero-length tween snaps the banner to x -643 before it slides in to 0, so repeated
    /// matches always start from the left.
    /// </summary>
    public void ShowMatchedMessage()
    {
        matchedRect.DOAnchorPosX(-643, 0f);
        matchedRect.DOAnchorPosX(0, 0.8f).SetEase(Ease.OutExpo).OnComplete(OnCompleteMAtchedHalf); ;
    }

    /// <summary>
    /// Second half of the banner animation: it leaves to x 643, off the side opposite to where it
    /// came in.
    /// </summary>
    void OnCompleteMAtchedHalf()
    {
        matchedRect.DOAnchorPosX(643, 0.5f).SetEase(Ease.InExpo);
    }

    #endregion


    #region Input Methods

    /// <summary>
    /// Only index 1 of the event data is used, as the screen position.
    /// </summary>
    void MyGestureTouchBegin(object[] _list)
    {
        TouchBegin((Vector2)_list[1]);
    }

    void MyGestureTouchMove(object[] _list)
    {
        TouchMove((Vector2)_list[1]);
    }

    void MyGestureTouchEnd(object[] _list)
    {
        TouchEnd((Vector2)_list[1]);
    }

    /// <summary>
    /// Starts a chain only on a tile whose tag is odd and is not yet selected; a press on any other
    /// tile or on empty space starts nothing, and later moves are ignored until a valid start.
    /// </summary>
    void TouchBegin(Vector2 point)
    {
        if(isGameOver || isGameWin || isPaused) return;
        // A zero-direction 2D raycast returns the collider under the world point, which is enough
        // to hit-test a tile.
        Vector3 wp = Camera.main.ScreenToWorldPoint(point);
        RaycastHit2D _hit = Physics2D.Raycast(wp, Vector2.zero);
        if (_hit.collider == null)
        {
            return;
        }
        TileController _temp = _hit.collider.GetComponent<TileController>();
        if (_temp != null)
        {
            if (_temp.GetTileTag() % 2 != 0)
            {
                if (!_temp.CheckIsSelected())
                {
                    _temp.UpdateSetectedWithWhiteTile(true);
                    string _value = _temp.GetTileValue();
                    textSumDisplay.text = textSumDisplay.text + _value;
                    listSelectedTile.Add(_temp);
                    // The clip index follows chain length, so each extra tile plays the next clip,
                    // from 0 for the first tile.
                    AudioController.instance.PlayClip(listSelectedTile.Count-1);
                }
            }
        }
    }

    /// <summary>
    /// Extends the chain only to a tile sharing the exact x or y position of the last chosen tile
    /// and with the opposite tag parity, so chains alternate between the two kinds of tile.
    /// Dragging back onto the second-to-last tile undoes the last pick.
    /// </summary>
    void TouchMove(Vector2 point)
    {
        if(isGameOver || isGameWin || isPaused) return;
        Vector3 wp = Camera.main.ScreenToWorldPoint(point);
        RaycastHit2D _hit = Physics2D.Raycast(wp, Vector2.zero);
        if (_hit.collider == null)
        {
            return;
        }
        TileController _temp = _hit.collider.GetComponent<TileController>();

        if(_temp != null && listSelectedTile.Count != 0)
        {

            // Positions are compared exactly, so tiles must be placed on the same grid coordinates
            // for rows and columns to match.
            if (_temp.transform.position.x == listSelectedTile[listSelectedTile.Count - 1].transform.position.x ||
                _temp.transform.position.y == listSelectedTile[listSelectedTile.Count - 1].transform.position.y)
            {
                if (_temp.GetTileTag() % 2 != listSelectedTile[listSelectedTile.Count - 1].GetTileTag() % 2)
                {
                    if (!_temp.CheckIsSelected())
                    {
                        _temp.UpdateSetectedWithWhiteTile(true);
                        string _value = _temp.GetTileValue();
                        textSumDisplay.text = textSumDisplay.text + _value;
                        listSelectedTile.Add(_temp);
                        AudioController.instance.PlayClip(listSelectedTile.Count - 1);
                    }
                    else if (_temp.CheckIsSelected() && _temp == listSelectedTile[listSelectedTile.Count - 2])
                    {
                        _temp = listSelectedTile[listSelectedTile.Count - 1];
                        _temp.UpdateSetectedWithWhiteTile(false);
                        string _value = textSumDisplay.text;
                        // Removes exactly the characters the dropped tile added, clamped to the
                        // text length so Remove cannot go out of range.
                        int _removeLength = Mathf.Min(_temp.GetTileValue().Length, _value.Length);
                        _value = _value.Remove(_value.Length - _removeLength, _removeLength);
                        textSumDisplay.text = _value;
                        listSelectedTile.Remove(_temp);
                    }
                }
            }
            
        }
    }
    /// <summary>
    /// Checks the finished chain: it starts at 1, multiplies by each number after a kPlus tile and
    /// does integer division after a kMinus tile. E.g. 4, kPlus, 3, kMinus, 2 gives 1*4 = 4, *3 =
    /// 12, /2 = 6. A match needs exactly five tiles and a result equal to the target.
    /// </summary>
    void TouchEnd(Vector2 _point)
    {

        if (isGameOver || isGameWin || isPaused) return;
        // Processes the release point first, so a tile reached only at the moment of release is
        // still counted.
        TouchMove(_point);
        // The first number is multiplied in because _isPlus starts true.
        int _finalValue = 1;
        bool _isPlus = true;
        for (int i = 0; i < listSelectedTile.Count; i++)
        {

            Debug.Log("index " + i + "value" + listSelectedTile[i]);
            TileController _temp = listSelectedTile[i];
            // Each chosen tile is un-highlighted here, whether or not the chain matches.
            _temp.UpdateSetectedWithWhiteTile(false);

            if (_temp.GetTileValue() == GameKeys.kPlus)
            {
                _isPlus = true;
            }
            else if (_temp.GetTileValue() == GameKeys.kMinus)
            {
                _isPlus = false;
            }
            else
            {
                if (_isPlus)
                {
                    _finalValue *= int.Parse(_temp.GetTileValue());
                }
                else
                {
                    _finalValue /= int.Parse(_temp.GetTileValue());
                }
            }
        }

        if (_finalValue == int.Parse(textResult.text) && listSelectedTile.Count == 5)
        {
            // A new target is drawn even on the fifth match, which is why a board needs six
            // targets.
            GenerateNewResult();
            UpdateScore(1);
            IncreaseCombination(1);
            ShowMatchedMessage();
            AudioController.instance.PlaySUccessClip();
            int _combinationCount = PlayerPrefs.GetInt(GameKeys.kCombinationComplete);
            _combinationCount++;
            PlayerPrefs.SetInt(GameKeys.kCombinationComplete, _combinationCount);
            // completedCombination starts at 1, so this is reached on the fifth match. isGameWin
            // stops the countdown in Update before the win bonus tween runs.
            if (completedCombination >= 6)
            {
                isGameWin = true;
                DecreaseSiiderTime(0f, 1f);
            }
            else
            {
                // Each match that does not win earns a fifth of the full time back.
                IncreaseSiiderTime();
            }
        }
        // The chain and its text are cleared on every release, matched or not.
        textSumDisplay.text = string.Empty;
        listSelectedTile.Clear();
    }


    /// <summary>
    /// Levels 1 to 5 use fixed boards, levels up to 80 draw five distinct numbers from the level's
    /// range, and higher levels draw from 5 to 30. The board is only shown once its target pool has
    /// been built.
    /// </summary>
    void FillNumberWithArrayList()
    {
        if(level == 1)
        {
            listNumberWIthSign = new List<string>() { "1", GameKeys.kMinus, "2", GameKeys.kPlus, "3", GameKeys.kPlus, "4", GameKeys.kMinus, "5" };
        }
        else if(level == 2)
        {
            listNumberWIthSign = new List<string>() { "1", GameKeys.kPlus, "3", GameKeys.kMinus, "4", GameKeys.kMinus, "5", GameKeys.kPlus, "2" };
            }
        else if (level == 3)
        {
            listNumberWIthSign = new List<string>() { "2", GameKeys.kPlus, "1", GameKeys.kMinus, "3", GameKeys.kMinus, "5", GameKeys.kPlus, "4" };
        }
        else if (level == 4)
        {
            listNumberWIthSign = new List<string> { "5", GameKeys.kMinus, "4", GameKeys.kPlus, "3", GameKeys.kPlus, "1", GameKeys.kMinus, "2" };
        }
        else if (level == 5)
        {
            listNumberWIthSign = new List<string>() { "5", GameKeys.kPlus, "3", GameKeys.kMinus, "4", GameKeys.kMinus, "2", GameKeys.kPlus, "1" };
        }
        else if(level <= 80)
        {
            listNumberWIthSign = GetArrayOfNumberBetween(LevelController.instance.levels[level - 1].minNum, LevelController.instance.levels[level - 1].maxNum);
        }
        else
        {
            listNumberWIthSign = GetArrayOfNumberBetween(5, 30);
        }
        listPossibeCombinatins = getArrayOfThreePossibeCombinationofArray(listNumberWIthSign);
        // A level draws six targets: one at the start and one at each of the five matches. A
        // random board whose paths give fewer is dealt again.
        if (listPossibeCombinatins.Count < 6)
        {
            FillNumberWithArrayList();
            return;
        }
        for (int i = 0; i < listNumberWIthSign.Count; i++)
        {
            // Tiles are found by the names Tile_1 to Tile_9 under tileParent, so the list order is
            // the board order.
            tileParent.FindChild("Tile_" + (i + 1).ToString()).GetComponent<TileController>().UpdateTileValue(listNumberWIthSign[i]);
        }
        GenerateNewResult();
    }


    /// <summary>
    /// Draws a target without replacement. FillNumberWithArrayList only deals boards with at least
    /// six targets, so the list still holds one at every match before the win.
    /// </summary>
    void GenerateNewResult()
    {
        // The int overload of Random.Range excludes the upper bound, so any index in the pool can
        // be picked.
        int _pickIndex = Random.Range(0, listPossibeCombinatins.Count);
        rectResult.DOScale(1.1f, 0.1f).SetLoops(2,LoopType.Yoyo);
        textResult.text = listPossibeCombinatins[_pickIndex] + string.Empty;
        listPossibeCombinatins.RemoveAt(_pickIndex);
    }



    /// <summary>
    /// Returns five distinct numbers in start..end inclusive, with signs inserted by
    /// InsertSighInArray. A duplicate draw is retried by stepping i back, so the range must hold at
    /// least five values for the loop to end.
    /// </summary>
    List<string> GetArrayOfNumberBetween(int start, int end)
    {
        List<string> _newArray = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            // end + 1 because the int overload of Random.Range excludes its maximum.
            int _random = Random.Range(start, end + 1);
            if (!_newArray.Contains(_random.ToString()))
            {
                _newArray.Add(_random.ToString());
            }
            else
            {
                i--;
            }
        }
        InsertSighInArray(_newArray);
        return _newArray;
    }



    /// <summary>
    /// Turns the five numbers into nine entries by inserting signs at indices 1, 3, 5 and 7, each
    /// insert shifting later numbers right. Random.Range(1, 3) yields 1 or 2, choosing between two
    /// sign layouts that mirror each other.
    /// </summary>
    void InsertSighInArray(List<string> arry)
    {
        int pickRandom = Random.Range(1, 3);
        if (pickRandom == 1)
        {
            arry.Insert(1, GameKeys.kPlus);
            arry.Insert(3, GameKeys.kMinus);
            arry.Insert(5, GameKeys.kMinus);
            arry.Insert(7, GameKeys.kPlus);
        }
        else
        {
            arry.Insert(1, GameKeys.kMinus);
            arry.Insert(3, GameKeys.kPlus);
            arry.Insert(5, GameKeys.kPlus);
            arry.Insert(7, GameKeys.kMinus);
        }
    }


    /// <summary>
    /// Evaluates one five-tile path given as 1-based positions in arryData: number, sign, number,
    /// sign, number, applied left to right. Division counts only when exact, and any other result
    /// returns 0. E.g. on the level 1 board, positions 3,2,1,4,7 give 2 / 1 = 2, then 2 * 4 = 8.
    /// </summary>
    int getCombinationFromArray(List<string> arryData, int one, int sign1, int two, int sign2, int three)
    {
        int CombinationCheckNum;
        int firstCell = 1;
        if (arryData[sign1 - firstCell] == GameKeys.kPlus)
        {
            CombinationCheckNum = int.Parse(arryData[one - firstCell]) * int.Parse(arryData[two - firstCell]);
        }
        else
        {
            // The float division tests whether the integer division would drop a remainder; e.g. 1
            // / 2 gives 0.5, so the path is rejected.
            float x = (float.Parse(arryData[one - firstCell]) / float.Parse(arryData[two - firstCell]));
            if ((x % 1) == 0)
            {
                CombinationCheckNum = int.Parse(arryData[one - firstCell]) / int.Parse(arryData[two - firstCell]);
            }
            else
            {
                return 0;
            }
        }

        if (arryData[sign2 - firstCell] == GameKeys.kPlus)
        {
            CombinationCheckNum *= int.Parse(arryData[three - firstCell]);
        }
        else
        {
            // Same exactness test for the second sign, applied to the running result.
            float y = (CombinationCheckNum / float.Parse(arryData[three - firstCell]));
            if ((y % 1) == 0)
            {
                CombinationCheckNum /= int.Parse(arryData[three - firstCell]);
            }
            else
            {
                return 0;
            }
        }
        return CombinationCheckNum;
    }

    /// <summary>
    /// Builds the target pool from a fixed set of five-position paths. Read as a 3x3 grid in row
    /// order, each path steps between neighbouring cells and starts and ends on a number position.
    /// Zero results, which mark inexact division, are dropped, and repeated values are added once.
    /// FillNumberWithArrayList deals again when fewer than six targets come out.
    /// </summary>
    List<int> getArrayOfThreePossibeCombinationofArray(List<string> arryData)
    {
        List<int> ArrayOfPlayblePossibeNumner = new List<int>();
        int _outint = 0;

        _outint = getCombinationFromArray(arryData, 1, 2, 3, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 2, 3, 6, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 1, 2, 5, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 2, 5, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 2, 5, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 2, 5, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 2, 5, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 4, 7, 8, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 1, 4, 7, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 4, 5, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 4, 5, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 4, 5, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 4, 5, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 1, 4, 5, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 3, 2, 1, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 2, 1, 4, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 2, 5, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 2, 5, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 3, 2, 5, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 2, 5, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 2, 5, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 6, 9, 8, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 6, 9, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 6, 5, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 3, 6, 5, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 6, 5, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 6, 5, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 3, 6, 5, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 5, 2, 1, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 5, 2, 3, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 5, 4, 1, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 5, 4, 7, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 5, 6, 9, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 5, 6, 3, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 5, 8, 7, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 5, 8, 9, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 8, 9, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 7, 8, 9, 6, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 8, 5, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 7, 8, 5, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 8, 5, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 8, 5, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 8, 5, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 7, 4, 1, 2, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 4, 1, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 4, 5, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 4, 5, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 7, 4, 5, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 7, 4, 5, 6, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 7, 4, 5, 8, 9);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 9, 8, 7, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 9, 8, 7, 4, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 8, 5, 6, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 8, 5, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 8, 5, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 8, 5, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 9, 8, 5, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 6, 3, 2, 5);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 6, 3, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 6, 5, 2, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }


        _outint = getCombinationFromArray(arryData, 9, 6, 5, 2, 3);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 6, 5, 4, 1);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 6, 5, 4, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }

        _outint = getCombinationFromArray(arryData, 9, 6, 5, 8, 7);
        if (_outint > 0 && !ArrayOfPlayblePossibeNumner.Contains(_outint))
        {
            ArrayOfPlayblePossibeNumner.Add(_outint);
        }
        return ArrayOfPlayblePossibeNumner;

    }

    #endregion


    #region Button methods

    /// <summary>
    /// Used after game over or from pause; the level was not advanced, so RestartGame replays the
    /// same one.
    /// </summary>
    public void ButtonRestart()
    {
        ShowHidePauseMenu(false);
        ShowHideGameOverMenu(false);
        ShowHideGameWinMenu(false);
        RestartGame();
        // Each new round also switches the theme, after the board has been dealt.
        ThemeManager.instance.ChangeCurrentTheme();
    }

    public void ButtonRestartAfterWin()
    {
        ShowHidePauseMenu(false);
        ShowHideGameOverMenu(false);
        ShowHideGameWinMenu(false);
        // Must come before RestartGame, since RestartGame reads the level from PlayerPrefs.
        DecrementToPreviousLevel();
        RestartGame();
        ThemeManager.instance.ChangeCurrentTheme();
    }

    /// <summary>
    /// Needs no level change because GameWin has already stored the next level.
    /// </summary>
    public void ButtonNextLevel()
    {
        ShowHidePauseMenu(false);
        ShowHideGameOverMenu(false);
        ShowHideGameWinMenu(false);
        RestartGame();
        ThemeManager.instance.ChangeCurrentTheme();
    }

    public void LoadHomeScreen()
    {
        SceneTransmit.instnace.SetFadeOut(0);
    }

    public void ButtonShare()
    {
        // Uses the highest level reached, not the level just played.
        string _message = "I have reached at level " + PlayerPrefs.GetInt(GameKeys.kLevelReached)
                        + " in 3Number Extreme. ";
        IPController.instance.SharingScreenshotWithMessage(_message);
    }

    #endregion

    /// <summary>
    /// Handles both the revive prompt and any other yes/no alert. With isRewardPopup set, Yes plays
    /// the video and arms isRewive, and No ends the round. A Yes on any other alert quits the
    /// application.
    /// </summary>
    void AlertViewClosedWithButtonName(string nameButton)
    {
        if (nameButton == "Yes")
        {
            if(isRewardPopup)
            {
                isRewardPopup = false;
                isRewive = true;
                MyChartBoostAds.ShowChartboostVideoAds();
            }
            else
            {
                Application.Quit();
            }
        }
        else if (nameButton == "No")
        {
            if (isRewardPopup)
            {
                isRewardPopup = false;
                GameOver();
            }
        }
    }

    /// <summary>
    /// Set only when the player agreed to watch a revive video; cleared by every dismissal and by
    /// RestartGame, GameWin and GameOver, so only the revive video adds time.
    /// </summary>
    bool isRewive = false;
    /// <summary>
    /// A revive adds a fifth of the full time; clearing isGameOver lets Update resume the countdown
    /// and lets input through. The extra time counts from the value left below zero, so slightly
    /// less than a fifth remains.
    /// </summary>
    void ChartboostVideoDismissed(int reward)
    {
        if(isRewive)
        {
            IncreaseSiiderTime();
            isGameOver = false;
        }
        isRewive = false;
    }
}
