/*
 * Plays the example's scenes as a player would, through Host.Click and Engine.Step or Play, and
 * checks the splash, the menu's exit, game rounds, the one revival per game, game over, the ad
 * controls, the sprite sheet and the circles. Each test rebuilds from scene 0 with Register and
 * Begin(0), which empty the objects, the coroutines and PlayerPrefs. The engine's lists and clock
 * are static and shared, so the assembly attribute keeps the tests from running in parallel.
 * PlayUntil, StartGame and Pick chain the waits that most game tests need, and Printed captures
 * console output so a test can check what the ad network and audio print.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, played through the example's scenes on the engine stand-in, clicks as a player makes them.
/// </summary>
public class JobTests
{
    static readonly string[] SlotButtons = { "Left", "Middle", "Right" };

    /// <summary>
    /// Steps at most 2000 frames, 40 seconds at 0.02 s each, then asserts, so a condition that
    /// never holds fails the test instead of hanging it.
    /// </summary>
    static void PlayUntil(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    /// <summary>
    /// True only while an object of that name is active in the hierarchy, since GameObject.Find
    /// skips inactive ones.
    /// </summary>
    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// Goes splash, Play, game scene, Start; the one frame after the click lets newly shown
    /// behaviours run their Start, and FindObjectOfType finds CupControl only if CupGroup is shown
    /// by then.
    /// </summary>
    static CupControl StartGame()
    {
        Host.Register();
        Engine.Begin(0);
        PlayUntil(() => Shown("Play"));
        Host.Click("Play");
        PlayUntil(() => Shown("Start"));
        Host.Click("Start");
        Engine.Step();
        return UnityEngine.Object.FindObjectOfType<CupControl>();
    }

    static int BallSlot(CupControl cups)
    {
        // The cup data that holds the ball gives its current slot; First throws
        // InvalidOperationException if no cup holds it.
        return cups.CupMove_Data.First(c => c.Ball != null).CurrnetIndex;
    }

    /// <summary>
    /// Waits for the pick buttons, picks the ball's slot or the next one, and waits for the verdict.
    /// </summary>
    static void Pick(CupControl cups, bool hit)
    {
        // This message marks the pick phase, when the pick buttons are shown.
        PlayUntil(() => cups.Message_txt.text == "Where the Ball??");
        // A miss takes the next slot round: ball in slot 2 gives (2 + 1) % 3 = 0, Left. Click must
        // return true, so the button is shown and not covered.
        Assert.True(Host.Click(SlotButtons[(BallSlot(cups) + (hit ? 0 : 1)) % 3]));
        // Any other message is the verdict on this pick.
        PlayUntil(() => cups.Message_txt.text != "Where the Ball??");
    }

    [Fact]
    public void SplashSwapsTheLogoFadesAndLoadsTheMenuKeepingTheLastingObjects()
    {
        Host.Register();
        Engine.Begin(0);
        Image logo = GameObject.Find("LogoImage").GetComponent<Image>();
        Image mask = GameObject.Find("Mask").GetComponent<Image>();
        // Timings add up from Begin: at 0.4 s the logo shows its second frame and the black mask
        // is part way faded.
        Engine.Play(0.4f);
        Assert.Equal("logo_1", logo.sprite.name);
        Assert.InRange(mask.color.a, 0.5f, 0.7f);
        // By 0.7 s the frame is back to the first.
        Engine.Play(0.3f);
        Assert.Equal("logo_0", logo.sprite.name);
        // At 4.7 s the mask is still not clear and the menu has not loaded; once it loads, Logo is
        // gone while the music, circles and ads remain.
        Engine.Play(4f);
        Assert.True(mask.color.a > 0f && mask.color.a < 0.5f);
        Assert.False(Shown("Play"));
        PlayUntil(() => Shown("Play"));
        Assert.False(Shown("Logo"));
        Assert.True(GameObject.Find("BGM").GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<CircularGroupControl>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<AdsControl>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<YomobManage>());
    }

    [Fact]
    public void PlayPopsTheButtonsJumpsTheBallDropsTheCupsThenLoadsTheGame()
    {
        Host.Register();
        Engine.Begin(0);
        PlayUntil(() => Shown("Play"));
        Host.Click("Play");
        // Timings add up from the click: title Out at 0.4 s, ball Jump by 0.5 s, Play replaced by
        // its effect by 0.8 s, Cup0Effect by 1.25 s, Cup2Effect by 1.75 s, the menu still up at
        // 2.0 s and the game's Start shown by 2.2 s.
        Engine.Play(0.4f);
        Assert.Equal("Out", GameObject.Find("Title").GetComponent<Animator>().trigger);
        Assert.Null(GameObject.Find("Ball").GetComponent<Animator>().trigger);
        Engine.Play(0.1f);
        Assert.Equal("Jump", GameObject.Find("Ball").GetComponent<Animator>().trigger);
        Engine.Play(0.3f);
        Assert.False(Shown("Play"));
        Assert.True(Shown("PlayEffect"));
        Engine.Play(0.3f);
        Assert.False(Shown("Cup0Effect"));
        Engine.Play(0.15f);
        Assert.True(Shown("Cup0Effect"));
        Assert.False(Shown("Cup1Effect"));
        Engine.Play(0.5f);
        Assert.True(Shown("Cup2Effect"));
        Assert.True(GameObject.Find("Cup0").transform.localScale.x > 0.5f);
        Engine.Play(0.25f);
        Assert.True(Shown("Menu"));
        Engine.Play(0.2f);
        Assert.True(Shown("Start"));
    }

    [Fact]
    public void StartShowsTheGameViewTheCupsAndTheBall()
    {
        StartGame();
        Assert.False(Shown("MainView"));
        Assert.True(Shown("GameView"));
        Assert.True(Shown("CupGroup"));
        Assert.True(Shown("Ball"));
    }

    [Fact]
    public void RoundsJudgeThePickAndALevelUpShufflesMoreAndFaster()
    {
        CupControl cups = StartGame();
        PlayUntil(() => Shown("Left"));
        Assert.Equal("Where the Ball??", cups.Message_txt.text);
        // While a pick is awaited, Num is -1, the cups hold slots 0 to 2 once each and stand on
        // their PosArr x, and the ball is at cup 1's x.
        Assert.Equal(-1, cups.Num);
        Assert.Equal(new[] { 0, 1, 2 }, cups.CupMove_Data.Select(c => c.CurrnetIndex).OrderBy(i => i));
        Assert.All(cups.CupMove_Data, c => Assert.Equal(cups.PosArr[c.CurrnetIndex], c.CupObj.transform.position.x, 3));
        Assert.Equal(cups.CupMove_Data[1].CupObj.transform.position.x, cups.Ball.transform.position.x, 3);

        Assert.Contains("plays good", Printed(() => Pick(cups, true)));
        Assert.Equal("An_Open", GameObject.Find("Player").GetComponent<Animator>().trigger);
        // One frame after a hit the level is 2, its text is scaled up, and BestLevel 2 is saved in
        // PlayerPrefs.
        Engine.Step();
        Assert.Equal(2, cups.Level);
        Assert.Equal("Level 2", cups.Level_txt.text);
        Assert.True(cups.Level_txt.transform.localScale.y > 1f);
        Assert.Equal(2, PlayerPrefs.GetInt("BestLevel"));
        PlayUntil(() => cups.IsInit);
        Assert.Equal(3, cups.Num);

        // A miss keeps level 2 and, within a second, swaps the last heart, Heart2, for its effect.
        Assert.Contains("plays bad", Printed(() => Pick(cups, false)));
        Assert.Equal("Bad!!", cups.Message_txt.text);
        Engine.Play(1f);
        Assert.False(Shown("Heart2"));
        Assert.True(Shown("Heart2Effect"));
        Assert.True(Shown("Heart1"));
        Assert.Equal(2, cups.Level);
    }

    [Fact]
    public void NoHeartsOffersOneRevivalThroughTheAdThenGoesToGameOver()
    {
        CupControl cups = StartGame();
        Pick(cups, false);
        Pick(cups, false);
        // Two misses leave Revival hidden; the third offers it and disables CupControl, and Left
        // is refused while the panel shows.
        Assert.False(Shown("Revival"));
        Pick(cups, false);
        Assert.True(Shown("Revival"));
        Assert.False(cups.enabled);
        Assert.False(Host.Click("Left"));

        Host.Click("LookAds");
        // The reward lands between 0.7 and 0.8 s after LookAds: the panel closes and all three
        // hearts return; CupControl is enabled again 1.3 to 1.6 s after that.
        Engine.Play(0.7f);
        Assert.True(Shown("Revival"));
        Engine.Play(0.1f);
        Assert.False(Shown("Revival"));
        Assert.Equal("Revival!!", cups.Message_txt.text);
        Assert.True(Shown("Heart0") && Shown("Heart1") && Shown("Heart2"));
        Engine.Play(1.3f);
        Assert.False(cups.enabled);
        Engine.Play(0.3f);
        Assert.True(cups.enabled);

        Pick(cups, false);
        Pick(cups, false);
        Pick(cups, false);
        // With the revival spent, three more misses go straight to Over.
        Assert.False(Shown("Revival"));
        Assert.True(Shown("Over"));

        Host.Click("Again");
        Engine.Step();
        Assert.False(Shown("Over"));
        Host.Click("Start");
        Engine.Step();
        cups = UnityEngine.Object.FindObjectOfType<CupControl>();
        Pick(cups, false);
        Pick(cups, false);
        Pick(cups, false);
        // After Again and Start, a fresh game offers a revival once more.
        Assert.True(Shown("Revival"));
    }

    [Fact]
    public void CloseShowsGameOverWithTheLevelAndBestLevelAndMainLoadsTheMenu()
    {
        CupControl cups = StartGame();
        // A hit then three misses: Close on the revival offer shows Over with 2 as both level and
        // best; Main then loads the menu after one frame.
        Pick(cups, true);
        Pick(cups, false);
        Pick(cups, false);
        Pick(cups, false);
        Host.Click("Close");
        Assert.Equal("2", GameObject.Find("OverLevel").GetComponent<Text>().text);
        Assert.Equal("2", GameObject.Find("OverBestLevel").GetComponent<Text>().text);
        Host.Click("Main");
        Engine.Step();
        Assert.True(Shown("Play"));
    }

    static string Printed(Action action)
    {
        // Console output is swapped for a StringWriter and restored in finally, even if the action
        // throws.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void AdControlsPickTheFirstReadyAdAndRewardOnceAfterItIsWatched()
    {
        Host.Register();
        Engine.Begin(0);
        AdsVideoControl video = UnityEngine.Object.FindObjectOfType<AdsVideoControl>();
        int rewards = 0;
        // With VideoA unready, VideoB is shown; it is not ready afterwards, and the reward comes
        // once, between 0.7 and 1.7 s later.
        video.Ads_Arr[0].IsReady = false;
        Assert.True(video.GetRewardAds());
        Assert.Contains("Target_Ads:VideoB", Printed(() => video.ShowRewardedAd(() => rewards++)));
        Assert.False(video.Ads_Arr[1].IsReady);
        Engine.Play(0.7f);
        Assert.Equal(0, rewards);
        Engine.Play(1f);
        Assert.Equal(1, rewards);

        // With no video ready, the show prints an error and never rewards.
        Assert.False(video.GetRewardAds());
        Assert.Contains("Error", Printed(() => video.ShowRewardedAd(() => rewards++)));
        Engine.Play(1f);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void RemovingAdsHidesTheBannersAndRewardsAtOnce()
    {
        Host.Register();
        Engine.Begin(0);
        AdsVideoControl video = UnityEngine.Object.FindObjectOfType<AdsVideoControl>();
        // Removing ads hides the banner and saves Remove_Ads as 1; afterwards a reward is given at
        // once, with no video ready and before any frame runs.
        Assert.Contains("hid banner-android", Printed(UnityEngine.Object.FindObjectOfType<AdsControl>().IAPRemoveAds));
        Assert.Equal(1, PlayerPrefs.GetInt("Remove_Ads"));
        int rewards = 0;
        video.Ads_Arr[0].IsReady = video.Ads_Arr[1].IsReady = false;
        Assert.True(video.GetRewardAds());
        video.ShowRewardedAd(() => rewards++);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void SpriteSheetReadsTheShippedFramesAndCutsItsSprite()
    {
        Host.Register();
        Engine.Begin(0);
        Engine.Step();
        SpriteSheet sheet = UnityEngine.Object.FindObjectOfType<SpriteSheet>();
        // Sheet_Data comes from the shipped SpriteSheet.json: two frames in file order, the first
        // trimmed.
        Assert.Equal(new[] { "cup.png", "ball.png" }, sheet.Sheet_Data.Select(d => d.filename));
        Assert.Equal(64, sheet.Sheet_Data[1].frame.x);
        Assert.True(sheet.Sheet_Data[0].trimmed);
        Assert.Equal(2, sheet.Sheet_Data[0].spriteSourceSize.x);
        Assert.Equal(68, sheet.Sheet_Data[0].sourceSize.w);
        Sprite sprite = sheet.GetComponent<SpriteRenderer>().sprite;
        Assert.Same(sheet.TargetImage, sprite.texture);
        Assert.Equal(new Rect(0, 0, 64, 80), sprite.rect);
        // Five more frames leave Engine.Sprites the same size, so no sprite made in these frames
        // outlives them.
        int sprites = Engine.Sprites.Count;
        Engine.Play(0.1f);
        Assert.Equal(sprites, Engine.Sprites.Count);
    }

    [Fact]
    public void CirclesRiseAndComeBackAtTheBottomWithAColourOfColorArr()
    {
        Host.Register();
        Engine.Begin(0);
        CircularGroupControl group = UnityEngine.Object.FindObjectOfType<CircularGroupControl>();
        Transform rising = group.CircGroup[0].transform;
        Transform top = group.CircGroup[1].transform;
        float y = rising.position.y;
        // Circle 1 is put near the top with a black colour; within 0.5 s it is back near y −6.6, x
        // between −3 and 2, coloured from ColorArr, while circle 0 keeps rising.
        top.position = new Vector3(0, 6.69f, 1);
        group.CircGroup[1].GetComponent<MeshRenderer>().material.color = Color.black;
        Engine.Play(0.5f);
        Assert.True(rising.position.y > y);
        Assert.InRange(top.position.y, -6.7f, -6.5f);
        Assert.InRange(top.position.x, -3f, 2f);
        Assert.Contains(group.CircGroup[1].GetComponent<MeshRenderer>().material.color, group.ColorArr);
    }
}
