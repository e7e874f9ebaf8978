using UnityEngine;

/// <summary>
/// 通用Dlg对话框模板
/// </summary>
public class NewUIDlg : AbstractUIWindow
{
    /// <summary>
    /// Id UIMgr uses to find this dialog; ids must be unique, since duplicates after the first are
    /// ignored.
    /// </summary>
    [SerializeField]
    public UIDlgID UIdlgid;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
            
    }
}
