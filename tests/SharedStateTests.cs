/*
 * Checks that player state persists: GameDataManager progress must survive an Engine.Reset that
 * reloads prefs, an aged time stamp must restore a heart, and the PlayerPrefsKey stat setters must
 * clamp values and raise one change code each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SharedStateTests : GameTest
{
    [Fact]
    public void ProgressStoreKeepsCoinsStarsAndHeartsAcrossARestart()
    {
        var store = Singleton<GameDataManager>.Instance;
        store.AddCoinNumber(50);
        store.setLevelStar(3, 2);
        // A fresh store starts with five hearts, so spending one should leave four after the
        // restart.
        Assert.Equal(5, store.getHeartNumber());
        store.AddHeartNumber(-1);

        Engine.Reset();   // the host restarts: prefs are read back from the file
        store = Singleton<GameDataManager>.Instance;
        Assert.Equal(50, store.getCoinCountNumber());
        Assert.Equal(2, store.getLevelStar(3));
        Assert.Equal(0, store.getLevelStar(4));
        Assert.Equal(4, store.getHeartNumber());
        int left = store.getSurplusTime();
        // The range allows for up to ten seconds of run time passing on the countdown.
        Assert.InRange(left, 1790, 1800);

        // a heart comes back once every_heart_time minutes have passed since the saved stamp
        var now = DateTime.Now;
        // The stamp in seconds is one full heart interval plus ten seconds old, and it is stored
        // together with the current month.
        int stamp = store.timeChangeToSecond(now.Day, now.Hour, now.Minute, now.Second) - (G.every_heart_time * 60 + 10);
        PlayerPrefs.SetString("Paopao_heart_time", now.Month + "-" + stamp);
        // This call is made for its side effect: reading the countdown applies the overdue
        // interval and gives back the heart.
        store.getSurplusTime();
        Assert.Equal(5, store.getHeartNumber());
    }

    [Fact]
    public void StatSettersClampAndRaiseTheCodesThePetReads()
    {
        var codes = new List<int>();
        Action<int> listen = codes.Add;
        PlayerPrefsKey.PlayerStateChange += listen;
        try
        {
            PlayerPrefsKey.SetStateHappyData(120);
            PlayerPrefsKey.SetStateIntelligenceData(50);
            PlayerPrefsKey.SetStateHungerData(-5);
            PlayerPrefsKey.SetStateSleepData(30);
            PlayerPrefsKey.SetStateCleanData(70);
        }
        finally { PlayerPrefsKey.PlayerStateChange -= listen; }
        // Each setter raises one code, in call order: happy 0, intelligence 1, hunger 2, sleep 3,
        // clean 4. Clamping does not suppress any of them.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, codes);
        // 120 clamps to 100 and -5 clamps to 0, while 30 passes through unchanged.
        Assert.Equal(100f, PlayerPrefsKey.GetStateHappyData());
        Assert.Equal(0f, PlayerPrefsKey.GetStateHungerData());
        Assert.Equal(30f, PlayerPrefsKey.GetStateSleepData());
    }
}
