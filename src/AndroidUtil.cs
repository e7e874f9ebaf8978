/*
 * Wraps a Java helper object for calls into the Android layer. The singleton is created on first
 * access, and its constructor loads the class and its instance once. Each query goes through
 * UtilMethod or UtilStaticMethod, which return a default given by the caller when the call throws.
 * Replies become app values, mostly by comparing an int to 1 or by splitting and parsing a string.
 * If loading fails, both fields stay null, every later call throws inside its try block, and each
 * getter returns its default.
 */
using UnityEngine;
using System;

///<summary>
/// 用于调用Android平台依赖库
///</summary>
public class AndroidUtil
{
    static AndroidUtil sInstance = null;
    private AndroidJavaClass util_class;
    private AndroidJavaObject util_object;

    public int curSendADIdx;  // 发送了哪个类型的广告
    public bool isSendADLoad;  // 是否完成广告回调

    /// <summary>
    /// Any exception while loading is swallowed, leaving util_class and util_object null; later
    /// calls then fail inside their own try blocks.
    /// </summary>
    public AndroidUtil()
    {

        try
        {
            util_class = new AndroidJavaClass("com.util.UtilAPI");
            util_object = util_class.CallStatic<AndroidJavaObject>("Instance");
        }
        catch (Exception e)
        {

        }
    }

    static public AndroidUtil Instance
    {
        get
        {
            if (null == sInstance)
            {
                sInstance = new AndroidUtil();
            }
            return sInstance;
        }

    }

    /// <summary>
    /// Calls a static Java method and returns its result as T; on any exception, including one from
    /// a null util_class, defaultValue is returned instead.
    /// </summary>
    T UtilStaticMethod<T>(T defaultValue, string method, params object[] args)
    {
        T v = defaultValue;
        try
        {
            v = util_class.CallStatic<T>(method, args);
        }
        catch (Exception e)
        {
            v = defaultValue;
        }
        return v;
    }

    /// <summary>
    /// Same as UtilStaticMethod but on the Java instance; every typed query below goes through it.
    /// </summary>
    T UtilMethod<T>(T defaultValue, string method, params object[] args)
    {
        T v = defaultValue;
        try
        {
            v = util_object.Call<T>(method, args);
        }
        catch (Exception e)
        {
            v = defaultValue;
        }
        return v;
    }

    public int OnExit()
    {
        Debug.LogError("ExitGame");
        int v = UtilMethod<int>(0, "ExitGame");
        return v;
    }

    public int OnFinish()
    {
        Debug.LogError("Finish");
        int v = UtilMethod<int>(0, "Finish");
        return v;
    }

    // 快捷支付
    public bool IsQuickPay()
    {
        return UtilMethod<int>(0, "QuickPay") == 1;
    }

    public bool IsShowFreeJewel()
    {
        return UtilMethod<int>(0, "IsShowFreeJewel") == 1;
    }

    /// <summary>
    /// Void call with arguments; exceptions are swallowed, so a failed call is silent.
    /// </summary>
    public void UtilMethodVoid(string method,params object[] args)
    {
        try
        {
           util_object.Call(method, args);
        }
        catch (Exception e)
        {
            
        }
    }

    public void UtiMethodVoidNoParam(string method)
    {
        try
        {
            util_object.Call(method);
        }
        catch (Exception e)
        {

        }
    }

    public string getUserInfo()
    {


        return UtilMethod<string>("353|4973|0|0|0|0|0", "getUserInfo");
    }

    public bool isWeChatPay()
    {
        return UtilMethod<int>(0, "WeChat") == 1;
    }


    public string getBundleVersion()
    {
        return UtilMethod<string>("1.0", "getAppVersion");
    }

    public string getInstallChannel()
    {
        return UtilMethod<string>("2200000024", "getInstallChannel");
    }

    public string getProvinceID()
    {
        // The suffix is always appended, so the default reply yields "0/".
        return UtilMethod<string>("0", "getProvinceID") + "/";
    }

    public string getChannelId()
    {
        return UtilMethod<string>("4973", "getChannelId");
    }

    public string GetPackStyle()
    {
        string str = UtilMethod<string>("1", "getPopupEntityData", 11);
        return str;
    }

    public int GetBtnFont()
    {
        // int.Parse sits outside the try, so a non-numeric reply throws FormatException to the
        // caller; the next two getters and getBuyCodeRecode behave the same way.
        return int.Parse(UtilMethod<string>("1", "getPopupEntityData", 12));
    }

    public int getRolePackCode()
    {
        return int.Parse(UtilMethod<string>("2", "getPopupEntityData", 13));
    }

    public int getShowRoleProbability()
    {
        return int.Parse(UtilMethod<string>("100", "getPopupEntityData", 14));
    }

    /// <summary>
    /// Returns "default" unless isWeChatPay is true. Then entry 9 is split on '-' and index picks a
    /// part: "x-y" with index 1 gives "y", and with index 2 gives "default".
    /// </summary>
    public string getPayType(int index)
    {

        string payType = "default";
        if (isWeChatPay())
        {
            string tempStr = UtilMethod<string>("default", "getPopupEntityData", 9);
            string[] temps = tempStr.Split('-');
            if (index < temps.Length)
            {
                payType = temps[index];
            }

        }

        return payType;
    }

    public bool getEncrypt()
    {
        // True when entry 8 equals "0", so the default reply gives true.
        return (UtilMethod<string>("0", "getPopupEntityData", 8) == "0");
    }

    public int[] getRevivePayList()
    {
        // The default "109-110-111" parses to {109, 110, 111}, and an empty reply is replaced by
        // "110-111"; any non-numeric part makes int.Parse throw.
        string revivePayList = UtilMethod<string>("109-110-111", "getPopupEntityData", 7);
        if (revivePayList == string.Empty)
        {
            revivePayList = "110-111";
        }
        string[] vals = revivePayList.Split('-');
        int[] results = new int[vals.Length];
        for (int i = 0; i < vals.Length; i++)
        {
            results[i] = int.Parse(vals[i]);
        }

        return results;
    }

    public string getUserId()
    {

        return string.Empty;
    }

    public void toast(string showinf)
    {


    }

    public bool IsGetButton()
    {
        // Unlike most flags here, the default is 1, so a failed call reports true; IsSelectClose,
        // IsLottery and IsQQActivity work the same way.
        return UtilMethod<int>(1, "getButtonType") == 1;
    }

    public bool IsSelectClose()
    {
        return UtilMethod<int>(1, "getExitType") == 1;
    }

    public string getBundleIdentifier()
    {
        return UtilMethod<string>("Editor", "getPackname");
    }

    // 是否开启转盘
    public bool IsLottery()
    {
        return UtilMethod<int>(1, "IsLottery") == 1;
    }

    // 是否开启投票
    public bool IsQQActivity()
    {
        return UtilMethod<int>(1, "IsQQActivity") == 1;
    }

    // 是否明显降价
    public bool SalePriceObvious()
    {
        // Inverted test: true only when the reply is 0, so the default 1 gives false.
        return UtilMethod<int>(1, "SalePriceObvious") == 0;
    }
    // 是否使用自定义订单
    public bool CustomOrder()
    {
        return UtilMethod<int>(0, "CustomOrder") == 1;
    }

    public string getGiftNode(int id)
    {
        return UtilMethod<string>(string.Empty, "getPopupEntityData", id);
    }

    public bool exitGameUseChannel()
    {
        // True only on a reply of 1; a failed call yields false.
        bool ret = false;
        try
        {
            ret = UtilMethod<int>(0, "exitGameUseChannel") == 1;
        }
        catch (Exception e)
        {

            ret = false;
        }
        return ret;
    }

    public bool getIsTel()
    {
        bool ret = false;
        try
        {
            ret = UtilMethod<int>(0, "isTel") == 1;
        }
        catch(Exception e)
        {
            ret = false;
        }
        return ret;
    }

    public void moreGame()
    {
        UtilMethod<int>(0, "moreGame");
    }


	public void sendAD(int adId) 
	{
		// 记录发送的是哪个类型的广告
		curSendADIdx = adId;
		// curSendADIdx is set before the native call, so it holds adId even if the call fails.
		UtilMethod<int>(0, "sendAD",adId);
	}

    public void ShowAD(int adID)
    {
        Debug.LogError("sendAD idx = " + adID);
        UtilMethod<int>(0, "ShowAD", adID);
    }

    public int getBuyCodeRecode()
    {
        string returnStr = UtilMethod<string>("0", "getBuyCodeRecode", 0);
        return int.Parse(returnStr);
    }
}
