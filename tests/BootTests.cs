using System.Collections.Generic;
using System.Linq;
using Analytics;
using CrazyMinnow.SALSA.Examples;
using GoogleMobileAds.Api;
using MoreMountains.Tools;
using UnityEngine;
using Xunit;

public class BootTests : GameTest, System.IDisposable
{
    public BootTests()
    {
        // These statics outlive a test, so each test starts from the same state.
        InterstitialAd.TestLoadSucceeds = false;
        BannerView.All.Clear();
        Application.OpenedURLs.Clear();
    }

    /// <summary>
    /// The class lists IDisposable again, so xUnit's Dispose call reaches this method, though it
    /// only hides the base one.
    /// </summary>
    public new void Dispose()
    {
        InterstitialAd.TestLoadSucceeds = false;
        base.Dispose();
    }

    /// <summary>
    /// Each scene creates its own banners and All keeps the old ones, so the newest at that
    /// position is taken.
    /// </summary>
    static BannerView Banner(AdPosition position) => BannerView.All.Last(b => b.Position == position);

    [Fact]
    public void BootStartsTheSessionCapsTheFrameRateThenLogoThenMain()
    {
        var identifier = Application.identifier;
        // The CAT3 key below is expected for this identifier; it is restored even if the boot
        // throws.
        Application.identifier = "com.example.times.cat3.all";
        // -1 first, so the 30 checked below must have been set by Boot.
        Application.targetFrameRate = -1;
        try { StartAt("Boot"); }
        finally { Application.identifier = identifier; }

        Assert.Equal(new[] { "SetLogLevel All", "StartSession  YOUR_FLURRY_API_KEY_CAT3" }, MonoSingleton<Flurry>.Instance.calls);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal("Logo", ActiveScene);
        // Taken during Logo to prove the same manager survives into Main.
        var ads = MobileAdsManager.main;
        Run("wait 5.1");
        Assert.Equal("Main", ActiveScene);
        // Unity's != is false for a destroyed object, which Assert.NotNull would not catch.
        Assert.True(ads != null);
        Assert.Same(ads, Object.FindObjectOfType<MobileAdsManager>());
    }

    [Fact]
    public void WithNoAdReadyTheSceneLoadsAtOnceAndBannersFollowTheSceneName()
    {
        StartAt("Boot");
        var ads = MobileAdsManager.main;
        Assert.False(ads.IsInterstitialReady);
        Assert.False(Banner(AdPosition.Top).IsShown);
        Assert.True(Banner(AdPosition.Bottom).IsShown);

        // The failed load cleared the pending-load guard, so the gate's own request goes out at once.
        InterstitialAd.TestLoadSucceeds = true;
        // The load fails again only if another request is already pending; here it goes out and
        // succeeds.
        ads.ShowInterstitialAds("GameScene");
        // The scene changes on the next frame, not within the call.
        Engine.Step();
        Assert.Equal("GameScene", ActiveScene);
        Assert.True(ads.IsInterstitialReady);

        // Banners decide when an ad loads (the SDK refreshes them): top only in "GameScene", bottom only in "Games".
        foreach (var banner in BannerView.All.ToList()) banner.LoadAd(new AdRequest.Builder().Build());
        Assert.True(Banner(AdPosition.Top).IsShown);
        Assert.False(Banner(AdPosition.Bottom).IsShown);
    }

    [Fact]
    public void WithALoadedAdTheSceneLoadsOnTheFrameAfterTheAdCloses()
    {
        InterstitialAd.TestLoadSucceeds = true;
        StartAt("Boot");
        var ads = MobileAdsManager.main;
        int closed = 0;
        ads.InterstitialClosed += () => closed++;

        ads.ShowInterstitialAds("GameScene");
        // Until a frame passes, the ad stays open and the scene has not changed.
        Assert.Equal(0, closed);
        Assert.Equal("Logo", ActiveScene);
        Engine.Step();
        Assert.Equal(1, closed);
        Assert.Equal("GameScene", ActiveScene);
        Assert.True(ads.IsInterstitialReady);
    }

    [Fact]
    public void AClosedAdLoadsItsSceneOnceAndAnAdWithNoSceneChangesNothing()
    {
        InterstitialAd.TestLoadSucceeds = true;
        StartAt("Boot");
        var ads = MobileAdsManager.main;
        int closed = 0;
        ads.InterstitialClosed += () => closed++;
        ads.ShowInterstitialAds("GameScene");
        Engine.Step();
        // A new object in the current scene: it survives only if no scene is loaded again.
        var marker = new GameObject("marker");

        // The gate's handler detached itself: a later close does not load "GameScene" again.
        ads.ShowInterstitial();
        // Two frames let each close finish and any load it might trigger happen.
        Engine.Frames(2);
        ads.ShowInterstitialAds();
        Engine.Frames(2);
        // One close from the gate and two from these calls.
        Assert.Equal(3, closed);
        Assert.True(marker != null);
        Assert.Equal("GameScene", ActiveScene);
    }

    [Fact]
    public void TappingAnAppShowsItsNameIconAndPosterAndDownloadOpensTheStore()
    {
        StartAt("Main");
        Run("click UIRoot/HUD/ButtonLivingRoom");
        Run("click UIRoot/HUD/MoreApps/ButtonMoreApp");
        Run("click UIRoot/PanelMoreApp/Apps/3");
        var download = GameObject.Find("UIRoot/PanelMoreApp/PanelDownLoad");
        var panel = download.GetComponent<UIMoreDownLoad>();
        Assert.Equal("Talking Monkey", panel.GameName.text);
        Assert.Equal("More_1", panel.GameIcon.spriteName);
        Assert.Equal("Talking Monkey", panel.GamePoster.mainTexture.name);
        Run("click UIRoot/PanelMoreApp/PanelDownLoad/ButtonDownLoad");
        Assert.False(download.activeSelf);

        StartAt("Games");
        Run("click com.pet.go");
        var games = Object.FindObjectOfType<UIDownLoad>();
        Assert.Equal("Pet GO", games.GameName.text);
        Assert.Equal("Games_Icon_17", games.GameIcon.spriteName);
        Run("click UI Root/PanelGameDownLoad/ButtonDownLoad");

        var popup = new GameObject("PanelMoreGames").AddComponent<UIMoreGames>();
        // Set true first so the close can be seen clearing it.
        PlayerPrefsKey.IsShowNativeMore = true;
        popup.ClickDownLoad();
        popup.CloseMore();
        Assert.False(popup.gameObject.activeSelf);
        Assert.False(PlayerPrefsKey.IsShowNativeMore);
        // One store page per download, in click order: the panel's, the picker's, then the
        // popup's.
        Assert.Equal(new[] { "market://details?id=com.example.times.monkey1.all", "market://details?id=com.pet.go",
            "market://details?id=com.friends.catbubble" }, Application.OpenedURLs);
    }

    [Fact]
    public void TheLipSyncResetButtonResetsBothWaypointSetsAndTheDialog()
    {
        CM_GameManager manager;
        using (Engine.LoadScope())
        {
            manager = new GameObject("CM_GameManager").AddComponent<CM_GameManager>();
            manager.spiderWaypoints = new GameObject("Spider").AddComponent<CM_SalsaWaypoints>();
            manager.boxheadWaypoints = new GameObject("Boxhead").AddComponent<CM_SalsaWaypoints>();
            manager.dialogSystem = new GameObject("Dialog").AddComponent<CM_DialogSystem>();
        }
        manager.spiderWaypoints.currentWaypoint = 3;
        manager.boxheadWaypoints.currentWaypoint = 2;
        manager.dialogSystem.npcDialogIndex = 4;

        // A press and release at x 200 leaves the waypoint at 3.
        Run("mouse down 200 40");
        Run("mouse up 200 40");
        Assert.Equal(3, manager.spiderWaypoints.currentWaypoint);
        // The press alone at x 50 resets all three.
        Run("mouse down 50 40");
        Assert.Equal(0, manager.spiderWaypoints.currentWaypoint);
        Assert.Equal(0, manager.boxheadWaypoints.currentWaypoint);
        Assert.Equal(0, manager.dialogSystem.npcDialogIndex);
    }

    [Fact]
    public void ScreenFlashFlashesTwiceAndTheShakerSettlesBackToTheCentre()
    {
        Camera camera;
        ScreenFlash flash;
        ScreenShaker shaker;
        using (Engine.LoadScope())
        {
            var go = new GameObject("Main Camera") { tag = "MainCamera" };
            camera = go.AddComponent<Camera>();
            camera.backgroundColor = Color.black;
            flash = go.AddComponent<ScreenFlash>();
            shaker = new GameObject("Shaker").AddComponent<ScreenShaker>();
            shaker.transform.position = new Vector3(0, 2, 0);
        }
        // One frame so the components have started before the flash.
        Engine.Step();

        flash.Flash();
        // Colours are recorded only when they change, so the result does not depend on how many
        // frames a flash lasts.
        var colours = new List<Color> { camera.backgroundColor };
        for (int i = 0; i < 10; i++)
        {
            Engine.Step();
            if (camera.backgroundColor != colours.Last()) colours.Add(camera.backgroundColor);
        }
        // Two white frames, each followed by a return to black.
        Assert.Equal(new[] { Color.white, Color.black, Color.white, Color.black }, colours);

        shaker.Shake(new Vector3(3, 9, 0));
        Engine.Frames(3);
        Assert.NotEqual(0, shaker.transform.position.x);
        Engine.Run(5);
        // x settles to 0 within two decimals; y must come back to exactly 2.
        Assert.Equal(0, shaker.transform.position.x, 2);
        Assert.Equal(2, shaker.transform.position.y);
    }

    [Fact]
    public void MirrorOrientationButtonRowsEmissionAndQueueHelpersActOnTheirObjects()
    {
        // Portrait first, so both the change to landscape and the restore on destroy can be seen.
        Screen.orientation = ScreenOrientation.Portrait;
        Transform mirror, mirrorCamera, buttons;
        ParticleSystem particles;
        Renderer queued;
        PhoneOrientChanger orient;
        using (Engine.LoadScope())
        {
            // The mirror at z 5 faces back, so the reflection of a camera at z -5 is at 5 + (5 -
            // (-5)) = 15.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 1, -5);
            var root = new GameObject("Mirror").transform;
            mirror = new GameObject("mirror").transform;
            mirror.SetParent(root);
            mirror.SetPositionAndRotation(new Vector3(0, 1, 5), Quaternion.Euler(0, 180, 0));
            mirror.gameObject.AddComponent<MeshRenderer>();
            mirror.gameObject.AddComponent<MirrorReflectionScript>();
            mirrorCamera = new GameObject("mirrorcamera").transform;
            mirrorCamera.SetParent(root);
            mirrorCamera.gameObject.AddComponent<Camera>();
            mirrorCamera.gameObject.AddComponent<MirrorCameraScript>();

            orient = new GameObject("Orientation").AddComponent<PhoneOrientChanger>();
            buttons = new GameObject("Buttons").AddComponent<TestButtonPos>().transform;
            new GameObject("ButtonAction2").transform.SetParent(buttons);
            particles = new GameObject("Effect").AddComponent<ParticleSystem>();
            particles.gameObject.AddComponent<CFX_ShurikenThreadFix>();
            var rfx = new GameObject("Queued").AddComponent<RFX4_MaterialQueue>();
            rfx.queue = 3000;
            // With no per-material queues the single queue 3000 is applied.
            rfx.queues = new int[0];
            queued = rfx.GetComponent<Renderer>();
        }
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        // Emission is off on the frame the fix is added and comes back within two frames.
        Assert.False(particles.emission.enabled);
        Engine.Frames(2);

        Assert.True(mirrorCamera.position == new Vector3(0, 1, 15));
        Assert.True(mirrorCamera.forward == new Vector3(0, 0, -1));
        Assert.Same(mirrorCamera.GetComponent<Camera>().targetTexture, mirror.GetComponent<Renderer>().material.mainTexture);
        Assert.Equal(-60, buttons.GetChild(0).localPosition.y);
        Assert.True(particles.emission.enabled);
        Assert.True(particles.isPlaying);
        Assert.Equal(3000, queued.sharedMaterial.renderQueue);
        // Division by zero gives 0 rather than an exception or infinity.
        Assert.Equal(0, SpHelper.Divide(5, 0));

        // Destroying the changer puts back the orientation that was there before.
        Object.Destroy(orient.gameObject);
        Engine.Step();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }
}
