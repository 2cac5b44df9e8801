using System;
using System.IO;
using System.Reflection;
using MinoTia;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player example does, on a fresh PlayerPrefs file, and quits it after the
/// test. A start state is written into PlayerPrefs before the start, as an earlier play would.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    }

    protected static GameCtrl Game
    {
        get { return GameCtrl._instance; }
    }

    /// <summary>Starts the app, as a fresh process would, and runs it into GameScene_0.</summary>
    protected static void Start(string scene = null)
    {
        // What a new process starts without: the ad SDK, the store, approved purchases and ad cooldowns.
        UnityZenlaliaAdAdapter.adsPlatformAdapter = null;
        UnityZenlaliaAdAdapter.adsCallbackHandler = null;
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        UnityPurchasing.ApprovePurchases(false);
        foreach (string field in new[] { "isChangeSceneAD", "isOpenStoreAD" })
        {
            typeof(SDK).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        }
        Player.Start();
        Player.Wait(1);
        if (scene != null)
        {
            Player.Run("scene " + scene);
        }
    }

    /// <summary>Quits and starts again on the same saved progress.</summary>
    protected static void Restart()
    {
        Engine.Quit();
        Start();
    }

    /// <summary>A finished tutorial, as after an earlier play.</summary>
    protected static void FinishedTutorial()
    {
        PlayerPrefs.SetInt("isHelp", 0);
    }

    /// <summary>
    /// Starts with both purchases saved (a box every 5 s, a gift as every sixth) and MaxID 8, and
    /// plays until the gift box (level 2 or 3) lands; its point.
    /// </summary>
    protected static PointItem StartUntilAGiftBox()
    {
        FinishedTutorial();
        PlayerPrefs.SetInt("MaxID0", 8);
        PlayerPrefs.SetFloat("timeSize", 5);
        PlayerPrefs.SetInt("luckyNumber", 5);
        Start();
        Player.Wait(31);
        return Game.pointsCtrl.Find(p => p.transform.Find("GiftBox(Clone)") != null);
    }

    protected static string Screen(string path = "")
    {
        return Player.Show(path);
    }

    protected static T Get<T>(string path)
    {
        return Player.Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    protected static bool Active(string path)
    {
        GameObject go = Player.Find(path);
        return go != null && go.activeInHierarchy;
    }

    public void Dispose()
    {
        int errors = Engine.errors;
        Engine.Quit();
        File.Delete(PlayerPrefs.path);
        Assert.Equal(0, errors);
    }
}
