// The host's part: the scene "Game", built in code as the Unity editor's scene file would hold it
// (objects, components, fields, tags, names, what is active). Art and sounds are named blanks.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    public const string Name = "Game";

    /// <summary>What each button's onClick list calls.</summary>
    public static readonly Dictionary<Button, Action> OnClick = new Dictionary<Button, Action>();

    public static GameObject Ui { get; private set; }

    static readonly MapType[] Maps = (MapType[])Enum.GetValues(typeof(MapType));

    public static void Build()
    {
        OnClick.Clear();
        Transform prefabs = Make("Prefabs", null, false).transform;

        // Templates: tracks, maps, obstacles and prizes, player cars, the HUD's flying star.
        List<GameObject> tracks = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            GameObject track = Make("Track_" + i, prefabs);
            track.AddComponent<RoadItem>();
            Box(track, new Vector3(20f, 10f, 240f), new Vector3(0f, 0f, 120f));
            Make("Model", track.transform);
            tracks.Add(track);
        }
        GameObject bgTrack = Make("BgTrack", prefabs);
        Make("Model", bgTrack.transform);
        List<GameObject> maps = new List<GameObject>();
        foreach (MapType map in Maps)
        {
            GameObject go = Make("Map_" + map, prefabs, false);
            MapItem item = go.AddComponent<MapItem>();
            item.map = map;
            item.Track = tracks;
            item.listTrack_1 = new List<GameObject>();
            item.listTrack_2 = new List<GameObject>();
            item.architecture = Make("Landmark", go.transform);
            item.architecture.transform.localPosition = new Vector3(0f, 0f, 600f);
            maps.Add(go);
        }
        GameObject carA = Car("Car_A", "Ordinary", CarType.plainType_1, prefabs);
        GameObject carB = Car("Car_B", "Ordinary", CarType.plainType_2, prefabs);
        GameObject tank = Car("Tank", "Tank", CarType.tank, prefabs);
        GameObject barrier = Item("Barrier", "Barrier", ItemType.barrier, prefabs);
        GameObject star = Item("Star", "Star", ItemType.prize, prefabs);
        GameObject boost = Item("SpeedUp", "SpeedUp", ItemType.prize, prefabs);
        GameObject[] playerCars = new GameObject[Maps.Length];
        for (int i = 0; i < Maps.Length; i++) playerCars[i] = Make("Car_" + Maps[i], prefabs);
        GameObject flyingStar = Make("FlyingStar", prefabs, false, typeof(RectTransform));
        flyingStar.AddComponent<Image>().sprite = Art("star");
        flyingStar.AddComponent<TweenPosition>();
        flyingStar.AddComponent<InputS>();
        flyingStar.AddComponent<DieTimer>().SecondsToDie = 0.8f;

        // Managers.
        Ui = Make("UI", null, false);
        Launch launch = Make("Launch", null).AddComponent<Launch>();
        launch.SceneStart = Ui;
        launch.mapdataconfig = LoadTable();
        Make("SceneMgr", null).AddComponent<SceneMgr>();
        Make("AdControl", null).AddComponent<AdControl>();
        GameObject soundObject = Make("SoundSys", null);
        soundObject.AddComponent<AudioSource>();
        SoundSys sound = soundObject.AddComponent<SoundSys>();
        sound.SpeedUpClip = Clip("SpeedUp", 1f);
        sound.StarClip = Clip("Star", 0.3f);
        sound.StartTheCountdownClip = Clip("Countdown", 0.5f);
        sound.GoClip = Clip("Go", 0.5f);
        sound.Crash = Clip("Crash", 1f);
        sound.MainBg = Source("MainBg", soundObject.transform);
        sound.GameBg = Source("GameBg", soundObject.transform);
        sound.brakeClip = Source("Brake", soundObject.transform);
        GenerateMgr generate = Make("GenerateMgr", null).AddComponent<GenerateMgr>();
        generate.GeneratePositionArray = new[] { new Vector3(-8.5f, 0f, 0f), new Vector3(-4.5f, 0f, 0f), Vector3.zero, new Vector3(4.5f, 0f, 0f), new Vector3(8.5f, 0f, 0f) };
        generate.GuangZhouGameCar = new List<GameObject> { carA, carB };
        generate.ShenZhengGameCar = new List<GameObject> { carA, carB };
        generate.ChengDuGameCar = new List<GameObject> { carA, carB };
        generate.ChongQinGameCar = new List<GameObject> { carA, carB };
        generate.ShangHaiGameCar = new List<GameObject> { carA, carB };
        generate.BeiJingGameCar = new List<GameObject> { carA, carB };
        generate.GameBarrier = new List<GameObject> { barrier };
        generate.Tank = tank;
        generate.Star = new List<GameObject> { star };
        generate.SpeedUp = new List<GameObject> { boost };
        GameObject roadObject = Make("RoadMgr", null);
        roadObject.transform.position = new Vector3(-360f, 0f, 0f);
        RoadMgr road = roadObject.AddComponent<RoadMgr>();
        road.GameMapPre = maps;
        road.GameMap = new List<GameObject>();
        road.BgTrack = bgTrack;

        // The player's car, and the chaser behind it; both face yaw 180 and drive along local -z.
        GameObject follow = Make("Follow", null, false);
        follow.transform.position = new Vector3(-360f, 0f, 238f);
        follow.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Follow chaser = follow.AddComponent<Follow>();
        GameObject playerObject = Make("player", null);
        playerObject.tag = "Player";
        playerObject.transform.position = new Vector3(-360f, 0f, 250f);
        playerObject.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Player player = playerObject.AddComponent<Player>();
        player.PlayerCarArray = playerCars;
        player.Modle = Make("Model", playerObject.transform);
        player.follow = follow;
        player.SpecialEffects = new GameObject[4];
        foreach (Effects effect in Enum.GetValues(typeof(Effects)))
        {
            player.SpecialEffects[(int)effect] = Make(effect.ToString(), playerObject.transform, false);
        }
        Box(playerObject, new Vector3(2f, 1f, 4f), Vector3.zero).isTrigger = false;
        playerObject.AddComponent<Rigidbody>();
        ControlPlayer control = playerObject.AddComponent<ControlPlayer>();
        control.FollowMode = follow.transform;
        control.TheSensitivity = 150f;
        control.CarScar = Make("CarScar", playerObject.transform, false);
        chaser.FollowCurrentPos = Make("FollowPos", playerObject.transform).transform;
        chaser.FollowCurrentPos.position = new Vector3(-360f, 0f, 238f);
        Transform gamePose = Make("GameCampos", playerObject.transform).transform;
        gamePose.position = new Vector3(-360f, 7f, 232f);
        gamePose.rotation = Quaternion.Euler(15f, 0f, 0f);

        GameObject cameraObject = Make("Camera", null);
        cameraObject.transform.position = new Vector3(-356f, 3f, 262f);
        cameraObject.transform.rotation = Quaternion.Euler(10f, 200f, 0f);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<Animation>();
        M_Camera cameraMotion = cameraObject.AddComponent<M_Camera>();
        cameraMotion.mainCame = camera;
        cameraMotion.GamePlayer = playerObject.transform;
        cameraMotion.GameCampos = gamePose;
        cameraMotion.particle = Make("SpeedLines", cameraObject.transform, false);
        cameraMotion.particle.AddComponent<ParticleSystem>().startLifetime = 0.3f;
        PlayerParticle lines = cameraMotion.particle.AddComponent<PlayerParticle>();
        lines._formLifeTime = 0.3f;
        lines._toLifeTime = 0.8f;
        FixedFollowCamera followCamera = cameraObject.AddComponent<FixedFollowCamera>();
        followCamera.target = playerObject.transform;
        followCamera.freazeY = true;

        BuildUi(Ui.transform, playerObject, flyingStar);
    }

    static void BuildUi(Transform ui, GameObject playerObject, GameObject flyingStar)
    {
        UIMgr uiMgr = ui.gameObject.AddComponent<UIMgr>();

        GameObject mainObject = Make("MainWindow", ui, false, typeof(RectTransform));
        NewUIWindow mainPanel = mainObject.AddComponent<NewUIWindow>();
        mainPanel.UiWindowid = UIWindowID.Mainwindow;
        MainWindow main = mainObject.AddComponent<MainWindow>();
        main.Scoreboard = Label("Scoreboard", mainObject.transform);
        main.StartGameButtom = Press("StartGame", mainObject.transform, main.StartGame).gameObject;
        main.player = playerObject;
        main.LeftSwitch = Press("Left", mainObject.transform, main.OnClickLeftSwitch).gameObject;
        main.LeftSwitch.SetActive(false);
        main.RightSwitch = Press("Right", mainObject.transform, main.OnClickRightSwitch).gameObject;
        main.voice_on = Art("voice_on");
        main.voice_off = Art("voice_off");
        Button voice = Press("Voice", mainObject.transform, main.voiceOff_on);
        main.voice_on_off = voice.gameObject.AddComponent<Image>();
        main.voice_on_off.sprite = main.voice_on;
        GameObject mapObject = Make("MapUI", mainObject.transform, true, typeof(RectTransform));
        main.mapUI = mapObject.AddComponent<MapUI>();
        main.mapUI.CityArray = new GameObject[Maps.Length];
        for (int i = 0; i < Maps.Length; i++)
        {
            GameObject cityObject = Make("City_" + Maps[i], mapObject.transform, i == 0, typeof(RectTransform));
            cityObject.AddComponent<Image>().sprite = Art("city_" + Maps[i]);
            City city = cityObject.AddComponent<City>();
            city.Distance = Label("Distance", cityObject.transform);
            city.Star = Label("Star", cityObject.transform);
            city.LockUI = Make("Lock", cityObject.transform, true, typeof(RectTransform));
            city.LockUI.AddComponent<Image>().sprite = Art("lock");
            main.mapUI.CityArray[i] = cityObject;
        }

        GameObject playingObject = Make("PlayingWindow", ui, false, typeof(RectTransform));
        NewUIWindow playingPanel = playingObject.AddComponent<NewUIWindow>();
        playingPanel.UiWindowid = UIWindowID.Playingwindow;
        PlayingWindow playing = playingObject.AddComponent<PlayingWindow>();
        playing.GameScoreboard = Label("Distance", playingObject.transform);
        playing.StarScoreboard = Label("Stars", playingObject.transform);
        playing.StarScoreboard.transform.localPosition = new Vector3(400f, 900f, 0f);
        playing.AnewStartframe = Make("RestartFrame", playingObject.transform, false, typeof(RectTransform));
        OverUI over = playing.AnewStartframe.AddComponent<OverUI>();
        over.kmText = Label("Distance", playing.AnewStartframe.transform);
        over.StarText = Label("Stars", playing.AnewStartframe.transform);
        Press("Restart", playing.AnewStartframe.transform, playing.OnClickAnewStartButtom);
        playing.Reviveframe = Make("ReviveFrame", playingObject.transform, false, typeof(RectTransform));
        CountDonw reviveCountdown = playing.Reviveframe.AddComponent<CountDonw>();
        reviveCountdown.ReviveUI = Press("Revive", playing.Reviveframe.transform, playing.OnClickReviveButtom);
        reviveCountdown.ReviveUI.enabled = false;
        reviveCountdown.image = Make("Timer", playing.Reviveframe.transform, true, typeof(RectTransform)).AddComponent<Image>();
        reviveCountdown.image.sprite = Art("timer");
        playing.CountText = Make("Countdown", playingObject.transform, false, typeof(RectTransform));
        Countdown countdown = playing.CountText.AddComponent<Countdown>();
        countdown.CountdownImage = playing.CountText.AddComponent<Image>();
        countdown.CountdownImage.rectTransform.sizeDelta = new Vector2(122f, 194f);
        countdown.sprArray = new[] { Art("3"), Art("2"), Art("1"), Art("GO") };
        StarMgr starMgr = playingObject.AddComponent<StarMgr>();
        starMgr.star = flyingStar;
        starMgr.target = playing.StarScoreboard.transform;

        GameObject hintObject = Make("UnlockHint", ui, false, typeof(RectTransform));
        NewUIDlg hintDialog = hintObject.AddComponent<NewUIDlg>();
        hintDialog.UIdlgid = UIDlgID.UnlockHin;
        UnlockHintUI hint = hintObject.AddComponent<UnlockHintUI>();
        hint.MapSprite = new Sprite[Maps.Length];
        for (int i = 0; i < Maps.Length; i++) hint.MapSprite[i] = Art("unlock_" + Maps[i]);
        hint.MapImage = Make("MapImage", hintObject.transform, true, typeof(RectTransform)).AddComponent<Image>();
        Press("Go", hintObject.transform, hint.GoMap);
        Press("Close", hintObject.transform, hint.Hid);

        GameObject exitObject = Make("ExitGame", ui, false, typeof(RectTransform));
        NewUIDlg exitDialog = exitObject.AddComponent<NewUIDlg>();
        exitDialog.UIdlgid = UIDlgID.ExitGame;
        Press("Quit", exitObject.transform, exitDialog.finish);
        Press("Cancel", exitObject.transform, exitDialog.Hide);

        uiMgr.newUIWindow = new[] { mainPanel, playingPanel };
        uiMgr.newUITip = new NewUITip[0];
        uiMgr.newUIDlg = new[] { hintDialog, exitDialog };
    }

    /// <summary>The level table that ships with the game, read as the editor's import of it would.</summary>
    static MapDataConfig LoadTable()
    {
        MapDataConfig config = ScriptableObject.CreateInstance<MapDataConfig>();
        List<List<string>> rows = new List<List<string>>();
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "MapDataConfig.csv"));
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length > 0) rows.Add(new List<string>(lines[i].Trim().Split(',')));
        }
        config.resetData(rows);
        config.initDict();
        return config;
    }

    static GameObject Make(string name, Transform parent, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, Vector3 center)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = true;
        return box;
    }

    static GameObject Item(string name, string tag, ItemType type, Transform prefabs)
    {
        GameObject go = Make(name, prefabs);
        go.tag = tag;
        go.AddComponent<NewItem>().item = type;
        Box(go, new Vector3(3f, 2f, 6f), Vector3.zero);
        return go;
    }

    /// <summary>An oncoming car: children Model, the start trigger, the lane-change trigger, in that order.</summary>
    static GameObject Car(string name, string tag, CarType type, Transform prefabs)
    {
        GameObject go = Item(name, tag, ItemType.car, prefabs);
        go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        CarItem car = go.AddComponent<CarItem>();
        car.cartype = type;
        Make("Model", go.transform);
        Make("StartTrigger", go.transform).AddComponent<CarTriggerMan>();
        car.tfTrigger = Make("LaneTrigger", go.transform).transform;
        car.tfTrigger.localPosition = new Vector3(0f, 0f, -150f);
        return go;
    }

    static AudioSource Source(string name, Transform parent)
    {
        AudioSource source = Make(name, parent).AddComponent<AudioSource>();
        source.clip = Clip(name, 60f);
        return source;
    }

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static Sprite Art(string name) => new Sprite { name = name };

    static Text Label(string name, Transform parent) => Make(name, parent, true, typeof(RectTransform)).AddComponent<Text>();

    static Button Press(string name, Transform parent, Action onClick)
    {
        Button button = Make(name, parent, true, typeof(RectTransform)).AddComponent<Button>();
        OnClick[button] = onClick;
        return button;
    }
}
