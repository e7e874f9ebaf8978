/*
 * Registers the windows, dialogs and tips assigned in the Inspector in dictionaries keyed by their
 * IDs, then shows the main window. ChangeWindow keeps one registered window visible. Dialogs are
 * shown and hidden one at a time by ID. Update handles the back or Escape key: it requests the
 * quit ad, then either defers to AndroidUtil's exit or opens the exit dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMgr : AbstractUIWindow
{
    [Header("Window列表")]
    public NewUIWindow[] newUIWindow;
    [Header("Tip列表")]
    public NewUITip[] newUITip;
    [Header("Dlg列表")]
    public NewUIDlg[] newUIDlg;

    public static UIMgr Insrance;


    private Dictionary<UIWindowID, NewUIWindow> _dicUIWindow = new Dictionary<UIWindowID, NewUIWindow>();
    private Dictionary<UIDlgID, NewUIDlg> _dicUIDlg = new Dictionary<UIDlgID, NewUIDlg>();
    private Dictionary<UITipID, NewUITip> _dicUITip = new Dictionary<UITipID, NewUITip>();

    private void Awake()
    {
        Insrance = this;
    }

    void Start()
    {
        // Init must run before ChangeWindow; with empty dictionaries no window would be shown.
        Init();
        ChangeWindow(UIWindowID.Mainwindow);
    }

     private void Update()
     {
         if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
         {
             Debug.Log("退出");
             AdControl.Instance.ShowAd(AdLocation.quit, null);
             Debug.LogError("Input.GetKeyDown(KeyCode.Backspace)");
             // An OnExit result of 1 hands the exit to AndroidUtil.OnFinish; any other value shows
             // the in-game exit dialog.
             if (AndroidUtil.Instance.OnExit() == 1)
             {
                 Debug.LogError("走安卓的退出....");
                 AndroidUtil.Instance.OnFinish();
             }
             else
             {
                 Debug.Log("游戏退出");
                 ShowDlg(UIDlgID.ExitGame);
             }
         }
     }
    void Init()
    {
        for (int i = 0; i < newUIWindow.Length; i++)
        {
            NewUIWindow value = null;
            // Null slots are logged and skipped. For a repeated ID, TryGetValue finds the entry
            // already stored, so the earliest array element wins.
            if (newUIWindow[i] != null)
            {
                value = newUIWindow[i];
                UIWindowID key = value.UiWindowid;
                if (!_dicUIWindow.TryGetValue(key, out value))
                {
                    _dicUIWindow[key] = newUIWindow[i];
                }
            }
            else
            {
                Debug.LogError("newUIWindow[" + i + "] is null!");
            }
        }

        // Dialogs follow the same rule: null slots are logged, and the first entry per ID is kept.
        for (int i = 0; i < newUIDlg.Length; i++)
        {
            NewUIDlg value = null;
            if (newUIDlg[i] != null)
            {
                value = newUIDlg[i];
                UIDlgID key = value.UIdlgid;
                if (!_dicUIDlg.TryGetValue(key, out value))
                {
                    _dicUIDlg[key] = newUIDlg[i];
                }
            }
            else
            {
                Debug.LogError("newUIDlg[" + i + "] is null!");
            }
        }


        // Tips are registered the same way, although only windows and dialogs are shown by this
        // class.
        for (int i = 0; i < newUITip.Length; i++)
        {
            NewUITip value = null;
            if (newUITip[i] != null)
            {
                value = newUITip[i];
                UITipID key = value.uitipid;
                if (!_dicUITip.TryGetValue(key, out value))
                {
                    _dicUITip[key] = newUITip[i];
                }
            }
            else
            {
                Debug.LogError("newUITip[" + i + "] is null!");
            }
        }
    }

    /// <summary>
    /// 改变窗口状态
    /// </summary>
    /// <param name="id"></param>
    public void ChangeWindow(UIWindowID id)
    {
        // Every registered window is touched: the matching one is shown and all others are hidden.
        // An ID that was never registered hides them all.
        foreach (UIWindowID item in _dicUIWindow.Keys)
        {
            if (id == item)
            {
                _dicUIWindow[item].Show();
            }
            else
            {
                _dicUIWindow[item].Hide();
            }
        }
    }
    public void ShowDlg(UIDlgID id)
    {
        // The ID must have been registered in Init; otherwise the dictionary indexer throws
        // KeyNotFoundException.
        _dicUIDlg[id].Show();
    }
    public void HideDlg(UIDlgID id)
    {
        _dicUIDlg[id].Hide();
    }
}
