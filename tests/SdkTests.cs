/*
 * Checks the SDK-facing pieces one at a time. Escape in the game prints a quit message and
 * requests quitting, and an ad request is refused with every callback delayed to a later frame.
 * EntryptInt does plain integer arithmetic and detects a stored field changed by hand.
 * GamePreferences stores and deletes values per key, and QParam writes a dictionary with an array
 * to an escaped string and parses it back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ixdador;
using UnityEngine;
using Xunit;

public class SdkTests
{
    [Fact]
    public void EscapeInTheGameQuits()
    {
        GameRun.Start();
        // Output is captured while Escape is held for one frame and then released.
        string output = GameRun.Captured(() =>
        {
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Frame();
            EngineHost.ReleaseKey(KeyCode.Escape);
        });

        Assert.Contains("退出游戏", output);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void AnAdIsRefusedWithItsCallbacksInALaterFrame()
    {
        GameRun.Start();
        var answers = new List<string>();
        AdsApi.addAdReadyChangedCallback("sdk_test_video", ready => answers.Add("ready " + ready));
        // On the close the player asks again, from inside the queued callback.
        AdsApi.openAd("sdk_test_video", opened => answers.Add("opened " + opened), reward =>
        {
            answers.Add("closed, reward " + reward);
            AdsApi.openAd("sdk_test_video", again => answers.Add("again " + again));
        });
        Assert.Empty(answers);

        EngineHost.Frame();
        AdsApi.removeAdReadyChangedCallback("sdk_test_video");
        Assert.Equal(new[] { "ready False", "opened False", "closed, reward False" }, answers);
        EngineHost.RunFrames(3);
        Assert.Equal(new[] { "ready False", "opened False", "closed, reward False", "again False" }, answers);
    }

    [Fact]
    public void EntryptIntComputesThroughTheLibraryAndVerifies()
    {
        EntryptInt a = 40;
        EntryptInt b = 2;
        Assert.Equal(new[] { 42, 38, 80, 20, 45 }, new int[] { a + b, a - b, a * b, a / b, 5 + a });
        a++;
        Assert.Equal(41, a.v);
        Assert.True(a.verify());

        // A stored field changed outside setValue no longer verifies.
        object tampered = a;
        // FieldInfo.SetValue on a struct changes only a boxed copy, so the field is changed on the
        // boxed tampered value and read back by unboxing it.
        typeof(EntryptInt).GetField("mEncryptInt", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tampered, 41);
        Assert.False(((EntryptInt)tampered).verify());
    }

    [Fact]
    public void GamePreferencesKeepEachKey()
    {
        // A fresh GUID in the key keeps this run apart from any values stored earlier.
        string key = "sdk_test_" + Guid.NewGuid().ToString("N");
        GamePreferences.setInt(key + "_int", 7);
        GamePreferences.setFloat(key + "_float", 0.25f);
        GamePreferences.setString(key + "_string", "Shaun");
        Assert.Equal(7, GamePreferences.getInt(key + "_int"));
        Assert.Equal(0.25f, GamePreferences.getFloat(key + "_float"));
        Assert.Equal("Shaun", GamePreferences.getString(key + "_string"));

        GamePreferences.deleteKey(key + "_int");
        GamePreferences.deleteKey(key + "_float");
        GamePreferences.deleteKey(key + "_string");
        Assert.False(GamePreferences.hasKey(key + "_string"));
        // After deleteKey, getInt returns the supplied default.
        Assert.Equal(-1, GamePreferences.getInt(key + "_int", -1));
    }

    [Fact]
    public void QParamTurnsADictionaryWithAnArrayIntoItsStringAndBack()
    {
        var param = new QParam(new Dictionary<string, string> { { "level", "3" }, { "name", "a&b=c" } });
        param.setArray("items", new List<string> { "wool", "x,y" });
        string text = param.toString();
        // Pairs are joined with &, and keys with values by =. Arrays are bracketed and
        // comma-separated, and &, = and , inside values are escaped with a backslash. Entries keep
        // the order they were added in.
        Assert.Equal(@"level=3&name=a\&b\=c&items=[wool,x\,y]", text);

        var back = new QParam(text);
        Assert.Equal(3, back.getInt("level"));
        Assert.Equal("a&b=c", back.getString("name"));
        Assert.Equal(new[] { "wool", "x,y" }, back.getArray("items"));
    }
}
