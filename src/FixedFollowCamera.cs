/*
 * Smoothly follows a target on each axis that is not frozen. Start adds MoveX, MoveY and MoveZ to
 * JudgePosition for the unfrozen axes. LateUpdate runs that delegate after other updates have
 * moved the target; each method SmoothDamps one component of oldPosition toward target plus
 * offset, and the result is then written back. offset and startPosition stay zero until
 * StartGameInitPos records them.
 */
using UnityEngine;
public delegate void UpdatePosition();    //声明一个委托
public class FixedFollowCamera : MonoBehaviour {


    /// <summary>
    /// 摄像机跟随平滑时间
    /// </summary>
    public float smoothTime = 0.3F;
    /// <summary>
    /// 跟随目标
    /// </summary>
    public Transform target;
    /// <summary>
    /// 冻结x轴
    /// </summary>
    public bool freazeX;
    /// <summary>
    /// 冻结y轴
    /// </summary>
    public bool freazeY;
    /// <summary>
    /// 冻结z轴
    /// </summary>
    public bool freazeZ;


    private float xVelocity;
    private float yVelocity;
    private float zVelocity;
    private Vector3 offset;
    private Vector3 oldPosition;

    private Vector3 startPosition;

    private UpdatePosition JudgePosition;

    #region singleton
    /// <summary>
    /// 单例
    /// </summary>
    public static FixedFollowCamera Instance;
    void Awake () {
        Instance=this;
    }
    #endregion
    // Use this for initialization
    void Start () {
        //初始化后，编辑信息到委托去
        if(!freazeX)
        {
            JudgePosition += MoveX;
        }
        if(!freazeY)
        {
            JudgePosition += MoveY;
        }
        if(!freazeZ)
        {
            JudgePosition += MoveZ;
        }
    }
    /// <summary>
    /// LateUpdate
    /// </summary>
    void LateUpdate () {
        if(SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        // Frozen axes keep their value because oldPosition starts as the current position.
        oldPosition=transform.position;

        JudgePosition();
        transform.position=oldPosition;
    }
    void MoveX () {
        // xVelocity carries SmoothDamp's speed between frames, and smoothTime sets roughly how
        // long catching up takes.
        oldPosition.x=Mathf.SmoothDamp(transform.position.x,target.position.x+offset.x,ref xVelocity,smoothTime);
    }
    void MoveY () {
        oldPosition.y=Mathf.SmoothDamp(transform.position.y,target.position.y+offset.y,ref yVelocity,smoothTime);
    }
    void MoveZ () {
        oldPosition.z=Mathf.SmoothDamp(transform.position.z,target.position.z+offset.z,ref zVelocity,smoothTime);
    }
    /// <summary>
    /// 重置相机位置
    /// </summary>
    public void ResetPosition () {
        transform.position=startPosition;
    }
    public void StartGameInitPos () {
        startPosition=transform.position;
        // Stores the present gap to the target so that following keeps this framing.
        offset=transform.position-target.position;
    }
}
