/*
 * Drives the main screen as a player would, through GameHost clicks, swipes and waits, and checks
 * what MapUI, RoadMgr, Player and SoundSys show afterwards. Each fact starts from
 * TestGame.ToMainScreen, sometimes seeded with a saved best distance and star count, so that the
 * unlock rules start from a known state. The waits are part of what is tested, because map moves
 * are limited to one a second and the road object swaps after a short delay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-5: the main screen, browsing and unlocking maps, the sound switch, starting a run.</summary>
public class MenuTests
{
    static MapType Current => SceneMgr.Instance.GetCurrentLevelMap();

    [Fact]
    public void StartShowsBestDistanceOpenFirstMapEachCitysNeedsAndMenuMusic()
    {
        // Seeds a saved best distance of 250 before the boot.
        TestGame.ToMainScreen(("KEY_kILOMETRE", 250));
        Assert.True(TestGame.Shown("MainWindow"));
        Assert.Equal("250", MainWindow.Instance.Scoreboard.text);
        // Each of the six cities shows its level row's distance and star needs. Only the first is
        // unlocked, and only it is shown.
        for (int i = 0; i < 6; i++)
        {
            City city = MapUI.Instance.GetCity(i);
            Assert.Equal(Launch.Instance.mapdata[i].DistancepNum.ToString(), city.Distance.text);
            Assert.Equal(Launch.Instance.mapdata[i].SartNum.ToString(), city.Star.text);
            Assert.Equal(i > 0, city.LockUI.activeSelf);
            Assert.Equal(i == 0, city.gameObject.activeSelf);
        }
        Assert.True(TestGame.Shown("StartGame"));
        Assert.False(TestGame.Shown("Left"));
        Assert.Equal(6, RoadMgr.Instance.GameMap.Count);
        Assert.Equal(new[] { true, false, false, false, false, false }, RoadMgr.Instance.GameMap.Select(m => m.activeSelf));
        Assert.True(SoundSys.Instance.MainBg.isPlaying);
        Assert.Equal(1, TestGame.Count("[sound] MainBg"));
    }

    [Fact]
    public void LeftRightAndSwipeMoveOneMapASecondUpToBothEnds()
    {
        TestGame.ToMainScreen();
        // Click returns false when the button can't be pressed, and Left is hidden on the first
        // map.
        Assert.False(GameHost.Click("Left"));
        Assert.True(GameHost.Click("Right"));
        Assert.Equal(MapType.ShenZheng, Current);
        Assert.True(TestGame.Shown("City_ShenZheng"));
        Assert.False(TestGame.Shown("City_GuangZhou"));
        // ShenZheng is still locked, so the start button and the car are hidden, although the car
        // model has already changed.
        Assert.False(TestGame.Shown("StartGame"));
        Assert.False(Player.Instance.gameObject.activeSelf);
        Assert.Equal("Car_ShenZheng(Clone)", Player.Instance.Modle.name);
        // The road object swaps only after a short delay, not at the click.
        GameHost.Wait(0.3f);
        Assert.True(RoadMgr.Instance.GameMap[1].activeSelf);
        Assert.False(RoadMgr.Instance.GameMap[0].activeSelf);

        // A second press within a second is taken but doesn't move the map.
        Assert.True(GameHost.Click("Right"));
        Assert.Equal(MapType.ShenZheng, Current);
        GameHost.Wait(1f);
        // A positive swipe moves one map left and a negative one moves right.
        GameHost.Swipe(200f);
        Assert.Equal(MapType.GuangZhou, Current);
        Assert.True(TestGame.Shown("StartGame"));
        Assert.True(Player.Instance.gameObject.activeSelf);
        Assert.False(TestGame.Shown("Left"));
        // Five moves to the right, a second apart, reach the sixth and last map, where Right is
        // hidden.
        for (int i = 0; i < 5; i++)
        {
            GameHost.Wait(1f);
            GameHost.Swipe(-200f);
        }
        Assert.Equal(MapType.BeiJing, Current);
        Assert.False(TestGame.Shown("Right"));
        Assert.Equal(new[] { "City_BeiJing" }, MapUI.Instance.CityArray.Where(c => c.activeSelf).Select(c => c.name));
    }

    [Fact]
    public void SwipesAreOffWhileTheUnlockHintShows()
    {
        TestGame.ToMainScreen(("KEY_kILOMETRE", 300), ("KEY_STAR", 3));
        // With 300 distance and 3 stars the unlock hint is up, and swipes are ignored until Close.
        GameHost.Swipe(-200f);
        Assert.Equal(MapType.GuangZhou, Current);
        Assert.True(GameHost.Click("Close"));
        GameHost.Swipe(-200f);
        Assert.Equal(MapType.ShenZheng, Current);
    }

    [Fact]
    public void MeetingTheNextMapsNeedsUnlocksItAndGoJumpsThere()
    {
        TestGame.ToMainScreen(("KEY_kILOMETRE", 300), ("KEY_STAR", 3));
        Assert.True(TestGame.Shown("UnlockHint"));
        Assert.Equal("unlock_ShenZheng", UnlockHintUI.Instance.MapImage.sprite.name);
        // The unlock is saved at boot as the comma list 0,1, before any button is pressed.
        Assert.Equal("0,1,", PlayerPrefs.GetString("KEY_MAPAMOUNT"));
        Assert.False(MapUI.Instance.GetCity(1).LockUI.activeSelf);

        // Go closes the hint and jumps straight to the unlocked map, with its road object active
        // and no wait.
        Assert.True(GameHost.Click("Go"));
        Assert.False(TestGame.Shown("UnlockHint"));
        Assert.Equal(MapType.ShenZheng, Current);
        Assert.Equal(new[] { "City_ShenZheng" }, MapUI.Instance.CityArray.Where(c => c.activeSelf).Select(c => c.name));
        Assert.True(TestGame.Shown("Left"));
        Assert.True(TestGame.Shown("StartGame"));
        Assert.Equal("Car_ShenZheng(Clone)", Player.Instance.Modle.name);
        Assert.True(RoadMgr.Instance.GameMap[1].activeSelf);
    }

    [Fact]
    public void CloseOnlyClosesTheHintAndShortOfTheNeedsNothingUnlocks()
    {
        // Two stars fall short of the second map's need even with 300 distance, so no hint shows.
        TestGame.ToMainScreen(("KEY_kILOMETRE", 300), ("KEY_STAR", 2));
        Assert.False(TestGame.Shown("UnlockHint"));
        Assert.Equal(new List<int> { 0 }, SceneMgr.Instance.GetUnlockedMap());

        TestGame.ToMainScreen(("KEY_kILOMETRE", 300), ("KEY_STAR", 3));
        Assert.True(GameHost.Click("Close"));
        Assert.False(TestGame.Shown("UnlockHint"));
        // Close stays on the first map, yet the unlock was already saved.
        Assert.Equal(MapType.GuangZhou, Current);
        Assert.Equal(new[] { "City_GuangZhou" }, MapUI.Instance.CityArray.Where(c => c.activeSelf).Select(c => c.name));
        Assert.Equal(new List<int> { 0, 1 }, SceneMgr.Instance.GetUnlockedMap());
    }

    [Fact]
    public void VoiceTurnsEverySoundOffAndOnAndIsKept()
    {
        TestGame.ToMainScreen();
        Assert.True(GameHost.Click("Voice"));
        Assert.Equal("voice_off", MainWindow.Instance.voice_on_off.sprite.name);
        Assert.False(SoundSys.Instance.MainBg.isPlaying);
        // Reading with a default of 1 and getting 0 shows the switch was saved as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Key_SoundEffectStatus", 1));

        SceneMgr.Instance.ReturnStart();
        GameHost.Wait(0.5f);
        Assert.Equal("voice_off", MainWindow.Instance.voice_on_off.sprite.name);
        Assert.False(SoundSys.Instance.MainBg.isPlaying);
        Assert.True(GameHost.Click("Voice"));
        Assert.Equal("voice_on", MainWindow.Instance.voice_on_off.sprite.name);
        Assert.True(SoundSys.Instance.MainBg.isPlaying);
        Assert.True(GameHost.Click("Voice"));

        int before = EngineHost.Log.Count;
        TestGame.StartRun();
        // With the switch on, both the drag and the star below would log a sound line.
        GameHost.Drag(150f);
        TestGame.Ahead(GenerateMgr.Instance.Star[0], 20f);
        GameHost.Wait(1f);
        Assert.Equal(1, SceneData.Instance.GetCurrentData().currentStarNUm);
        Assert.DoesNotContain(EngineHost.Log.Skip(before), line => line.StartsWith("[sound]"));
    }

    [Fact]
    public void StartGameLaysTheRoadMovesTheCameraCountsDownAndDrives()
    {
        TestGame.ToMainScreen();
        GameObject otherMap = RoadMgr.Instance.GameMap[3];
        MapItem map = RoadMgr.Instance.GameMap[0].GetComponent<MapItem>();
        Assert.True(GameHost.Click("StartGame"));
        // Starting asks for an ad, which is logged here as one AdLocation4 error line, and it
        // stops the menu music.
        Assert.Equal(1, TestGame.Count("[error] AdLocation4"));
        Assert.False(SoundSys.Instance.MainBg.isPlaying);
        MapData row = Launch.Instance.mapdata[0];
        // The spawner takes its odds, its oncoming car speed and its item cap from the chosen
        // map's row.
        Assert.Equal(row.ObstacleCar, GenerateMgr.Instance.CarPossibility);
        Assert.Equal(row.Barrier, GenerateMgr.Instance.BarrierPossibility);
        Assert.Equal(row.ObstacleCarSpeed, GenerateMgr.Instance.SpeedCar);
        Assert.Equal(row.Max, GenerateMgr.Instance.maxManufactureNumber);
        // The other maps' road objects are destroyed and the list is emptied.
        Assert.True(otherMap == null);
        Assert.Empty(RoadMgr.Instance.GameMap);
        Assert.Equal(4, map.listTrack_2.Count);
        Assert.True(TestGame.Shown("PlayingWindow"));

        Assert.Equal(0f, Player.Instance.moveSpeed);
        List<string> shown = new List<string>();
        // The countdown sprite is sampled every 0.8 s and must read 3, 2, 1, GO. The car stands
        // still meanwhile.
        for (int i = 0; i < 4; i++)
        {
            shown.Add(Countdown.Instance.CountdownImage.sprite.name);
            GameHost.Wait(0.8f);
        }
        Assert.Equal(new[] { "3", "2", "1", "GO" }, shown);
        // By then the camera has zoomed to a field of view of 33 and reached the game camera's z.
        Assert.Equal(33f, M_Camera.Instance.mainCame.fieldOfView, 2);
        Assert.Equal(M_Camera.Instance.GameCampos.position.z, M_Camera.Instance.transform.position.z, 1);

        GameHost.Wait(1f);
        Assert.False(TestGame.Shown("Countdown"));
        Assert.True(int.Parse(PlayingWindow.Instance.GameScoreboard.text) > 10);
        Assert.True(SoundSys.Instance.GameBg.isPlaying);
        // Once the countdown is over, the car drives at the row's start speed.
        Assert.Equal(row.InitSpeed, Player.Instance.moveSpeed);
        Assert.True(Player.Instance.transform.position.z > 260f);
        Assert.True(Follow.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void AMapBrowsedAwayFromAndBackLosesItsLandmarkASecondAfterTheStart()
    {
        TestGame.ToMainScreen();
        GameObject landmark = RoadMgr.Instance.GameMap[0].GetComponent<MapItem>().architecture;
        Assert.True(GameHost.Click("Right"));
        GameHost.Wait(1.1f);
        Assert.True(GameHost.Click("Left"));
        GameHost.Wait(1.1f);
        Assert.True(GameHost.Click("StartGame"));
        while (!SceneMgr.Instance.PlayGame) GameHost.Wait(0.1f);
        GameHost.Wait(0.9f);
        // The landmark of a map that was browsed away from and back to is destroyed between 0.9 s
        // and 1.1 s into the run.
        Assert.False(landmark == null);
        GameHost.Wait(0.2f);
        Assert.True(landmark == null);
    }
}
