/*
 * Plays whole runs from the start button on, and checks speed, road laying, spawning, steering,
 * pickups, crashes, revive, game over and quitting. Most facts change fields of map row 0 after
 * ToMainScreen and before StartRun, and the run uses the changed values. TestGame.Ahead puts a
 * pickup or obstacle a set distance in front of the car, so that a wait brings the car into it.
 * Results are read from Player, GenerateMgr, the windows and the log lines that TestGame.Count
 * counts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6-13 and 17: a run from the start to the restart, and the rules they rest on.</summary>
public class RunTests
{
    static Player Car => Player.Instance;
    static int Distance => SceneData.Instance.GetCurrentData().currentKilometre;
    static MapData Row => Launch.Instance.mapdata[0];
    /// <summary>
    /// The car model is hidden on a crash.
    /// </summary>
    static bool Crashed => !Car.Modle.activeSelf;

    static void Die()
    {
        TestGame.Ahead(GenerateMgr.Instance.GameBarrier[0], 20f);
        GameHost.Wait(0.5f);
        Assert.True(Crashed);
    }

    [Fact]
    public void TheCarDrivesAtTheMapsSpeedAndGainsAddValueEveryDisAddSpeed()
    {
        TestGame.ToMainScreen();
        // Row 0 is changed after the boot and before the start, and the car's speed below shows
        // the run took the new values.
        Row.InitSpeed = 100;
        Row.DisAddSpeed = 20;
        Row.AddValue = 5;
        TestGame.StartRun();
        Assert.Equal(100f, Car.moveSpeed);
        float z = Car.transform.position.z;
        GameHost.Wait(1f);
        // At 100 a second the car covers 100 in z in one second, to the nearest unit.
        Assert.Equal(z + 100f, Car.transform.position.z, 0);
        GameHost.Wait(0.3f);
        // Distance isn't z: after 1.3 s it is between 21 and 39. That is past the first 20, so one
        // gain of 5 makes 105, and past 40 a second gain makes 110.
        Assert.InRange(Distance, 21, 39);
        Assert.Equal(105f, Car.moveSpeed);
        GameHost.Wait(1.2f);
        Assert.Equal(110f, Car.moveSpeed);
    }

    /// <summary>Until the car's box has left the road piece that ends at z.</summary>
    static void DriveOff(float z)
    {
        while (Car.transform.position.z < z + 2f) GameHost.Wait(GameHost.FrameTime);
        GameHost.Wait(GameHost.FrameTime);
    }

    [Fact]
    public void RoadIsLaidAheadInGroupsOfFourAndTheGroupBehindIsCleared()
    {
        TestGame.ToMainScreen();
        Row.InitSpeed = 240;
        Row.DisAddSpeed = 0;
        MapItem map = RoadMgr.Instance.GameMap[0].GetComponent<MapItem>();
        TestGame.StartRun();
        List<GameObject> first = map.listTrack_2.ToList();
        // Pieces are 240 apart. The first four go into listTrack_2, and listTrack_1 starts empty.
        Assert.Equal(new[] { 240f, 480f, 720f, 960f }, first.Select(t => t.transform.localPosition.z));
        Assert.Empty(map.listTrack_1);

        // Once the car is past 720, the next four pieces (1200 to 1920) go into listTrack_1, while
        // the first group remains.
        DriveOff(720f);
        Assert.Equal(new[] { 1200f, 1440f, 1680f, 1920f }, map.listTrack_1.Select(t => t.transform.localPosition.z));
        Assert.All(first, t => Assert.True(t != null));
        // Past 1440, the whole first group is destroyed and its list is emptied.
        DriveOff(1440f);
        Assert.All(first, t => Assert.True(t == null));
        Assert.Empty(map.listTrack_2);
        // Past 1680, the third group goes back into listTrack_2, so the two lists take turns.
        DriveOff(1680f);
        Assert.Equal(new[] { 2160f, 2400f, 2640f, 2880f }, map.listTrack_2.Select(t => t.transform.localPosition.z));
        Assert.Equal(4, map.listTrack_1.Count);

        // After 20 more seconds the car hasn't crashed, four to eight pieces remain, and at least
        // one lies more than 240 ahead.
        GameHost.Wait(20f);
        Assert.False(Crashed);
        Assert.InRange(map.listTrack_1.Count + map.listTrack_2.Count, 4, 8);
        Assert.Contains(map.listTrack_1.Concat(map.listTrack_2), t => t.transform.position.z - Car.transform.position.z > 240f);
    }

    [Fact]
    public void NewPiecesGetPrizesBarriersAndCarsByTheCumulativeOdds()
    {
        // A kind set to 100 wins over every kind after it in the order SpeedUp, Star, Barrier,
        // car. When all are zero, nothing spawns.
        var cases = new (int speedUp, int star, int barrier, int car, string tag)[]
        {
            (100, 100, 100, 100, "SpeedUp"), (0, 100, 100, 100, "Star"), (0, 0, 100, 100, "Barrier"), (0, 0, 0, 100, "Ordinary"), (0, 0, 0, 0, null)
        };
        foreach (var c in cases)
        {
            TestGame.ToMainScreen();
            MapItem map = RoadMgr.Instance.GameMap[0].GetComponent<MapItem>();
            // With Minim 3 and Max 4, the first group carries nine items in all.
            Row.Minim = 3;
            Row.Max = 4;
            Row.EqualWalk = 0;
            TestGame.StartRun(c.speedUp, c.star, c.barrier, c.car);
            // Child 0 of each piece is skipped. The spawned items are its later children.
            List<string> spawned = map.listTrack_2.SelectMany(t => Enumerable.Range(1, t.transform.childCount - 1).Select(i => t.transform.GetChild(i).gameObject.tag)).ToList();
            if (c.tag == null) Assert.Empty(spawned);
            else Assert.Equal(Enumerable.Repeat(c.tag, 9), spawned);
        }
    }

    [Fact]
    public void OncomingCarsStartWhenTheCarNearsAndChangeLane()
    {
        TestGame.ToMainScreen();
        // Every car spawns at x 8.5. With Orbital 100, each car that passes its lane trigger has
        // shifted 4 in x.
        GenerateMgr.Instance.GeneratePositionArray = new[] { new Vector3(8.5f, 0f, 0f) };
        Row.Orbital = 100;
        Row.EqualWalk = 0;
        MapItem map = RoadMgr.Instance.GameMap[0].GetComponent<MapItem>();
        TestGame.StartRun(car: 100);
        List<CarItem> cars = map.listTrack_2.SelectMany(t => Enumerable.Range(1, t.transform.childCount - 1).Select(i => t.transform.GetChild(i).GetComponent<CarItem>())).ToList();
        Dictionary<CarItem, Vector3> spawn = cars.ToDictionary(c => c, c => c.transform.position);
        GameHost.Wait(2f);
        float carZ = Car.transform.position.z;
        foreach (CarItem c in cars)
        {
            // A car moves toward the player once the player is within 300 in z of its spawn point.
            // Until then it keeps its x.
            bool near = spawn[c].z - 300f < carZ;
            Assert.Equal(near, c.transform.position.z < spawn[c].z);
            bool passedLaneTrigger = c.tfTrigger.position.z < carZ - 45f;
            if (passedLaneTrigger) Assert.Equal(4f, Mathf.Abs(c.transform.position.x - spawn[c].x), 2);
            if (!near) Assert.Equal(spawn[c].x, c.transform.position.x);
        }
        // At least one car must have changed lane, and at least one must still stand at its spawn
        // z.
        Assert.Contains(cars, c => c.transform.position.x != spawn[c].x);
        Assert.Contains(cars, c => c.transform.position.z == spawn[c].z);
    }

    [Fact]
    public void ADragTurnsTheCarLeavesSkidMarksAndTheBrakeSoundAndStaysOnTheRoad()
    {
        TestGame.ToMainScreen();
        TestGame.StartRun();
        float x = Car.transform.position.x;
        GameHost.Drag(50f);
        // 5 frames of 10 px at sensitivity 150 and speed 60 turn 4.2 degrees; the release eases 1/12 back.
        Assert.Equal(183.8f, Car.transform.localEulerAngles.y, 1);
        // The drag logs one brake sound, but the skid marks and the brake clip are off again after
        // the release.
        Assert.Equal(1, TestGame.Count("[sound] Brake"));
        Assert.False(ControlPlayer.Instance.CarScar.activeSelf);
        Assert.False(SoundSys.Instance.brakeClip.isPlaying);
        GameHost.Wait(0.5f);
        // Half a second later the heading is back at 180 and the car has moved right.
        Assert.Equal(180f, Car.transform.localEulerAngles.y, 1);
        Assert.True(Car.transform.position.x > x + 0.5f);

        // A 100 px move in one frame, ten times the drag's step, shows the skid marks and plays
        // the brake clip.
        EngineHost.SetMouse(true, new Vector3(540f, 960f, 0f));
        GameHost.Wait(GameHost.FrameTime);
        EngineHost.SetMouse(true, new Vector3(440f, 960f, 0f));
        GameHost.Wait(GameHost.FrameTime);
        Assert.True(ControlPlayer.Instance.CarScar.activeSelf);
        Assert.True(SoundSys.Instance.brakeClip.isPlaying);
        Assert.Equal(2, TestGame.Count("[sound] Brake"));
        EngineHost.SetMouse(false, new Vector3(440f, 960f, 0f));

        // A huge drag stops at local x -369, keeps the heading within 40 degrees of 180 and causes
        // no crash.
        GameHost.Drag(-3000f);
        GameHost.Wait(1f);
        Assert.Equal(-369f, Car.transform.localPosition.x, 1);
        Assert.InRange(Car.transform.localEulerAngles.y, 140f, 220f);
        Assert.False(Crashed);
    }

    [Fact]
    public void AStarCountsOneFliesToTheCounterAndSounds()
    {
        TestGame.ToMainScreen();
        TestGame.StartRun();
        // Each star counts one, logs the star sound and sends a flying star to the counter.
        TestGame.Ahead(GenerateMgr.Instance.Star[0], 20f);
        GameHost.Wait(0.5f);
        Assert.Equal("1", PlayingWindow.Instance.StarScoreboard.text);
        Assert.Equal(1, TestGame.Count("[sound] Star"));
        Assert.True(TestGame.Shown("FlyingStar(Clone)"));
        TestGame.Ahead(GenerateMgr.Instance.Star[0], 20f);
        GameHost.Wait(0.5f);
        Assert.Equal("2", PlayingWindow.Instance.StarScoreboard.text);
    }

    [Fact]
    public void TheFlyingStarTweensHidesAndIsRemovedAndTheSpeedLinesSwing()
    {
        TestGame.ToMainScreen();
        TestGame.StartRun();
        TestGame.Ahead(GenerateMgr.Instance.Star[0], 10f);
        GameHost.Wait(0.2f);
        GameObject flying = TestGame.Find("FlyingStar(Clone)");
        // The flying star is parented to StarMgr. It has reached its target by 0.7 s and is
        // destroyed by 1 s.
        Assert.Equal(StarMgr.Instance.transform, flying.transform.parent);
        GameHost.Wait(0.5f);
        Assert.Equal(StarMgr.Instance.target.localPosition, flying.transform.localPosition);
        Assert.True(flying.activeSelf);
        GameHost.Wait(0.3f);
        Assert.True(flying == null);

        // A SpeedUp pickup turns on the speed lines. Within 40 frames their start lifetime must
        // reach 0.8 and later 0.3, and the lines are off again 3 s later.
        TestGame.Ahead(GenerateMgr.Instance.SpeedUp[0], 10f);
        GameHost.Wait(0.2f);
        ParticleSystem lines = M_Camera.Instance.particle.GetComponent<ParticleSystem>();
        Assert.True(M_Camera.Instance.particle.activeSelf);
        List<float> lifetimes = new List<float>();
        for (int i = 0; i < 40; i++)
        {
            GameHost.Wait(GameHost.FrameTime);
            lifetimes.Add(lines.startLifetime);
        }
        Assert.Contains(0.8f, lifetimes);
        Assert.True(lifetimes.IndexOf(0.3f, lifetimes.IndexOf(0.8f)) > 0);
        GameHost.Wait(3f);
        Assert.False(M_Camera.Instance.particle.activeSelf);
    }

    [Fact]
    public void ABoostAdds100For3SecondsThenWhatWasGainedAndShieldsFromACrash()
    {
        TestGame.ToMainScreen();
        Row.DisAddSpeed = 20;
        Row.AddValue = 5;
        TestGame.StartRun();
        TestGame.Ahead(GenerateMgr.Instance.SpeedUp[0], 10f);
        GameHost.Wait(0.2f);
        float boosted = Car.moveSpeed;
        Assert.Equal(1, TestGame.Count("[sound] SpeedUp"));
        // The boost puts at least 100 on top of the start speed of 60.
        Assert.True(boosted >= 160f);
        // A barrier hit during the boost neither crashes the car nor changes its speed.
        TestGame.Ahead(GenerateMgr.Instance.GameBarrier[0], 40f);
        GameHost.Wait(1.5f);
        Assert.False(Crashed);
        Assert.Equal(boosted, Car.moveSpeed);
        GameHost.Wait(1.5f);
        int d = Distance;
        // Once the boost is over, the speed is 60 plus 5 for each 20 of distance. At d 40 the
        // range is 65 to 70, so a check on either side of a gain passes.
        Assert.InRange(Car.moveSpeed, 60 + 5 * ((d - 1) / 20), 60 + 5 * (d / 20));
        Assert.True(Car.moveSpeed < boosted - 80f);
    }

    [Fact]
    public void ACarHitStartsTheChaserAndASecondHitOrABarrierEndsTheRun()
    {
        TestGame.ToMainScreen();
        TestGame.StartRun();
        // A first hit by an oncoming car doesn't end the run; the second one does.
        TestGame.Ahead(GenerateMgr.Instance.GuangZhouGameCar[0], 20f);
        GameHost.Wait(0.5f);
        Assert.False(Crashed);
        Assert.False(SceneMgr.Instance.IsGameOver());
        TestGame.Ahead(GenerateMgr.Instance.GuangZhouGameCar[0], 20f);
        GameHost.Wait(0.5f);
        Assert.True(Crashed);
        Assert.Equal(1, TestGame.Count("[sound] Crash"));
        Assert.Equal(0f, Car.moveSpeed);
        GameHost.Wait(1f);
        Assert.True(TestGame.Shown("ReviveFrame"));
        UnityEngine.UI.Image timer = TestGame.Find("Timer").GetComponent<UnityEngine.UI.Image>();
        // One second after the crash the revive timer has partly run down, and the Revive button
        // is enabled half a second later.
        Assert.InRange(timer.fillAmount, 0.7f, 0.95f);
        GameHost.Wait(0.5f);
        Assert.True(TestGame.Find("Revive").GetComponent<UnityEngine.UI.Button>().enabled);

        TestGame.ToMainScreen();
        TestGame.StartRun();
        // A barrier ends the run on its own, without an earlier car hit.
        Die();
        Assert.True(SceneMgr.Instance.IsGameOver());
    }

    [Fact]
    public void ReviveAsksForTheAdAndBringsTheCarBackSafeFor2SecondsOncePerRun()
    {
        TestGame.ToMainScreen();
        Row.DisAddSpeed = 20;
        Row.AddValue = 5;
        TestGame.StartRun();
        // The crash comes 0.1 s after a star and a speed gain, while both of their gates are closed.
        while (Car.moveSpeed == Row.InitSpeed) GameHost.Wait(GameHost.FrameTime);
        TestGame.Ahead(GenerateMgr.Instance.Star[0], 6f);
        TestGame.Ahead(GenerateMgr.Instance.GameBarrier[0], 10f);
        GameHost.Wait(0.5f);
        Assert.True(Crashed);
        float z = Car.transform.position.z;
        int distance = Distance;
        GameHost.Wait(1.5f);
        // Revive asks for the revive ad, and the car stays crashed until the ad callback, given
        // here as the script line ad 1.
        Assert.True(GameHost.Click("Revive"));
        Assert.Equal(1, TestGame.Count("[error] AdLocation2"));
        Assert.Equal((int)AdLocation.revive, AndroidUtil.Instance.curSendADIdx);
        Assert.True(Crashed);
        GameHost.Run("ad 1");
        Assert.False(Crashed);
        Assert.False(TestGame.Shown("ReviveFrame"));
        // The car carries on from where it crashed, one frame's worth per script line. A second ad
        // 1 doesn't move it back.
        Assert.Equal(z + Car.moveSpeed * GameHost.FrameTime, Car.transform.position.z, 1);
        GameHost.Run("ad 1");
        Assert.Equal(z + 2 * Car.moveSpeed * GameHost.FrameTime, Car.transform.position.z, 1);
        // Within the 2 s shield the car passes the barrier, and the star still counts.
        TestGame.Ahead(GenerateMgr.Instance.GameBarrier[0], 20f);
        TestGame.Ahead(GenerateMgr.Instance.Star[0], 40f);
        int revived = Distance;
        GameHost.Wait(1f);
        Assert.False(Crashed);
        Assert.True(Distance > distance + 10);
        // One second at the revived speed adds 15 to 18 distance.
        Assert.InRange(Distance - revived, 15, 18);
        Assert.Equal(2, SceneData.Instance.GetCurrentData().currentStarNUm);
        GameHost.Wait(1f);
        // By now there have been two gains of 5 in all, one before the crash and one after.
        Assert.Equal(Row.InitSpeed + 10f, Car.moveSpeed);
        // A second crash in the same run skips the revive frame and goes to the restart frame.
        Die();
        GameHost.Wait(1f);
        Assert.False(TestGame.Shown("ReviveFrame"));
        Assert.True(TestGame.Shown("RestartFrame"));
    }

    [Fact]
    public void GameOverShowsTheResultAndRestartSavesItForTheMainScreen()
    {
        TestGame.ToMainScreen();
        TestGame.StartRun();
        // Three stars and at least 300 distance meet the second map's needs, as in the menu facts.
        for (int i = 0; i < 3; i++)
        {
            TestGame.Ahead(GenerateMgr.Instance.Star[0], 10f);
            GameHost.Wait(0.5f);
        }
        while (Distance < 300) GameHost.Wait(1f);
        Die();
        string distance = PlayingWindow.Instance.GameScoreboard.text;
        // Within 4 s the restart frame shows the run's distance and stars and asks for ad 5.
        GameHost.Wait(4f);
        Assert.True(TestGame.Shown("RestartFrame"));
        Assert.Equal(distance, TestGame.TextOf(PlayingWindow.Instance.AnewStartframe.transform, "Distance"));
        Assert.Equal("3", TestGame.TextOf(PlayingWindow.Instance.AnewStartframe.transform, "Stars"));
        Assert.Equal(1, TestGame.Count("[error] AdLocation5"));

        // Restart saves the distance as the best, so the main screen shows it along with the
        // unlock hint.
        Assert.True(GameHost.Click("Restart"));
        GameHost.Wait(0.5f);
        Assert.Equal(distance, MainWindow.Instance.Scoreboard.text);
        Assert.True(TestGame.Shown("UnlockHint"));
        Assert.Equal(int.Parse(distance), PlayerPrefs.GetInt("KEY_kILOMETRE"));
        Assert.Equal(0, PlayerPrefs.GetInt("KEY_CURRENTGAMEMAP"));
    }

    [Fact]
    public void BackAsksForTheQuitAdThenTheExitDialogWhoseQuitEndsAndSaves()
    {
        TestGame.ToMainScreen();
        // Back first asks for the quit ad and then shows the exit dialog. Cancel closes the dialog
        // without quitting.
        GameHost.Key(KeyCode.Escape);
        Assert.Equal(1, TestGame.Count("[error] AdLocation3"));
        Assert.True(TestGame.Shown("ExitGame"));
        Assert.True(GameHost.Click("Cancel"));
        Assert.False(TestGame.Shown("ExitGame"));
        Assert.False(EngineHost.QuitRequested);

        // The same steps played as a script turn the sound off and quit, and the prefs file then
        // holds the switch as the int 0.
        GameHost.Play(new StringReader("click Voice\nkey Escape\nclick Quit\nclick Voice\n"));
        Assert.True(EngineHost.QuitRequested);
        Assert.Contains("i\tKey_SoundEffectStatus\t0", File.ReadAllLines(TestGame.PrefsFile));
    }
}
