/*
 * Stores player progress in PlayerPrefs through a lazily created singleton. Single integers are
 * kept under the key constants, and lists of integers are packed into one comma-terminated string
 * per key. The string SetData appends a value only when the list parsed by the two-argument
 * GetData does not already hold it, so a list written this way has no repeated values.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 把数据存入本地
/// </summary>
public class DataSave
{

    static DataSave _instance;

    // 本次里程
    public const string KEY_kILOMETRE = "KEY_kILOMETRE";

    // 本次星星
    public const string KEY_STAR = "KEY_STAR";


    //地图解锁数量
    public const string KEY_MAPAMOUNT = "KEY_MAPAMOUNT";

    //或许玩家最近游玩的地图
    public const string KEY_CURRENTGAMEMAP = "KEY_CURRENTGAMEMAP";

    /// <summary>
    /// Created on first access; every later access returns that same object.
    /// </summary>
    public static DataSave Instance
    {
        get
        {
            if (_instance == null)
                _instance = new DataSave();
            return _instance;
        }
    }

    /// <summary>
    /// 传入保存在本地的KEY 获取对应数据
    /// </summary>
    /// <param name="key">key.</param>
    public int GetData(string key)
    {
        // PlayerPrefs returns 0 for a key that has never been set.
        return PlayerPrefs.GetInt(key);
    }


    /// <summary>
    /// 传入保存在本地的key
    /// </summary>
    /// <param name="key">key。</param>
    /// <param name="value">Value.</param>
    public void SetData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    ///  通过切割字符串 存入本地
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public void SetData(string key, string value)
    {
        string getStr = PlayerPrefs.GetString(key);
        // Convert.ToInt32 throws FormatException for a value that is not an integer string, and it
        // does so before anything is written.
        int getvalue = Convert.ToInt32(value);


        List<int> ListTem = GetData(key, "str");
        for (int i = 0; i < ListTem.Count; i++)
        {
            // A repeated value is logged as an error and nothing is stored.
            if (ListTem[i] == getvalue)
            {
                Debug.LogError("已添加相同的value");
                return;
            }
        }

        if (getStr.Equals(string.Empty) || getStr == null)
        {
            // Each entry ends with a comma, so storing "2" under an existing "0,1," gives
            // "0,1,2,".
            PlayerPrefs.SetString(key, value + ",");
        }
        else
        {
            PlayerPrefs.SetString(key, getStr + value + ",");
        }
    }

    /// <summary>
    /// 传入保存在本地的KEY值 解析字符串 拿到数据列表
    /// </summary>
    /// <returns>数据列表</returns>
    public List<int> GetData(string key, string not)
    {
        List<int> temData = new List<int>();

        string getStr = PlayerPrefs.GetString(key);
        // RemoveEmptyEntries drops the empty piece after the trailing comma. So "0,1," parses to
        // [0, 1], and a key that was never set gives an empty list.
        string[] arrgetStr = getStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        int value;
        for (int i = 0; i < arrgetStr.Length; i++)
        {
            value = Convert.ToInt32(arrgetStr[i]);
            temData.Add(value);
        }
        return temData;
    }

}
