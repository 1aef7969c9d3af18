// The boot scene ahead of the splash: StartScreen (analytics session, 30 fps cap, then "Logo") and the ad manager that lives on in every later scene.
using MoreMountains.CorgiEngine;
using UnityEngine;

static class BootScene
{
    [Scene("Boot")]
    static void Build()
    {
        new GameObject("StartScreen").AddComponent<StartScreen>().FirstLevel = "Logo";
        new GameObject("MobileAdsManager").AddComponent<MobileAdsManager>();
    }
}
