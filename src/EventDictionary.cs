using System;
using System.Collections.Generic;

/// <summary>
/// Per-id multicast callbacks, created only through Create.
/// </summary>
public class EventDictionary<ID>
{

    private Dictionary<ID, Action> mBuffer;

    private EventDictionary()
    {
        mBuffer = new Dictionary<ID, Action>();
    }

    /// <summary>
    /// 创建委托事件
    /// </summary>
    /// <returns></returns>
    public static EventDictionary<ID> Create()
    {
        return new EventDictionary<ID>();
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="id"></param>
    /// <param name="act"></param>
    public void RegistEvent(ID id, Action act)
    {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id] += act;
        }
        else
        {
            mBuffer.Add(id, act);
        }
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="id"></param>
    /// <param name="act"></param>
    public void RemoveEvent(ID id, Action act)
    {
        if (mBuffer.ContainsKey(id))
        {
            // When the last handler is removed, the delegate becomes null and the entry is
            // dropped, so Execute never calls a null delegate.
            mBuffer[id] -= act;

            if (mBuffer[id] == null)
            {
                mBuffer.Remove(id);
            }
        }
    }
    /// <summary>
    /// 执行对应事件委托方法
    /// </summary>
    /// <param name="id"></param>
    public void Execute(ID id)
    {
        // An id with no handlers is skipped quietly.
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id]();
        }
    }
}
