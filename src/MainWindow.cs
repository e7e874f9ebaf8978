/*
 * Drives the main menu. On enable it loads saved progress, unlocks the next map when its distance
 * and star conditions are met, clears lock overlays for owned maps and syncs the sound button.
 * Arrow buttons and single-finger swipes move RoadMgr between maps. Each move updates the arrows,
 * the visible city panel and whether the start button and car appear, which depends on the map
 * being owned. Swipes are ignored while the unlock hint dialog holds its limiting flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MainWindow : MonoBehaviour
{
    [Header("最远距离")]
    public Text Scoreboard;
    [Header("开始游戏按钮")]
    public GameObject StartGameButtom;
    [Header("玩家赛车")]
    public GameObject player;

    [Header("左按钮")]
    public GameObject LeftSwitch;
    [Header("右按钮")]
    public GameObject RightSwitch;
    [Header("地图切换UI")]
    public MapUI mapUI;


    [Header("声音精灵 开")]
    public Sprite voice_on;
    [Header("声音精灵 关")]
    public Sprite voice_off;

    [Header("声音按键")]
    public Image voice_on_off;

    public static MainWindow Instance;

    private MapType Currmap;
    private MapType lastMap;

    /// <summary>
    /// Indices of unlocked maps as loaded from saved data. ConditionConformance can append one to
    /// it, and IsAlreadyOwned searches it.
    /// </summary>
    private List<int> preexistingMap;

    private bool TouchLimiting;

    /// <summary>
    /// 解锁条件
    /// </summary>
    private Taskcondition taskcondition;
   
    private LastData lastdata;

    private Vector2 m_screenpos;
    private Vector2 startFingerPos;


    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        Init();
        Refresh();
    }
    void Start()
    {
     
    }
    
    // Update is called once per frame
    void Update()
    {
        // TouchLimiting mirrors UnlockHintUI's flag, which is true from the dialog's enable until
        // GoMap or Hid clears it. Before that instance exists, the previous value is kept.
        if (UnlockHintUI.Instance != null)
        {
            if (UnlockHintUI.Instance.Getlimiting())
            {
                TouchLimiting = true;
            }
            else
            {
                TouchLimiting = false;
            }
        }
        if (!TouchLimiting)
        {
            TouchSwitch();
        }

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        lastdata = SceneData.Instance.GetLastData();
        lastMap = lastdata.LastMap;
        preexistingMap = lastdata.preexistingMap;
        Scoreboard.text = lastdata.HistoricalKilometre.ToString();

        ConditionConformance();


        // Overlays are cleared by position, from city 0 to city Count-1, not by the stored index
        // values.
        for (int i = 0; i < preexistingMap.Count; i++)
        {
            City city = mapUI.GetCity(i);
            city.TheLock(true);
        }
        // Currmap is not read from save data here. It holds what the last switch set, or the enum
        // default on the first enable.
        Player.Instance.SwitchPlayerCar((int)Currmap);
    }

    /// <summary>
    /// 点击StartGame
    /// </summary>
    public void StartGame()
    {
        // Game systems and the camera motion are prepared before the playing window is shown, and
        // that window's OnEnable starts the countdown.
        AdControl.Instance.ShowAd(AdLocation.StartGame, null);
        SoundSys.Instance.StopBgMusic();
        GenerateMgr.Instance.StartGameInit();
        RoadMgr.Instance.StartGameBefore();
        M_Camera.Instance.StartGameMotion();

        UIMgr.Insrance.ChangeWindow(UIWindowID.Playingwindow);
        AdControl.Instance.ShowAd(AdLocation.playingWindowBanner, null);
        Debug.Log("开始游戏");
    }

    public void OnClickLeftSwitch()
    {
        WindosSwitch(DirSwitch.Left);
        Player.Instance.SwitchPlayerCar((int)Currmap);
    }
    public void OnClickRightSwitch()
    {
        WindosSwitch(DirSwitch.Right);
        Player.Instance.SwitchPlayerCar((int)Currmap);
    }

    void TouchSwitch()
    {
        // Only single-finger input counts. A finger that has moved right since Began (positive x
        // change) selects Left. A switch fires on every frame that reports Moved, not once per
        // swipe.
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                startFingerPos = Input.touches[0].position;
            }
            if (Input.touches[0].phase == TouchPhase.Moved)
            {
                if (Input.touches[0].position.x - startFingerPos.x > 0)
                {
                    WindosSwitch(DirSwitch.Left);
                    Player.Instance.SwitchPlayerCar((int)Currmap);
                }
                else
                {
                    WindosSwitch(DirSwitch.Right);
                    Player.Instance.SwitchPlayerCar((int)Currmap);
                }
            }
        }
    }

    /// <summary>
    /// The new map is read back from SceneMgr after RoadMgr moves, so Currmap follows where RoadMgr
    /// actually landed.
    /// </summary>
    private void WindosSwitch(DirSwitch dir)
    {
        RoadMgr.Instance.RoadSwitch(dir);

        Currmap = SceneMgr.Instance.GetCurrentLevelMap();
        if (dir == DirSwitch.Left)
        {
            // A left move onto GuangZhou hides the left arrow, and a left move onto ShangHai
            // re-shows the right arrow. Right moves mirror this with BeiJing and ShenZheng.
            if (Currmap == MapType.GuangZhou)
            {
                LeftSwitch.SetActive(false);
            }
            else if (Currmap == MapType.ShangHai)
            {
                RightSwitch.SetActive(true);
            }

            // A left move hides the panel one index above the new map, which is the one just left.
            // For example, arriving at map 2 hides panel 3 and shows panel 2.
            MapUI.Instance.CityArray[((int)Currmap) + 1].gameObject.SetActive(false);
        }
        else
        {
            if (Currmap == MapType.BeiJing)
            {
                RightSwitch.SetActive(false);
            }
            else if (Currmap == MapType.ShenZheng)
            {
                LeftSwitch.SetActive(true);
            }

            MapUI.Instance.CityArray[((int)Currmap) - 1].gameObject.SetActive(false);
        }
        MapUI.Instance.CityArray[((int)Currmap)].gameObject.SetActive(true);

        // An unowned map hides the start button and the car, so it cannot be started.
        if (!IsAlreadyOwned())
        {
            StartGameButtom.SetActive(false);
            player.SetActive(false);
        }
        else
        {
            StartGameButtom.SetActive(true);
            player.SetActive(true);
        }

    }

    private void ConditionConformance()
    {
        // Runs only while not every map is unlocked, and needs preexistingMap to hold at least one
        // index. The candidate is the last stored index plus one: with [0,1] it checks map 2's
        // condition against the saved best kilometre and star count.
        int mapAmount = Launch.Instance.mapdata.Count;
        if (preexistingMap.Count != mapAmount)
        {
            int value = preexistingMap[preexistingMap.Count - 1];
            value++;
            taskcondition = TaskData.Instance.GetMapTaskcondition((MapType)value);
            if (lastdata.HistoricalKilometre >= taskcondition.UnlockTheDistance && lastdata.Laststart >= taskcondition.UnlockTheStar)
            {
                Debug.Log("lastMap:" + lastMap);
                UIMgr.Insrance.ShowDlg(UIDlgID.UnlockHin);
                UnlockHintUI.Instance.AlreadyRelieveMap((MapType)value);

                // The new map is persisted through SceneMgr as a string and also added to the
                // in-memory list, so IsAlreadyOwned sees it at once.
                SceneMgr.Instance.AddUnlockedMap(value +string.Empty);

                preexistingMap.Add(value);
            }
        }
    }

    private bool IsAlreadyOwned()
    {
        for (int i = 0; i < preexistingMap.Count; i++)
        {
            MapType map = (MapType)preexistingMap[i];
            if (map == Currmap)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 关闭/打开 声音
    /// </summary>
    public void voiceOff_on()
    {
        // Toggles the stored sound state, then Refresh re-reads it for the button sprite and
        // background music.
        SoundManager.Instance.SetSoundEffectStatus();
        Refresh();
    }

    /// <summary>
    /// 声音图片 开/关 状态更新
    /// </summary>
    public void Refresh()
    {
        SoundSys.Instance.refresh();
        voice_on_off.sprite = SoundManager.Instance.GetCurVoiceState() ? voice_on : voice_off;
    }

}
