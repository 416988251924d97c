/*
 * Checks the outward services by reading the harness output log: ad banners and interstitials,
 * notification scheduling, analytics and store lines, opened links and played clips. Two small
 * components, a grid layout and a particle auto-destroy, are checked too. Count matches whole
 * trimmed lines, and Forget is called before the action under test so the counts cover only that
 * action. The interstitial tests fix the timing: loaded about 20 s after a restart, shown at about
 * 40 s and again later, never in the dungeon, and never once ads are removed.
 */
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Ads, notifications, analytics, the store catalogue, links, sounds and the small components.</summary>
public class ServiceTests : Harness
{
    /// <summary>
    /// Trim drops a trailing '\r' and spaces. The exact match keeps a longer line from being
    /// counted.
    /// </summary>
    int Count(string line) => Output.Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void BannersAreRequestedHiddenAndShownOnDemand()
    {
        Start();
        // At startup the top banner loads and is hidden right after its loaded event. '\r' is
        // stripped so the three lines match as one block.
        Assert.Contains("ad banner Top loaded\nHandleAdLoaded event received.\nad banner Top hidden", Output.Replace("\r", ""));
        Assert.Contains("ad banner Bottom hidden", Output);
        Forget();
        Run("call AdsManager.ShowBanner", "call AdsManager.ShowBannerBottom", "call AdsManager.HideBannerBottom");
        Assert.Equal(1, Count("ad banner Top shown"));
        Assert.Equal(1, Count("ad banner Bottom shown"));
        Assert.Equal(1, Count("ad banner Bottom hidden"));
        Run("call AdsManager.HideBanner");
        Assert.Equal(1, Count("ad banner Top hidden"));
    }

    [Fact]
    public void AReturningPlayerGetsAnInterstitialAfterFortySecondsAndAgainLater()
    {
        Hatch();
        Restart();
        Forget();
        // Nothing has loaded at 19.8 s, and one load has happened by 20.2 s. The show waits until
        // about 40 s, and a second show comes within the next 95 s.
        Run("wait 19.8");
        Assert.Equal(0, Count("ad interstitial loaded"));
        Run("wait 0.4");
        Assert.Equal(1, Count("ad interstitial loaded"));
        Assert.Equal(0, Count("ad interstitial shown"));
        Run("wait 20");
        Assert.Equal(1, Count("ad interstitial shown"));
        Run("wait 95");
        Assert.Equal(2, Count("ad interstitial shown"));
    }

    [Fact]
    public void EveryFourthCountShowsTheInterstitialWhichIsThenUsedUp()
    {
        Hatch();
        Run("wait 21");
        Forget();
        // Three counts show nothing. The fourth shows the ad and resets the stored counter to 0.
        Run("call AdsManager.CounterToShowInterstitial", "call AdsManager.CounterToShowInterstitial", "call AdsManager.CounterToShowInterstitial");
        Assert.Equal(0, Count("ad interstitial shown"));
        Run("call AdsManager.CounterToShowInterstitial");
        Assert.Equal(1, Count("ad interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("counterToShowInterstitial"));
        // Four more counts show nothing, because the loaded ad was used up.
        for (int i = 0; i < 4; i++) Run("call AdsManager.CounterToShowInterstitial");
        Assert.Equal(1, Count("ad interstitial shown"));
    }

    [Fact]
    public void NoInterstitialIsRequestedOrShownInTheDungeonAndTheCycleGoesOnAfter()
    {
        Hatch();
        Run("call CthulhuSceneManager.LoadScene RogueLike", "wait 0.2");
        Forget();
        // 100 s in the dungeon neither loads nor shows an ad. Back on the pet screen, one show
        // happens within 100 s.
        Run("wait 100");
        Assert.DoesNotContain("ad interstitial loaded", Output);
        Assert.DoesNotContain("ad interstitial shown", Output);
        Run("call CthulhuSceneManager.LoadScene Main", "wait 100");
        Assert.Equal(1, Count("ad interstitial shown"));
    }

    [Fact]
    public void NoAdIsRequestedOrShownOnceAdsAreRemoved()
    {
        Hatch();
        Application.Quit();
        Forget();
        Scenes.Load(prefs);
        // With removeAdsWasPurchased set after reloading the prefs, no "ad " line appears across
        // waits, banner calls and counts.
        GameData.instance.removeAdsWasPurchased = true;
        Run("wait 100", "call AdsManager.ShowBanner", "call AdsManager.ShowBannerBottom");
        for (int i = 0; i < 4; i++) Run("call AdsManager.CounterToShowInterstitial");
        Assert.DoesNotContain("ad ", Output);
    }

    [Fact]
    public void NotificationsTakeTheNextIdsAndAreCancelledByThem()
    {
        Start();
        GameData.instance.CreateNotification("Hi", "there", 60);
        GameData.instance.CreateNotification("Hi", "again", 90);
        // Ids run 1 then 2, and the delay is kept in milliseconds: 60 s becomes 60000.
        Assert.Equal(60000, AndroidNotifications.scheduled[1].delay);
        Assert.Equal(90000, AndroidNotifications.scheduled[2].delay);
        Assert.Contains("notification 2 in 90 s: Hi | again", Output);
        Forget();
        GameData.instance.CancelAllNotifications();
        GameData.instance.ClearAllNotifications();
        Assert.Equal(1, Count("notification 1 cancelled"));
        Assert.Equal(1, Count("notification 2 cancelled"));
        Assert.Equal(1, Count("notifications cleared"));
        // Cancelling lists each id once, and the id counter goes back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("notiId"));
    }

    [Fact]
    public void AnalyticsSessionAndScreenAreLoggedAndTheStoreTakesTheCatalogue()
    {
        Hatch();
        Assert.Equal(1, Count("analytics session started"));
        Assert.Equal(1, Count("analytics screen Main Menu"));
        // The store catalogue is logged as version 0 with one currency, one good and a 1000-coin
        // pack.
        Assert.Contains("store v0: currencies coin_currency_local; goods access_all_features; packs coins_pack_1000 (1000 coin_currency_local)", Output);
        Run("call MainGameManager.QuitGame");
        Assert.True(Engine.hasQuit);
        // QuitGame stops the analytics session and writes timeLapseOff for the next replay.
        Assert.Equal(1, Count("analytics session stopped"));
        Assert.True(PlayerPrefs.HasKey("timeLapseOff"));
    }

    [Fact]
    public void LinksOpenTheAddressGivenOrTheLanguagesOwn()
    {
        Start();
        // A URL argument is opened as given. With no argument, the language's urlStringLang is
        // opened. The rate call opens the store page.
        Run("call SocialMedia.GoToURL https://example.com/a", "call SocialMedia.GoToURL", "call SocialMedia.RateUsURL");
        Assert.Equal(1, Count("open URL https://example.com/a"));
        Assert.Equal(1, Count("open URL " + Find<SocialMedia>().urlStringLang));
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=", Output);
    }

    [Fact]
    public void EachAnimationSoundPlaysItsClipOnce()
    {
        Start();
        var methods = new[] { "Blink", "Bit", "Punch", "Breath", "Eat", "Screem", "Negative" };
        foreach (var m in methods) Run("call AnimationSound.Play" + m + "Sound");
        var played = Find<AnimationSound>().GetComponent<AudioSource>().played.Select(c => c.name);
        // Each PlayXSound plays the clip named with X in lower case plus "Sound", once and in call
        // order.
        Assert.Equal(methods.Select(m => m.ToLower() + "Sound"), played);
    }

    [Fact]
    public void TheGridFillsItsRectWithSpacingAndPaddingTakenOff()
    {
        Start();
        var grid = Find<AutoGridLayout>();
        for (int i = 0; i < 4; i++) new GameObject("item").transform.parent = grid.transform;
        grid.spacing = new Vector2(10f, 5f);
        grid.padding = new RectOffset { left = 4, right = 6, top = 2, bottom = 8 };
        // With four children, spacing (10,5) and padding 4/6/2/8, the cells must come out at 90 by
        // 100/3 after a short wait lets the layout update.
        Run("wait 0.1");
        Assert.Equal(90f, grid.cellSize.x, 3);
        Assert.Equal(100f / 3f, grid.cellSize.y, 3);
    }

    [Fact]
    public void AnEffectGoesOnceItStopsPlayingWithItsParentWhenAsked()
    {
        Start();
        var holder = new GameObject("holder");
        var effect = new GameObject("effect");
        effect.transform.parent = holder.transform;
        effect.AddComponent<ParticleSystem>().stopAt = Engine.time + 3;
        effect.AddComponent<AutoDestroyParticleSystem>().DestroyParent = true;
        Run("wait 1.5");
        // The particle system stops at 3 s. A coinEffect object exists at 1.5 s and is gone by 2.1
        // s.
        Assert.Contains(Engine.objects, g => g.name == "coinEffect");
        Run("wait 0.6");
        Assert.DoesNotContain(Engine.objects, g => g.name == "coinEffect");
        Assert.Contains(Engine.objects, g => g.name == "holder");
        Run("wait 1");
        // After the stop, the effect and, because DestroyParent is set, its holder are both
        // removed.
        Assert.DoesNotContain(Engine.objects, g => g.name == "holder" || g.name == "effect");
    }
}
