/*
 * Drives the game end to end under xUnit: each test sets static flags and PlayerPrefs, calls
 * Host.Boot, then sends tap strings through Host.Tap and checks scene names, GameObjects,
 * PlayerPrefs, Time.timeScale and the logged ad messages. All tests share the game's static state,
 * so the constructor puts every writable static field back before each test, and the assembly
 * attribute turns off parallel runs so no two tests touch that state at once. Order inside a test
 * matters: anything the game reads while booting is set before Host.Boot, and taps run strictly in
 * the order given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the game as the host does and plays it with the player's taps.
public class GameTests
{
    /// <summary>
    /// Snapshot of every writable static field, taken once at the first construction and then
    /// reused by every later test because the dictionary itself is static.
    /// </summary>
    static Dictionary<FieldInfo, object> firstValues;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test body.
    /// </summary>
    public GameTests()
    {
        // Every static of the game, the stand-ins and the host back to its first value.
        if (firstValues == null)
        {
            // Reads both the assembly that defines AdMob and the one that defines Host. Open
            // generic types are skipped because their static fields cannot be read without type
            // arguments. Constants and readonly fields are left out because they cannot be set
            // back with SetValue.
            firstValues = typeof(AdMob).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => f.GetValue(null));
        }
        // Any field that was null at snapshot time is set back to null here, and a value-type
        // field gets its stored boxed value again.
        foreach (KeyValuePair<FieldInfo, object> first in firstValues)
        {
            // The snapshot holds the same list or dictionary object the game keeps adding to, so
            // setting that reference back would keep the additions. These objects are emptied in
            // place instead.
            if (first.Value is IList) ((IList)first.Value).Clear();
            else if (first.Value is IDictionary) ((IDictionary)first.Value).Clear();
            else first.Key.SetValue(null, first.Value);
        }
    }

    /// <summary>
    /// The result of GameObject.Find is not checked before GetComponent, so a missing object ends
    /// the test with an exception instead of an assertion message.
    /// </summary>
    static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Only log lines containing " shown", with its leading space, count. This lets tests compare
    /// the exact sequence of ad displays and ignore every other log line.
    /// </summary>
    static IEnumerable<string> Shown() { return UnityEngine.Debug.messages.Where(m => m.Contains(" shown")); }

    /// <summary>
    /// Taps go to Host.Tap one at a time, in argument order.
    /// </summary>
    static void Play(params string[] taps) { foreach (string tap in taps) Host.Tap(tap); }

    /// <summary>
    /// The rows cover the fallback chain. If AdMob has an ad, AdMob's banner shows. If only
    /// Audience Network has one, its banner shows. If neither has one, AdinCube's banner shows.
    /// Exactly one message is expected each time.
    /// </summary>
    [Theory]
    [InlineData(true, true, "AdMob banner shown")]
    [InlineData(false, true, "Audience Network banner shown on FacebookAudienceNetwork")]
    [InlineData(false, false, "AdinCube banner shown")]
    public void BannerComesFromTheFirstNetworkWithAnAd(bool adMob, bool audienceNetwork, string shown)
    {
        // The availability flags are set before Boot so that loads made during boot already see
        // them.
        GoogleMobileAds.Api.AdMobAd.hasAds = adMob;
        AudienceNetwork.AudienceNetworkAd.hasAds = audienceNetwork;
        Host.Boot();
        Play("AdMob ShowBannerAd");
        Assert.Equal(new[] { shown }, Shown());
    }

    /// <summary>
    /// The first banner falls back to AdinCube. After AdMob's load callback fires, the next tap
    /// must show AdMob's banner and leave AdinCube's banner no longer showing.
    /// </summary>
    [Fact]
    public void FallbackBannerGoesWhenTheAdMobBannerArrivesLate()
    {
        GoogleMobileAds.Api.AdMobAd.hasAds = false;
        AudienceNetwork.AudienceNetworkAd.hasAds = false;
        Host.Boot();
        Play("AdMob ShowBannerAd");
        // The SDK's callback when the banner request comes back.
        AdMob.instance.HandleAdLoaded(null, EventArgs.Empty);
        Play("AdMob ShowBannerAd");
        Assert.Equal(new[] { "AdinCube banner shown", "AdMob banner shown" }, Shown());
        Assert.False(AdinCube.Banner.showing);
    }

    /// <summary>
    /// Time.timeScale reads 0 while the interstitial is open and 1 after "close". The second tap
    /// can show only because another interstitial was ready after closing.
    /// </summary>
    [Fact]
    public void AdMobInterstitialPausesTheGameUntilClosedThenAnotherLoads()
    {
        Host.Boot();
        Play("AdMob ShowInterstitial");
        Assert.Equal(0, Time.timeScale);
        Play("close");
        Assert.Equal(1, Time.timeScale);
        Play("AdMob ShowInterstitial");
        Assert.Equal(new[] { "AdMob interstitial shown", "AdMob interstitial shown" }, Shown());
    }

    /// <summary>
    /// Two taps in a row both fall back, so the fallback has to stay available for a repeated
    /// request.
    /// </summary>
    [Theory]
    [InlineData(true, "Audience Network interstitial shown on FacebookAudienceNetwork")]
    [InlineData(false, "AdinCube interstitial shown")]
    public void InterstitialFallsBackWhenAdMobHasNone(bool audienceNetwork, string shown)
    {
        GoogleMobileAds.Api.AdMobAd.hasAds = false;
        AudienceNetwork.AudienceNetworkAd.hasAds = audienceNetwork;
        Host.Boot();
        Play("AdMob ShowInterstitial", "AdMob ShowInterstitial");
        Assert.Equal(new[] { shown, shown }, Shown());
    }

    /// <summary>
    /// Each row gives the Unity Ads and AdinCube availability, the result the video returns, the
    /// expected message and how many rewards follow. Only Finished pays, whether from Unity Ads or
    /// AdinCube. With no network there is neither a message nor a reward.
    /// </summary>
    [Theory]
    [InlineData(true, true, ShowResult.Finished, "Unity Ads video shown: rewardedVideo", 1)]
    [InlineData(true, true, ShowResult.Skipped, "Unity Ads video shown: rewardedVideo", 0)]
    [InlineData(true, true, ShowResult.Failed, "Unity Ads video shown: rewardedVideo", 0)]
    [InlineData(false, true, ShowResult.Finished, "AdinCube video shown", 1)]
    [InlineData(false, false, ShowResult.Finished, null, 0)]
    public void RewardedVideoRewardsOnlyAFinishedVideo(bool unityAds, bool adinCube, ShowResult outcome, string shown, int rewards)
    {
        Advertisement.hasAds = unityAds;
        AdinCube.hasAds = adinCube;
        Advertisement.outcome = outcome;
        Host.Boot();
        List<string> rewarded = new List<string>();
        // Collects each string the game passes to OnUnityAdFinished. Every reward is expected to
        // be "WatchVideo".
        AdMob.instance.OnUnityAdFinished += rewarded.Add;
        Play("AdMob ShowUnityAdd");
        // A null expected message means no ad may be logged at all.
        Assert.Equal(shown == null ? new string[0] : new[] { shown }, Shown());
        Assert.Equal(Enumerable.Repeat("WatchVideo", rewards), rewarded);
    }

    /// <summary>
    /// If the balance starts at 0, one video purchase must leave exactly 100; crediting twice would
    /// read 200.
    /// </summary>
    [Fact]
    public void WatchingAVideoCreditsItsCoinsOnce()
    {
        Host.Boot();
        Play("ShopButton ShopButtonClicked", "WatchVideo Buy");
        Assert.Equal(100, PlayerPrefs.GetInt(Utility.COIN));
    }

    /// <summary>
    /// The first Buy gets no payment and must credit nothing. After one PayNextPurchase call, two
    /// more taps leave the balance at 500.
    /// </summary>
    [Fact]
    public void CoinPackPaysOnlyWhenTheStoreProcessesThePurchase()
    {
        Host.Boot();
        Play("ShopButton ShopButtonClicked");
        Assert.Equal("$1.99", Find<ShopItem>("Pack2").currencyText.text);
        Play("Pack2 Buy");
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.COIN));
        UnityPurchasing.PayNextPurchase();
        Play("Pack2 Buy", "Pack2 Buy");
        Assert.Equal(500, PlayerPrefs.GetInt(Utility.COIN));
    }

    /// <summary>
    /// Payment is armed before the tap. A zero balance therefore shows that the reachability check
    /// blocked the purchase, not a missing payment.
    /// </summary>
    [Theory]
    [InlineData("WatchVideo")]
    [InlineData("Pack1")]
    public void OfflineShopShowsTheNoConnectionPanel(string item)
    {
        Host.Boot();
        Play("ShopButton ShopButtonClicked");
        Application.internetReachability = NetworkReachability.NotReachable;
        UnityPurchasing.PayNextPurchase();
        Play(item + " Buy");
        Assert.NotNull(GameObject.Find("NoConnectionPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.COIN));
        Assert.Empty(Shown());
    }

    /// <summary>
    /// 150 coins minus a price of 100 leaves 50. Only RAZOR_2 unlocks, and the popup both pauses
    /// the game (timeScale 0) and resumes it when it closes.
    /// </summary>
    [Fact]
    public void BuyingAToolTakesItsCoinsAndUnlocksIt()
    {
        PlayerPrefs.SetInt(Utility.COIN, 150);
        Host.Boot();
        Play("SceneManagement LoadScene LevelTask", "RAZOR_2 OnClick");
        Assert.Equal(0, Time.timeScale);
        Play("BuyPopUp(Clone) Buy");
        Assert.Equal(50, PlayerPrefs.GetInt(Utility.COIN));
        Assert.True(Find<ToolDetails>("RAZOR_2").isUnlocked);
        Assert.False(Find<ToolDetails>("RAZOR_2").lockObj.activeSelf);
        Assert.False(Find<ToolDetails>("RAZOR_3").isUnlocked);
        Assert.Null(GameObject.Find("BuyPopUp(Clone)"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// 99 coins is one short of the 100 price, so the balance and the lock stay as they were.
    /// </summary>
    [Fact]
    public void TooFewCoinsShowTheNotEnoughPanelAndTakeNothing()
    {
        PlayerPrefs.SetInt(Utility.COIN, 99);
        Host.Boot();
        Play("SceneManagement LoadScene LevelTask", "RAZOR_2 OnClick", "BuyPopUp(Clone) Buy");
        Assert.Equal(99, PlayerPrefs.GetInt(Utility.COIN));
        Assert.True(Find<ShopItem>("BuyPopUp(Clone)").notEnoughCoinPanel.activeInHierarchy);
        Assert.False(Find<ToolDetails>("RAZOR_2").isUnlocked);
    }

    /// <summary>
    /// Each unlock pref is keyed by the tool's button name. Picking RAZOR_2 replaces the
    /// RAZOR_1Tool object and swaps which button is disabled.
    /// </summary>
    [Fact]
    public void SelectingAToolShowsItAndMarksOnlyItsButton()
    {
        PlayerPrefs.SetInt("RAZOR_1", 1);
        PlayerPrefs.SetInt("RAZOR_2", 1);
        Host.Boot();
        Play("SceneManagement LoadScene LevelTask", "RAZOR_1 OnClick", "RAZOR_2 OnClick");
        Assert.NotNull(GameObject.Find("RAZOR_2Tool"));
        Assert.Null(GameObject.Find("RAZOR_1Tool"));
        Assert.True(Find<Button>("RAZOR_1").interactable);
        Assert.False(Find<Button>("RAZOR_2").interactable);
        Assert.Equal(2, TutorialController.instance.tutorialstep);
    }

    /// <summary>
    /// A drag of +50, -50 in pointer units moves the tool by +0.5, -0.5, checked to three decimal
    /// places. A Divider contact leaves Done disabled and a Stubble contact enables it. Releasing
    /// at tutorial step 4 advances to 5, and after 100 frames the tool is back exactly at
    /// defaultPos.
    /// </summary>
    [Fact]
    public void HeldToolFollowsThePointerEnablesDoneAndSlidesBack()
    {
        PlayerPrefs.SetInt("RAZOR_1", 1);
        Host.Boot();
        Play("SceneManagement LoadScene LevelTask", "RAZOR_1 OnClick");
        Transform tool = GameObject.Find("RAZOR_1Tool").transform;
        Vector3 start = tool.position;
        Play("down 100 100", "drag 150 50");
        Assert.Equal(start.x + 0.5f, tool.position.x, 3);
        Assert.Equal(start.y - 0.5f, tool.position.y, 3);
        Play("trigger RAZOR_1Tool Divider");
        Assert.False(GameManager.instance.doneButton.interactable);
        Play("trigger RAZOR_1Tool Stubble");
        Assert.True(GameManager.instance.doneButton.interactable);
        TutorialController.instance.tutorialstep = 4;
        Play("up", "frame 100");
        Assert.Equal(5, TutorialController.instance.tutorialstep);
        Assert.Equal(0, Vector3.Distance(tool.GetComponent<Tools>().defaultPos, tool.localPosition));
    }

    /// <summary>
    /// Dragging from y 100 up to 150 turns collision detection off, and moving back down to 120
    /// turns it on again. After release, a Stubble contact must not enable Done.
    /// </summary>
    [Fact]
    public void ReleasedToolTouchesNothingAndUpwardMovesDoNotErase()
    {
        PlayerPrefs.SetInt("RAZOR_1", 1);
        Host.Boot();
        Play("SceneManagement LoadScene LevelTask", "RAZOR_1 OnClick", "down 100 100", "drag 100 150");
        Tools tool = Find<Tools>("RAZOR_1Tool");
        Assert.False(tool.canDetectCollision);
        Play("drag 100 120");
        Assert.True(tool.canDetectCollision);
        Play("up", "trigger RAZOR_1Tool Stubble");
        Assert.False(GameManager.instance.doneButton.interactable);
    }

    /// <summary>
    /// Tapping level "3" reads allLevelObjective[2]. The task added just before the tap shows up in
    /// the new objective, yet the objective is a separate object, and its first task becomes
    /// currentTask.
    /// </summary>
    [Fact]
    public void LevelShowsItsLockAndStartsACopyOfItsObjective()
    {
        PlayerPrefs.SetInt(Utility.LEVEL_NUMBER + "2", 1);
        Host.Boot();
        Assert.True(Find<Level>("1").lockObj.activeSelf);
        Assert.False(Find<Level>("2").lockObj.activeSelf);
        LevelController levels = LevelController.instance;
        levels.allLevelObjective[2].allTask.Add(new Task());
        Play("3 OnClick");
        Assert.NotSame(levels.allLevelObjective[2], levels.currentLevelObjective);
        Assert.Equal(3, levels.currentLevelObjective.allTask.Count);
        Assert.Same(levels.currentLevelObjective.allTask[0], levels.currentTask);
        Assert.False(levels.freemode);
        Assert.Equal(Utility.ANIMATION, SceneManager.GetActiveScene().name);
        Play("AnimScene LoadLevelTask");
        Assert.NotNull(GameManager.instance);
    }

    /// <summary>
    /// 999 coins is one short of the 1000 price, so the NotEnoughCoin panel appears. With exactly
    /// 1000 coins, unlocking takes all of them, and the next tap enters free mode with the freemode
    /// flag set.
    /// </summary>
    [Fact]
    public void LockedFreeModeUnlocksForAThousandCoins()
    {
        PlayerPrefs.SetInt(Utility.COIN, 999);
        Host.Boot();
        Play("FreeMode OnClick", "FreeMode UnlockNow");
        Assert.NotNull(GameObject.Find("NotEnoughCoin"));
        Play("FreeMode KeepPlaying");
        Assert.Null(GameObject.Find("FreeModeCanvas"));
        PlayerPrefs.SetInt(Utility.COIN, 1000);
        Play("FreeMode OnClick", "FreeMode UnlockNow");
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.COIN));
        Assert.Null(GameObject.Find("FreeModeCanvas"));
        Play("FreeMode OnClick");
        Assert.Equal(Utility.FREE_MODE, SceneManager.GetActiveScene().name);
        Assert.True(LevelController.instance.freemode);
    }

    /// <summary>
    /// Setting either key to 1 opens free mode without paying.
    /// </summary>
    [Theory]
    [InlineData("UpdateFreeMode")]
    [InlineData("BarberShop3D_Level_Number_20")]
    public void FreeModeOpensByItsPrefOrLevelTwenty(string unlockKey)
    {
        PlayerPrefs.SetInt(unlockKey, 1);
        Host.Boot();
        Play("FreeMode OnClick");
        Assert.Equal(Utility.FREE_MODE, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each row gives the saved task number, the scroll item count, whether the camera clamps its Y
    /// angle, and the piece count. Task 5 counts short hair and shows no UI tools. Tasks 1 to 4
    /// count beard details, and the number of active UI tools equals the item count. The restart
    /// flag makes the game spawn the saved task rather than a new pick.
    /// </summary>
    [Theory]
    [InlineData(1, 6, true, 3)]
    [InlineData(2, 3, true, 3)]
    [InlineData(3, 4, true, 3)]
    [InlineData(4, 3, false, 3)]
    [InlineData(5, 1, false, 3)]
    public void FreeModeSpawnsTheSavedTaskAfterARestart(int task, int items, bool clampY, int pieces)
    {
        PlayerPrefs.SetInt(Utility.FREE_MODE, 1);
        PlayerPrefs.SetInt(Utility.IsRestartFreeMode, 1);
        PlayerPrefs.SetInt(Utility.FREEMODE_RANDOMNUMBER, task);
        Host.Boot();
        Play("FreeMode OnClick");
        Assert.NotNull(GameObject.Find("Task" + task + "(Clone)"));
        Assert.Equal(items, Find<ScrollController>("Viewport").noOfItems);
        Assert.Equal(clampY, Find<RotateFace>("Main Camera").canClampYAngle);
        Assert.Equal(pieces, task == 5 ? Find<HairToolController>("FreeBarberMode").totalShortHair : GameManager.instance.allBeardDetails.Count);
        Assert.Equal(task == 5 ? 0 : items, GameManager.instance.allUiTools.Count(b => b.gameObject.activeSelf));
    }

    [Fact]
    public void FreeModeRestartKeepsTheTaskWhileSubmitAndMenuPickAnew()
    {
        PlayerPrefs.SetInt(Utility.FREE_MODE, 1);
        Host.Boot();
        Play("FreeMode OnClick");
        // Single throws unless exactly one of Task1 to Task5 was spawned.
        string task = Enumerable.Range(1, 5).Select(n => "Task" + n + "(Clone)").Single(n => GameObject.Find(n) != null);
        Play("FreeBarberMode RestartFreeMode");
        Assert.NotNull(GameObject.Find(task));
        Assert.Equal(1, PlayerPrefs.GetInt(Utility.IsRestartFreeMode));
        // The counter is set to a nonzero value first, so its reset to 0 on submit can be seen.
        LevelController.instance.taskCounter = 2;
        Play("FreeBarberMode SubmitFreeMode");
        Assert.Equal(Utility.WELLDONE_SCENE, SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.IsRestartFreeMode));
        Assert.Equal(0, LevelController.instance.taskCounter);
        // Restart sets the flag to 1 again, and the menu must clear it before the main menu opens.
        Play("SceneManagement LoadScene UpdateFreeMode", "FreeBarberMode RestartFreeMode", "FreeBarberMode MenuFreeMode");
        Assert.Equal(Utility.MAIN_MENU, SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.IsRestartFreeMode));
    }

    /// <summary>
    /// LAST_STATE records which screen opened the shop. When the shop is opened from gameplay, both
    /// ShopController and GameManager must exist afterwards.
    /// </summary>
    [Fact]
    public void ShopRecordsWhereItWasOpenedFrom()
    {
        Host.Boot();
        Play("ShopButton ShopButtonClicked");
        Assert.Equal(Utility.MAIN_MENU, PlayerPrefs.GetString(Utility.LAST_STATE));
        Assert.NotNull(ShopController.instance);
        Play("SceneManagement LoadScene GamePlay", "ShopButton ShopButtonClickedFromGamePlay");
        Assert.Equal("GamePlay", PlayerPrefs.GetString(Utility.LAST_STATE));
        Assert.NotNull(GameObject.Find("ShopController"));
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    /// <summary>
    /// With both prefs at 0, neither the click sound nor the music plays. In the default row both
    /// play after the tap.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SoundPlaysUnlessItsPrefIsOff(bool off)
    {
        if (off)
        {
            PlayerPrefs.SetInt(Utility.Sound, 0);
            PlayerPrefs.SetInt(Utility.Music, 0);
        }
        Host.Boot();
        Play("4 OnClick");
        Assert.Equal(!off, Find<AudioSource>("ButtonClick").isPlaying);
        Assert.Equal(!off, Find<AudioSource>("BackgroundMusic").isPlaying);
    }

    /// <summary>
    /// A match needs both name and type to agree: a new instance with Chin/Beard still matches.
    /// Chin/Hair has the same name but a different type, so it falls into Difference. Both results
    /// keep the order of the first list.
    /// </summary>
    [Fact]
    public void BeardListsCompareByNameAndType()
    {
        BeardDetails chin = new BeardDetails { name = "Chin", type = BeardType.Beard };
        BeardDetails lip = new BeardDetails { name = "Lip", type = BeardType.Moustache };
        BeardDetails chinHair = new BeardDetails { name = "Chin", type = BeardType.Hair };
        List<BeardDetails> before = new List<BeardDetails> { chin, lip, chinHair };
        List<BeardDetails> after = new List<BeardDetails> { new BeardDetails { name = "Chin", type = BeardType.Beard } };
        Assert.Equal(new[] { chin }, Utility.FindCommon(before, after));
        Assert.Equal(new[] { lip, chinHair }, Utility.Difference(before, after));
    }
}
