using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractConfig : ScriptableObject
{
    /// <summary>
    /// true:初始化创建 false： 赋值
    /// </summary>
    private bool isCreate = true;

    /// <summary>
    /// 对外接口
    /// </summary>
    /// <param name="data"></param>
    public void resetData(List<List<string>> data)
    {
        isCreate = true;
        reset(data);
        isCreate = false;
    }
    /// <summary>
    /// 重置数据
    /// </summary>
    /// <param name="data"></param>
    public abstract void reset(List<List<string>> data);
    /// <summary>
    /// 生成数据列表
    /// </summary>
    public abstract void generalList();
    /// <summary>
    /// 初始化数据字典
    /// </summary>
    public abstract void initDict();
}
