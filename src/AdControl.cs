/*
 * Connects game code to native ad calls. ShowAd and HideAd pass requests on to AndroidUtil.
 * AndroidCallBack turns a numeric string from the native side into an event: ID 1 runs the revive
 * event, which Start registered to call PlayingWindow's ADFinishRevive. The event table is created
 * on first access to eventDic.
 */
using System.Collections.Generic;
using System;



using Object = UnityEngine.Object;
using UnityEngine;


public class AdControl : MonoBehaviour
{
    static public AdControl Instance;

    private Dictionary<int, Action<bool>> mAdDic = new Dictionary<int, Action<bool>>();
    public static bool isOppo;
    public enum EventCode
    {
        revive = 1,
    }

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        eventDic.RegistEvent(EventCode.revive, ReViveExecute);
    }

    public static bool user = false;

    private EventDictionary<EventCode> mEventDic;

    public void ShowAd(AdLocation location, Action<bool> callback = null)
    {
        Debug.LogError("AdLocation" + (int)location);
        AndroidUtil.Instance.sendAD((int)location);
    }

	// 隐藏banner广告
	public void HideAd() {
        AndroidUtil.Instance.UtiMethodVoidNoParam("HideAd");
	}


    public void AndroidCallBack(string cbID)
    {
        Debug.LogError("AndroidCallBcak" + cbID);
        // int.Parse throws FormatException on a non-numeric ID, and parsed IDs other than 1 fall
        // through the switch and do nothing.
        int ID = int.Parse(cbID);
        switch (ID)
        {
            case 1:
                // 激励视频完成回调事件
                eventDic.Execute(EventCode.revive);
                break;
        }
    }

    /// <summary>
    /// 广告的公共事件
    /// </summary>
    public EventDictionary<EventCode> eventDic
    {
        get
        {
            if (null == mEventDic)
            {
                mEventDic = EventDictionary<EventCode>.Create();
            }

            return mEventDic;
        }
    }

    void ReViveExecute()
    {
        PlayingWindow.Instance.ADFinishRevive();
    }
}
