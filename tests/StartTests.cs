/*
 * Drives scenes and effect components on the engine's game clock: the Logo scene must hand over to
 * Main after five seconds, and each timed effect helper must act at its own moment, checked at
 * 1.1, 2.1 and 6.1 seconds.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LogoLoadsMainAfterFiveSecondsOfGameTime()
    {
        StartAt("Logo");
        // At 4 seconds the switch must not have happened yet; the extra second crosses the
        // five-second mark.
        Run("wait 4");
        Assert.Equal("Logo", ActiveScene);
        Run("wait 1");
        Assert.Equal("Main", ActiveScene);
        Assert.Null(Object.FindObjectOfType<Logo>());
    }

    [Fact]
    public void EffectHelpersDestroyHideTurnAndResetOnTime()
    {
        var byTime = new GameObject("byTime").AddComponent<destroyByTime>();
        var particle = new GameObject("particle").AddComponent<partical_destory>();
        particle.life_time = 1;
        var hide = new GameObject("hide").AddComponent<DelayHide>();
        var noChildren = new GameObject("parent").AddComponent<CFX_AutodestructWhenNoChildren>();
        new GameObject("child").transform.SetParent(noChildren.transform);
        var spinner = new GameObject("spin").AddComponent<spin>();
        spinner.RotationSpeed = 90;
        var reset = new GameObject("reset").AddComponent<RFX4_OnEnableResetTransform>();
        RFX4_DeactivateRigidbodyByTime body;
        CFX_AutoDestructShuriken shuriken;
        using (Engine.LoadScope())
        {
            var effect = new GameObject("shuriken");
            var main = effect.AddComponent<ParticleSystem>().main;
            main.loop = false;
            main.duration = 0.3f;
            main.startLifetime = 0.3f;
            shuriken = effect.AddComponent<CFX_AutoDestructShuriken>();
            var go = new GameObject("body");
            go.AddComponent<Rigidbody>().useGravity = false;
            body = go.AddComponent<RFX4_DeactivateRigidbodyByTime>();
        }

        // At 1.1 s the particle with life_time 1 and the non-looping 0.3 s shuriken are gone,
        // while the time-based destroyer and the parent that still has a child remain.
        Engine.Run(1.1f);
        Assert.True(particle == null);
        Assert.True(byTime != null);
        Assert.True(shuriken == null);
        Assert.True(noChildren != null);
        // Precision 0 compares whole degrees: 90 degrees per second over 1.1 s gives 99.
        Assert.Equal(90f * 1.1f, spinner.transform.eulerAngles.y, 0);

        // Removing the only child lets the parent destroy itself on a later frame.
        Object.Destroy(noChildren.transform.GetChild(0).gameObject);
        reset.transform.position = new Vector3(5, 0, 0);
        reset.gameObject.SetActive(false);
        Engine.Run(1);
        // The time-based destroyer outlived 1.1 s but is gone by 2.1 s.
        Assert.True(byTime == null);
        Assert.True(noChildren == null);
        // Deactivating the object is expected to put it back at the origin.
        Assert.Equal(Vector3.zero, reset.transform.position);
        Assert.True(hide.gameObject.activeSelf);
        Assert.False(body.GetComponent<Rigidbody>().isKinematic);

        // By 6.1 s both the delayed hide and the switch to a kinematic rigidbody have fired;
        // neither had fired at 2.1 s.
        Engine.Run(4);
        Assert.False(hide.gameObject.activeSelf);
        Assert.True(body.GetComponent<Rigidbody>().isKinematic);
    }
}
