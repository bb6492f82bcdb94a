// The four scenes, built as their scene files would be: objects, components, inspector fields,
// children and positions, all set before any Awake. Art is blank placeholder sprites with names.
// Build indices: 0 home, 1 game, 2 status, 3 level select.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    void Build(int index)
    {
        // Any index outside 0–3 builds nothing, leaving an empty scene once the old objects are
        // destroyed.
        if (index == 0) BuildHome();
        else if (index == 1) BuildGame();
        else if (index == 2) BuildStatus();
        else if (index == 3) BuildLevelSelect();
    }

    // HomeController first: its Start picks the first theme that ThemeManager's Start copies.
    void BuildHome()
    {
        HomeController home = Make<HomeController>("HomeController", null);
        home.ResetPref = resetPref;
        home.textLable = Label("Lable", null, "LEVEL", 0, 300);
        home.rectLable = Rect(home.textLable);
        home.textNumb = Label("Numb", null, "1", 0, 200);
        home.rectNumb = Rect(home.textNumb);
        home.buttonSound = Make<Image>("ButtonSound", null, typeof(RectTransform));
        // The button starts out showing the on sprite, and buttonSoundOn holds that same Sprite
        // object.
        home.buttonSoundOn = home.buttonSound.sprite = Art("SoundOn");
        home.buttonSoundOff = Art("SoundOff");
        Image help = Make<Image>("PanelHelp", null, typeof(RectTransform), typeof(ScrollViewAnimation));
        help.sprite = Art("HelpBackground");
        home.panelHelp = Rect(help);
        home.panelHelp.anchoredPosition = new Vector2(0, -1140);
        home.scPanel = help.GetComponent<ScrollViewAnimation>();
        home.scPanel.panel = Make<RectTransform>("HelpPages", help.transform);
        // The four pages sit side by side, 640 apart: page 1 at x 0, page 2 at 640 and page 4 at
        // 1920, one screen width each.
        for (int i = 1; i <= 4; i++)
        {
            Image page = Make<Image>("HelpPage" + i, home.scPanel.panel, typeof(RectTransform));
            page.sprite = Art("Help" + i);
            Rect(page).anchoredPosition = new Vector2(640 * (i - 1), 0);
        }
        home.scPanel.scrollBar = Make<Scrollbar>("Scrollbar", help.transform, typeof(RectTransform));
        AddThemeManager();
        Themed("Background", null, "Backround", typeof(SpriteRenderer));
        Make<MySwipe>("MySwipe", null);
        AddAudioController();
        AddIPController();
        Make<TakeScreenShot>("TakeScreenShot", null);
        AddSceneTransmit();
    }

    // ThemeManager before the themed tiles, so their Start reads the copied theme.
    void BuildGame()
    {
        AddThemeManager();
        // levels.csv is read from the program's folder, and its first line is skipped as a header.
        // Each later line gives minNum, maxNum and time in that order, so "1,9,30" becomes minNum
        // 1, maxNum 9, time 30. A missing file or a bad number throws while the scene is being
        // built.
        Make<LevelController>("LevelController", null).levels = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "levels.csv")).Skip(1)
            .Select(line => line.Split(','))
            .Select(f => new LevelInfo { minNum = int.Parse(f[0]), maxNum = int.Parse(f[1]), time = float.Parse(f[2], CultureInfo.InvariantCulture) }).ToArray();
        AddAudioController();
        AddIPController();
        Make<MyChartBoostAds>("MyChartBoostAds", null);
        Make<MySwipe>("MySwipe", null);
        Themed("Background", null, "Backround", typeof(SpriteRenderer));

        // GameController is made after the managers above, so in LoadScene's wake pass and in each
        // frame's Start and Update passes it comes after them.
        GameController game = Make<GameController>("GameController", null);
        game.tileParent = new GameObject("Tiles").transform;
        for (int n = 1; n <= 9; n++)
        {
            // Odd numbers take the Odd look and even numbers the Even look, so tiles 1, 3, 5, 7
            // and 9 (the corners and the centre) form a checkerboard with the rest.
            GameObject tile = Themed("Tile_" + n, game.tileParent, n % 2 == 1 ? "Odd" : "Even", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TileController));
            // This lays out a 3×3 grid with 160 between centres: tile n goes in column (n−1)%3 and
            // row (n−1)/3. Tile 1 lands at 160,800, tile 5 at 320,640 and tile 9 at 480,480.
            tile.transform.position = new Vector3(160 + 160 * ((n - 1) % 3), 800 - 160 * ((n - 1) / 3), 0);
            // Boxes 150 wide on centres 160 apart leave a 10-unit gap, so neighbouring colliders
            // never overlap.
            tile.GetComponent<BoxCollider2D>().size = new Vector2(150, 150);
            // tileTag gets the same number n that the Tile_n name carries, which is how the drag
            // command finds the tile.
            SetField(tile.GetComponent<TileController>(), "tileTag", n);
            SetField(tile.GetComponent<TileController>(), "tileValue", "");
            SpriteFont font = Make<SpriteFont>("Number", tile.transform);
            // The position is set explicitly because positions here do not follow the parent.
            // SpriteFont centres its glyphs on this point.
            font.transform.position = tile.transform.position;
            // The characters are the ten digits followed by the plus and minus keys. Each sprite
            // is made at the same index as its character and named after it, which is what Show
            // prints.
            font.characters = "0123456789" + GameKeys.kPlus + GameKeys.kMinus;
            font.sprites = font.characters.Select(c => Art(c.ToString())).ToArray();
            SpriteRenderer select = Make<SpriteRenderer>("Select", tile.transform);
            select.sprite = Art("Select");
            select.gameObject.SetActive(false);
        }
        game.textLevel = Label("TextLevel", null, "LEVEL", 0, 520);
        game.textScore = Label("TextScore", null, "0", 200, 520);
        game.textRemainCombi = Label("TextRemainCombi", null, "1/6", -200, 520);
        game.textResult = Label("TextResult", null, "0", 0, 420);
        game.rectResult = game.textResult.transform;
        game.textSumDisplay = Label("TextSumDisplay", null, "", 0, 340);
        game.sliderTime = Make<Slider>("SliderTime", null, typeof(RectTransform));
        Themed("SliderBackround", game.sliderTime.transform, "SliderBackround", typeof(RectTransform), typeof(Image));
        Themed("SliderFill", game.sliderTime.transform, "SliderFill", typeof(RectTransform), typeof(Image));
        game.matchedRect = Rect(Label("Matched", null, "MATCHED", 643, 0));
        game.pausePannel = Panel("PausePannel");
        game.gameOverPannel = Panel("GameOverPannel");
        // The score text is a child of its panel, so it is active only while the panel is.
        game.textScoreGO = Label("TextScoreGO", game.gameOverPannel, "0", 0, 0);
        game.gameWinPannel = Panel("GameWinPannel");
        game.textScoreGW = Label("TextScoreGW", game.gameWinPannel, "0", 0, 0);
        AddSceneTransmit();
    }

    void BuildStatus()
    {
        StatusController status = Make<StatusController>("StatusController", null);
        status.textRank = Label("TextRank", null, "", 0, 300);
        status.textLeaderBRank = Label("TextLeaderBRank", null, "", 0, 200);
        status.textCombinations = Label("TextCombinations", null, "", 0, 100);
        status.textLevel = Label("TextLevel", null, "", 0, 0);
        status.textScore = Label("TextScore", null, "", 0, -100);
        AddSceneTransmit();
    }

    void BuildLevelSelect()
    {
        LController levelSelect = Make<LController>("LController", null);
        levelSelect.levelPanal = new GameObject("LevelPanel").transform;
        // This makes fifty numbered buttons plus a fifty-first, ButtonEndless, which gets no Text
        // or Lock child.
        for (int n = 1; n <= 51; n++)
        {
            Image button = Make<Image>(n <= 50 ? "Button_" + n : "ButtonEndless", levelSelect.levelPanal, typeof(RectTransform), typeof(levelButton));
            button.sprite = Art("LevelButton");
            // Buttons go five to a row, 120 apart from x −240 to 240, with rows 90 apart downward
            // from y 480. Button_1 lands at −240,480, Button_6 at −240,390 and ButtonEndless (n
            // 51) at −240,−420.
            Rect(button).anchoredPosition = new Vector2(-240 + 120 * ((n - 1) % 5), 480 - 90 * ((n - 1) / 5));
            if (n > 50) continue;
            Label("Text", button.transform, "", 0, 0);
            Make<Image>("Lock", button.transform, typeof(RectTransform)).sprite = Art("Lock");
        }
        AddSceneTransmit();
    }

    static void AddThemeManager()
    {
        ThemeManager themes = Make<ThemeManager>("ThemeManager", null);
        themes.currentTheme = new ThemeColors();
        // There are five themes, 0 to 4, each using art suffixed with its index and colours
        // stepped by 0.2. For example, theme 2 gets a slider background of 0.4,0.4,0.4,1 and a
        // fill of 1,0.4,0,1.
        themes.tC = Enumerable.Range(0, 5).Select(i => new ThemeColors
        {
            spriteBackround = Art("Backround" + i),
            spriteOdd = Art("Odd" + i),
            spriteEven = Art("Even" + i),
            sliderBackround = new Color(0.2f * i, 0.2f * i, 0.2f * i, 1),
            sliderFill = new Color(1, 0.2f * i, 0, 1),
            spritePopupBackground = Art("PopupBackground" + i),
            spritePopupForground = Art("PopupForground" + i),
        }).ToArray();
    }

    static void AddAudioController()
    {
        // The AudioSource goes on the same object so that AudioController's Awake can fetch it.
        AudioController audio = Make<AudioController>("AudioController", null, typeof(AudioSource));
        // There are nine clips, TileSelect1 to TileSelect9, at indices 0–8, so PlayClip(0) plays
        // TileSelect1.
        audio.clipsTileSelect = Enumerable.Range(1, 9).Select(i => new AudioClip { name = "TileSelect" + i }).ToArray();
        audio.clipSuccess = new AudioClip { name = "Success" };
        audio.clipGameWin = new AudioClip { name = "GameWin" };
        audio.clipGameOver = new AudioClip { name = "GameOver" };
    }

    static void AddIPController()
    {
        IPController ip = Make<IPController>("IPController", null);
        // There is one product, so 0 is the only index that BuyItemAtIndex can use.
        ip.productIds = new[] { "com.example.puzzle.removeads" };
        ip.leaderboardId = "score";
        ip.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.puzzle";
    }

    static void AddSceneTransmit()
    {
        SceneTransmit fade = Make<SceneTransmit>("SceneTransmit", null);
        fade.isEnabled = true;
        fade.onStart = true;
        // This is an opaque black Image with no sprite under the fade object, so Show lists it by
        // its colour.
        Make<Image>("Hud", fade.transform, typeof(RectTransform)).color = new Color(0, 0, 0, 1);
    }

    static RectTransform Panel(string name)
    {
        // Each popup is a themed Image keyed PopupBackground, starting at anchored y 1145.
        RectTransform panel = Themed(name, null, "PopupBackground", typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
        panel.anchoredPosition = new Vector2(0, 1145);
        return panel;
    }

    static GameObject Themed(string name, Transform parent, string objectType, params Type[] types)
    {
        // ThemeColorChanger is appended after the given types, so it is the object's last
        // component and is woken after them.
        GameObject go = Make(name, parent, types.Append(typeof(ThemeColorChanger)).ToArray());
        go.GetComponent<ThemeColorChanger>().objectType = objectType;
        return go;
    }

    static Text Label(string name, Transform parent, string text, float x, float y)
    {
        // A RectTransform is added so the label has an anchoredPosition to set.
        Text label = Make<Text>(name, parent, typeof(RectTransform));
        label.text = text;
        Rect(label).anchoredPosition = new Vector2(x, y);
        return label;
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        // While a scene is loading, AddComponent wakes nothing; LoadScene wakes every active
        // script after the builder returns.
        var go = new GameObject(name, types);
        // A null parent leaves the object at the root, where the next scene change destroys it
        // along with all of its children.
        go.transform.parent = parent;
        return go;
    }

    static T Make<T>(string name, Transform parent, params Type[] more) where T : Component =>
        Make(name, parent, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();

    static RectTransform Rect(Component c) => c.GetComponent<RectTransform>();
    /// <summary>
    /// Each call makes a new Sprite, so two Art("Lock") calls give two different objects that only
    /// share a name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    // Private [SerializeField] fields, as the scene file sets them.
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
