using UnityEngine;

/// <summary>
/// 通用UITip新手引导模版
/// </summary>
public class NewUITip : AbstractUIWindow
{
    /// <summary>
    /// Id UIMgr uses to find this tip; ids must be unique, since duplicates after the first are
    /// ignored.
    /// </summary>
    [SerializeField]
    public UITipID uitipid;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
