/*
 * Checks DataSave's numbers and comma lists, the SceneMgr state that must come back after a fresh
 * start from the prefs file, MapDataConfig's parsing of string rows, the AndroidUtil answers when
 * no phone is attached, and EventDictionary's actions per key. Facts that use game singletons boot
 * first through TestGame. The config and event facts build their objects directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Saved data, the level table and the host bridge (jobs 14-16).</summary>
public class DataTests
{
    [Fact]
    public void SavedNumbersAndCommaListsRefuseDuplicates()
    {
        TestGame.Boot();
        DataSave data = DataSave.Instance;
        // A key that was never set reads as an empty list, not null.
        Assert.Empty(data.GetData("KEY_NONE", "str"));
        data.SetData("KEY_N", 7);
        data.SetData("KEY_LIST", "2");
        data.SetData("KEY_LIST", "4");
        // Adding 2 a second time is refused: the list stays 2,4 and exactly one error line is
        // logged.
        data.SetData("KEY_LIST", "2");
        Assert.Equal(7, data.GetData("KEY_N"));
        Assert.Equal(new List<int> { 2, 4 }, data.GetData("KEY_LIST", "str"));
        Assert.Equal(1, TestGame.Count("[error] 已添加相同的value"));
        data.Clear("KEY_N");
        Assert.Equal(0, data.GetData("KEY_N"));
    }

    [Fact]
    public void WhatSceneMgrSavesLastsAcrossSceneLoadsAndRuns()
    {
        TestGame.ToMainScreen();
        SceneMgr.Instance.AddKilometre(500);
        SceneMgr.Instance.AddUnlockedMap("1");
        SceneMgr.Instance.SaveGameCurrentMap(MapType.ShenZheng);
        SceneMgr.Instance.ReturnStart();
        GameHost.Wait(0.5f);
        Assert.Equal("500", MainWindow.Instance.Scoreboard.text);
        // The second Start is given the prefs file, and the same score, map list and last map must
        // come back from it.
        GameHost.Play(new StringReader(""));

        string file = TestGame.PrefsFile;
        GameHost.Start(file);
        GameHost.Wait(0.5f);
        Assert.Equal("500", MainWindow.Instance.Scoreboard.text);
        // Map 0 is open from the start, so adding 1 gives the list 0,1.
        Assert.Equal(new List<int> { 0, 1 }, SceneMgr.Instance.GetUnlockedMap());
        Assert.Equal(MapType.ShenZheng, SceneMgr.Instance.GetLastGameMap());
    }

    /// <summary>
    /// Builds a sixteen-column level row: column 0 is the index, column 1 the start speed (60) and
    /// column 13 the distance needed.
    /// </summary>
    static List<string> Row(int index, int need) => new List<string> { index + "", "60", "100", "5", "20", "5", "80", "35", "30", "20", "0", "20", "3", need + "", "2", "5" };

    [Fact]
    public void LevelTableFillsFromRowsAndIsKeyedByIndex()
    {
        MapDataConfig config = ScriptableObject.CreateInstance<MapDataConfig>();
        // Two rows share index 1. The list keeps all three, while the dictionary keeps one entry
        // per index, so the later row (900) wins.
        config.resetData(new List<List<string>> { Row(0, 0), Row(1, 300), Row(1, 900) });
        config.initDict();
        List<MapData> rows = config.GetMapData();
        Assert.Equal(3, rows.Count);
        Assert.Equal(300, rows[1].DistancepNum);
        Assert.Equal(60, rows[0].InitSpeed);
        Assert.Equal(5, rows[2].Max);
        var byIndex = (Dictionary<int, MapData>)typeof(MapDataConfig).GetField("_dic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(config);
        Assert.Equal(2, byIndex.Count);
        Assert.Equal(900, byIndex[1].DistancepNum);
    }

    [Fact]
    public void LevelTableRefusesShortAndNonNumberRows()
    {
        MapDataConfig config = ScriptableObject.CreateInstance<MapDataConfig>();
        List<string> shortRow = Row(1, 300);
        // With column 15 gone the row has 15 columns and parsing throws, yet the good row parsed
        // before it stays in the table.
        shortRow.RemoveAt(15);
        Assert.Throws<ArgumentOutOfRangeException>(() => config.resetData(new List<List<string>> { Row(0, 0), shortRow }));
        Assert.Single(config.GetMapData());
        List<string> word = Row(1, 300);
        // A word in a number column throws FormatException.
        word[4] = "many";
        Assert.Throws<FormatException>(() => config.resetData(new List<List<string>> { word }));
    }

    [Fact]
    public void WithNoPhoneTheBridgeAnswersWithItsFallbacks()
    {
        TestGame.ToMainScreen();
        AndroidUtil util = AndroidUtil.Instance;
        // With no phone, each bridge call gives a fixed fallback answer.
        Assert.Equal(new[] { 109, 110, 111 }, util.getRevivePayList());
        Assert.Equal("default", util.getPayType(0));
        Assert.Equal(0, util.OnExit());
        Assert.Equal("0/", util.getProvinceID());
        Assert.True(util.getEncrypt());
        AdControl.Instance.ShowAd(AdLocation.revive);
        // The bridge keeps the index of the last ad asked for.
        Assert.Equal((int)AdLocation.revive, util.curSendADIdx);
        AdControl.Instance.HideAd();
    }

    [Fact]
    public void EventDictionaryRunsEveryRegisteredActionUntilRemoved()
    {
        EventDictionary<int> events = EventDictionary<int>.Create();
        List<string> ran = new List<string>();
        Action a = () => ran.Add("a");
        events.RegistEvent(1, a);
        events.RegistEvent(1, () => ran.Add("b"));
        events.Execute(1);
        // Executing a key that has no actions does nothing.
        events.Execute(2);
        Assert.Equal(new[] { "a", "b" }, ran);
        // Removing a takes out only that delegate, so b still runs.
        events.RemoveEvent(1, a);
        events.Execute(1);
        Assert.Equal(new[] { "a", "b", "b" }, ran);
        // Removing from a key that has no list must not throw.
        events.RemoveEvent(2, a);
    }
}
