// Does the Unity host's part on the engine stand-in: builds the three scenes by build index, reads
// typed commands, steps the frames, delivers the clicks of the buttons and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// X positions of the three slots, left to right; the menu cups, the game cups, the ball's
    /// start (Slots[1] is 0) and the pick buttons all use them, and CupControl.PosArr is this same
    /// array, so a write through either changes both.
    /// </summary>
    static readonly float[] Slots = { -2f, 0f, 2f };
    /// <summary>
    /// The names click accepts and the help line lists; Click still refuses a listed button that is
    /// hidden or covered by a panel.
    /// </summary>
    static readonly string[] ButtonNames = { "Play", "Start", "Left", "Middle", "Right", "LookAds", "Close", "Again", "Main" };

    /// <summary>
    /// Register must come before Begin(0), whose Scenes[0] lookup would otherwise throw
    /// KeyNotFoundException. The loop runs until quit or end of input, where ReadLine gives null;
    /// frames advance only on wait, so the world stays still between commands.
    /// </summary>
    public static void Main()
    {
        Register();
        Console.WriteLine("Commands: wait SECONDS, click " + string.Join("|", ButtonNames) + ", look, quit");
        Engine.Begin(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries folds runs of spaces, so a blank line gives no words and is
            // skipped, and "wait  1" still has two words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0f;
            if (words.Length == 0)
            {
                continue;
            }
            else if (words[0] == "quit")
            {
                return;
            }
            else if (words[0] == "look" && words.Length == 1)
            {
                Look();
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f)
            {
                // Parsed with the invariant culture so 1.5 reads the same under any locale;
                // negatives are refused. Play steps 0.02-second frames while its running total is
                // below the request, so wait 1.5 runs about 75 frames and wait 0 runs none.
                Engine.Play(seconds);
            }
            else if (words[0] == "click" && words.Length == 2 && ButtonNames.Contains(words[1]))
            {
                Click(words[1]);
            }
            else
            {
                // Reached on an unknown word, a wrong word count, a bad or negative number, or a
                // name outside ButtonNames.
                Console.WriteLine("? try: wait 1.5 | click " + string.Join("|", ButtonNames) + " | look | quit");
            }
        }
    }

    /// <summary>
    /// Clicks the button of that name as its OnClick would, only when it is shown.
    /// </summary>
    public static bool Click(string name)
    {
        // GameObject.Find only matches objects active in the hierarchy, so a button that is
        // inactive or under an inactive parent gives null here.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine(name + " is not shown");
            return false;
        }
        // A shown panel (revival offer, game over) lies over the buttons that are not on it.
        GameObject panel = new[] { "Revival", "Over" }.Select(GameObject.Find).FirstOrDefault(p => p != null && button.transform.parent != p.transform);
        // Only the button's direct parent is compared. Example: with Revival shown, Close, a child
        // of Revival, passes, and hidden Over gives null; Left is refused as under Revival.
        if (panel != null)
        {
            Console.WriteLine(name + " is under " + panel.name);
            return false;
        }
        // Listeners run at once; a scene load a listener asks for waits until the end of the next
        // Engine.Step.
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// Prints each object active in the hierarchy in creation order, adding only the parts it has:
    /// scale when x is not 1 (a cup still at zero scale shows), UI Text before TextMesh, image
    /// sprite and colour, sprite name and size, the last animator trigger and a button mark.
    /// </summary>
    static void Look()
    {
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
            Image image = g.GetComponent<Image>();
            Sprite sprite = g.GetComponent<SpriteRenderer>()?.sprite;
            string trigger = g.GetComponent<Animator>()?.trigger;
            Vector3 scale = g.transform.localScale;
            Console.WriteLine("  " + g.name + " at " + g.transform.position
                + (scale.x != 1f ? " scale " + scale : "")
                + (text != null ? " \"" + text + "\"" : "")
                + (image != null ? " " + image.sprite?.name + " " + image.color : "")
                + (sprite != null ? " sprite " + sprite.name + " " + sprite.rect.width + "x" + sprite.rect.height : "")
                + (trigger != null ? " animation " + trigger : "")
                + (g.GetComponent<Button>() != null ? " [button]" : ""));
        }
    }

    /// <summary>
    /// Maps build indices 0, 1 and 2 to the splash, menu and game builders, which Engine.Begin and
    /// scene loads call by index; registering again only overwrites the same entries.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = Logo;
        Engine.Scenes[1] = Menu;
        Engine.Scenes[2] = Game;
    }

    /// <summary>
    /// Builds the splash: a logo over a black mask with two sprite frames, the music, rising
    /// circles, the ad controls and a sprite sheet. JobTests expect the music, circles and ads to
    /// stay after the menu loads, while Logo goes.
    /// </summary>
    static void Logo()
    {
        GameObject logo = Make("Logo");
        LogoControl control = logo.AddComponent<LogoControl>();
        control.MaskImage = Make("Mask", logo).AddComponent<Image>();
        control.MaskImage.color = Color.black;
        control.LogoImage = Make("LogoImage", logo).AddComponent<Image>();
        control.LogoAnimImage = new[] { new Sprite { name = "logo_0" }, new Sprite { name = "logo_1" } };
        control.LogoImage.sprite = control.LogoAnimImage[0];
        GameObject bgm = Make("BGM");
        control.BGM = bgm.AddComponent<AudioSource>();
        control.BGM.clip = new AudioClip { name = "bgm" };
        bgm.AddComponent<BGMControl>();

        GameObject circles = Make("Circles");
        CircularGroupControl group = circles.AddComponent<CircularGroupControl>();
        // Circle i sits at (2i − 3, 3i − 6): (−3, −6), (−1, −3), (1, 0) and (3, 3), spreading the
        // four up the screen.
        group.CircGroup = Enumerable.Range(0, 4).Select(i => Make("Circle" + i, circles, i * 2 - 3, i * 3 - 6)).ToArray();
        foreach (GameObject circle in group.CircGroup)
        {
            circle.AddComponent<MeshRenderer>();
        }
        group.ColorArr = new[] { new Color(1f, 0.6f, 0.6f), new Color(0.6f, 1f, 0.6f), new Color(0.6f, 0.6f, 1f) };

        GameObject ads = Make("Ads");
        AdsControl adsControl = ads.AddComponent<AdsControl>();
        Make("TT", ads).AddComponent<TextMesh>();
        AdsVideoControl video = Make("AdsVideo", ads).AddComponent<AdsVideoControl>();
        // Two video ads, so a reward can still come from VideoB while VideoA is not ready.
        video.Ads_Arr = new[] { Ad<Video_AdClass>(video, "VideoA"), Ad<Video_AdClass>(video, "VideoB") };
        AdsInterstitialControl interstitial = Make("AdsInterstitial", ads).AddComponent<AdsInterstitialControl>();
        interstitial.Ads_Arr = new[] { Ad<Interstitial_AdClass>(interstitial, "Interstitial") };
        AdsBannerControl banner = Make("AdsBanner", ads).AddComponent<AdsBannerControl>();
        banner.Ads_Arr = new[] { Ad<Banner_AdClass>(banner, "Banner") };
        AdsAppWallControl appWall = Make("AdsAppWall", ads).AddComponent<AdsAppWallControl>();
        appWall.Ads_Arr = new[] { Ad<AppWall_AdClass>(appWall, "AppWall") };
        adsControl.AdsControl_Arr = new AdsControlClass[] { video, interstitial, banner, appWall };
        // The Yomob ad goes under Ads but outside AdsControl_Arr, which lists the four kinds in
        // the order video, interstitial, banner, app wall.
        Ad<YomobManage>(adsControl, "Yomob");

        GameObject sheet = Make("Sheet");
        sheet.AddComponent<SpriteRenderer>();
        SpriteSheet spriteSheet = sheet.AddComponent<SpriteSheet>();
        spriteSheet.TargetImage = new Texture2D(128, 128) { name = "sheet" };
        // Read from beside the running program; File.ReadAllText throws FileNotFoundException if
        // the file is missing, which fails Begin(0).
        spriteSheet.SpriteSheet_Text = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SpriteSheet.json")));
        spriteSheet.Value3 = 64;
        // JobTests expect the sprite cut here to have the rect (0, 0, 64, 80).
        spriteSheet.Value4 = 80;
    }

    /// <summary>
    /// Builds the menu: the Play button with its pop-out, the title and the ball with animators,
    /// and three cups that start at zero scale beside their hidden effects.
    /// </summary>
    static void Menu()
    {
        GameObject menu = Make("Menu");
        MainControl main = menu.AddComponent<MainControl>();
        main.ButtonOut_Arr = new[] { Pop(MakeButton("Play", menu, main.PlayButtonClick, true, 0, -3)) };
        GameObject title = Make("Title", menu, 0, 3);
        title.AddComponent<TextMesh>().text = "Cups and Ball";
        title.AddComponent<Animator>();
        title.AddComponent<TitleAnimControl>();
        GameObject ball = Make("Ball", menu, 0, -1);
        // Half a second after Jump is triggered, AnimEnd is called on every component of the ball
        // that has one.
        ball.AddComponent<Animator>().AddEvent("Jump", 0.5f, "AnimEnd");
        ball.AddComponent<BallAnimControl>();
        main.CupIn_Arr = new CupInEffect[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject cup = Make("Cup" + i, menu, Slots[i], 0);
            cup.transform.localScale = Vector3.zero;
            main.CupIn_Arr[i] = cup.AddComponent<CupInEffect>();
            // Cup0Effect to Cup2Effect are hidden children of Menu placed at the world origin.
            main.CupIn_Arr[i].DisapperaEffect = Make(cup.name + "Effect", menu, 0, 0, false);
        }
    }

    /// <summary>
    /// Builds the game: MainView holds Start; GameView, CupGroup and Ball begin hidden, and
    /// GameView carries the game logic, the texts, the pick buttons, hearts, player, sound and the
    /// hidden Revival and Over panels.
    /// </summary>
    static void Game()
    {
        GameObject mainView = Make("MainView");
        // GameMessage sits on the hidden GameView, so its Start and Update wait until the view is
        // shown, while the Start button calls GameStart directly.
        GameObject gameView = Make("GameView", null, 0, 0, false);
        GameMessage game = gameView.AddComponent<GameMessage>();
        MakeButton("Start", mainView, game.GameStart, true, 0, -3);
        game.MainView = mainView;
        game.GameView = gameView;
        game.CupGroup = Make("CupGroup", null, 0, 0, false);
        game.Ball = Make("Ball", null, Slots[1], 0, false);

        CupControl cups = game.CupGroup.AddComponent<CupControl>();
        cups.PosArr = Slots;
        cups.Ball = game.Ball;
        // Cup i stands at (Slots[i], 1.37), so cup 1 stands above the ball's start.
        cups.CupMove_Data = Slots.Select((x, i) => new CupControl.CupMoveData { CupObj = Make("Cup" + i, game.CupGroup, x, 1.37f) }).ToArray();
        cups.Message_txt = MakeText("Message", gameView, "", 2);
        cups.Level_txt = MakeText("Level", gameView, "Level 1", 4);
        cups.Level_txt.gameObject.AddComponent<LevelDisplayControl>();
        // Each lambda captures its own Select index, so Left, Middle and Right call Select(0),
        // Select(1) and Select(2); the buttons start hidden at y −1.
        cups.Button_Arr = new[] { "Left", "Middle", "Right" }.Select((name, i) => MakeButton(name, gameView, () => cups.Select(i), false, Slots[i], -1)).ToArray();

        HpControl hp = gameView.AddComponent<HpControl>();
        // Hearts sit at x −1, 0 and 1 on y 5; Pop gives each a hidden HeartNEffect beside it, and
        // HP_Arr keeps the heart objects, not the ButtonOut components.
        hp.HP_Arr = Enumerable.Range(0, 3).Select(i => Pop(Make("Heart" + i, gameView, i - 1, 5)).gameObject).ToArray();
        GameObject player = Make("Player", gameView, 0, -3);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerAnimControl>().Name_Arr = new[] { "An_Open", "An_Open2", "An_Open3" };
        gameView.AddComponent<AudioSource>();
        AudioControl audio = gameView.AddComponent<AudioControl>();
        audio.GoodClip = new AudioClip { name = "good" };
        audio.BadClip = new AudioClip { name = "bad" };

        // LookAds and Close are children of Revival, and Again and Main of Over, so Click lets
        // them through while their panel covers the rest.
        game.RevivalUI = Make("Revival", gameView, 0, 0, false);
        MakeText("RevivalText", game.RevivalUI, "Watch an ad for one more try?", 1);
        MakeButton("LookAds", game.RevivalUI, game.LookAds, true, -1, -1);
        MakeButton("Close", game.RevivalUI, game.CloseRevivalUI, true, 1, -1);
        game.OverUI = Make("Over", gameView, 0, 0, false);
        game.Level_txt = MakeText("OverLevel", game.OverUI, "", 1);
        game.BestLevel_txt = MakeText("OverBestLevel", game.OverUI, "", 0);
        MakeButton("Again", game.OverUI, game.PlayAgain, true, -1, -1);
        MakeButton("Main", game.OverUI, game.ChangeToMain, true, 1, -1);
    }

    /// <summary>
    /// The parent is set before the position, and the position setter takes world coordinates, so x
    /// and y are world positions even under a moved parent; a null parent leaves a root object.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static GameObject MakeButton(string name, GameObject parent, UnityAction click, bool active, float x, float y)
    {
        GameObject g = Make(name, parent, x, y, active);
        g.AddComponent<Button>().onClick.AddListener(click);
        return g;
    }

    static Text MakeText(string name, GameObject parent, string text, float y)
    {
        Text t = Make(name, parent, 0, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Gives the object its pop-out and the effect object that the pop-out shows.
    /// </summary>
    static ButtonOut Pop(GameObject g)
    {
        // The effect becomes a hidden child of the object's parent at the world origin, named
        // after the object, such as PlayEffect; for a root object it is a root too.
        ButtonOut pop = g.AddComponent<ButtonOut>();
        pop.DisapperaEffect = Make(g.name + "Effect", g.transform.parent?.gameObject, 0, 0, false);
        return pop;
    }

    static T Ad<T>(Component parent, string name) where T : AdsClass, new()
    {
        T ad = Make(name, parent.gameObject).AddComponent<T>();
        // IDs are the lowered name plus a platform suffix: Banner gets banner-android and
        // banner-ios.
        ad.Android_AdId = name.ToLowerInvariant() + "-android";
        ad.Ios_AdId = name.ToLowerInvariant() + "-ios";
        return ad;
    }
}
