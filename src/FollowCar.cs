/*
 * Makes the rear car react when the player hits it. A first BeHit opens a 2 s window. In that
 * window the car eases toward negative local z for 0.5 s, eases back for 1.5 s, then snaps to its
 * starting z. A second hit inside the window kills the player, cancels the coroutines and pushes
 * the car 3 units along +z. Hits within 0.05 s of a first hit are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowCar : MonoBehaviour {
    [Header("轻微移动")]
    public float slight;
    float mSpeed = 5f;



    #region 单例

    public static FollowCar Instance;
    void Awake () {
        Instance=this;
    }
    #endregion
    enum Direction {
        Front,
        Back,
    }
    // Use this for initialization
    void Start () {
        TheImpactTime=false;
        // Init_z is the home z that moveMode and FllowCarReset return to.
        Init_z=transform.localPosition.z;
    }

    // Update is called once per frame
    void Update () {
        if(SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        if(TheImpactTime)
        {
            followMove(direction);
        }
    }

    float Init_z;
    bool TheImpactTime;
    bool contactInterval;
    /// <summary>
    ///  被玩家撞到
    /// </summary>
    public void BeHit ( bool immediatelyDie = false ) {
        //在碰撞间隔期间不能再次被撞
        if(contactInterval)
        {
            return;
        }
        //跟随中再次碰撞则执行
        if(TheImpactTime)
        {
            Debug.Log("角色die之后");
            TheImpactTime=false;
            // This also cancels moveMode, so the car does not snap back to Init_z; FllowCarReset
            // restores it.
            StopAllCoroutines();
            Player.Instance.Die();
            Vector3 pushedPos = transform.localPosition;
            pushedPos.z+=3;
            transform.localPosition=pushedPos;

        }
        else
        {
            StartCoroutine(FollowingTheTime());
            StartCoroutine(TouchInterval());
        }
    }

    Direction direction;
    Vector3 pos_z;
    //跟随移动
    void followMove ( Direction Dir ) {
        Vector3 fram = transform.localPosition;
        if(Dir == Direction.Front)
        {
            fram.z-=slight;
            // Lerping toward a point slight units ahead moves slight × deltaTime × 8 per frame,
            // for example about 0.13 with slight 1 at 60 fps. The way back uses factor 2, so it is
            // four times slower.
            transform.localPosition=Vector3.Lerp(transform.localPosition,fram,Time.deltaTime*8);
        }
        else
        {
            fram.z+=slight;
            transform.localPosition=Vector3.Lerp(transform.localPosition,fram,Time.deltaTime*2);
        }
    }

    //跟随时间
    IEnumerator FollowingTheTime () {
        TheImpactTime=true;
        StartCoroutine(moveMode());
        yield return new WaitForSeconds(2);
        TheImpactTime=false;
        StopCoroutine(FollowingTheTime());
    }

    /// <summary>
    /// 控制按着一定间隔发生碰撞
    /// </summary>
    IEnumerator TouchInterval () {
        contactInterval=true;
        yield return new WaitForSeconds(0.05f);
        contactInterval=false;
    }
    //移动模式,移动之后回到原来位置
    IEnumerator moveMode () {
        direction=Direction.Front;
        yield return new WaitForSeconds(0.5f);
        direction=Direction.Back;
        yield return new WaitForSeconds(1.5f);
        transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,Init_z);
    }
    public void FllowCarReset () {
        transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,Init_z);
    }
}
