/*
 * Dialog that announces a newly unlocked map. While it is open, its limiting flag blocks
 * MainWindow's swipe switching. GoMap moves the menu and road to the new map and updates the
 * arrows, while Hid only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockHintUI : MonoBehaviour
{
    [Header("解锁城市提示图")]
    public Sprite[] MapSprite;
    [Header("当前提示图")]
    public Image MapImage;

    private MapType CurrOpenMap;

    private bool limiting;


    public static UnlockHintUI Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // Set on every enable, so each time the dialog is shown it blocks swipes until the player
        // responds.
        limiting = true;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool Getlimiting()
    {
        return limiting;
    }
    /// <summary>
    /// 更换要提示的图片
    /// </summary>
    /// <param name="Map"></param>
    public void AlreadyRelieveMap(MapType Map)
    {
        // MapSprite is indexed by MapType value, so it needs an entry for each map that can be
        // unlocked.
        MapImage.sprite = MapSprite[(int)Map];
        CurrOpenMap = Map;
    }

    /// <summary>
    /// 点击 开启
    /// </summary>
    public void GoMap()
    {
        limiting = false;
        MapUI.Instance.JumpMap(CurrOpenMap);
        RoadMgr.Instance.JumpMap(CurrOpenMap);

        // The last map is the Index of the last mapdata entry; when the new map is that one, the
        // right arrow is hidden.
        MapType endMap = (MapType)Launch.Instance.mapdata[(Launch.Instance.mapdata.Count - 1)].Index;
        Player.Instance.SwitchPlayerCar((int)CurrOpenMap);
        MainWindow.Instance.LeftSwitch.SetActive(true);
        if (CurrOpenMap == endMap)
        {
            MainWindow.Instance.RightSwitch.SetActive(false);
        }
        UIMgr.Insrance.HideDlg(UIDlgID.UnlockHin);
    }

    /// <summary>
    /// 点击空白 隐藏
    /// </summary>
    public void Hid()
    {
        limiting = false;
        UIMgr.Insrance.HideDlg(UIDlgID.UnlockHin);
    }
}
