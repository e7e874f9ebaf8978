/*
 * Moves the chasing car behind the player. Each frame, unless the game is over, it copies the
 * player's speed and rotation, moves backward along its own forward axis at that speed, and clamps
 * local x to -369..-350.67. A first PlayerStrike starts a speed cycle, and a second strike before
 * that cycle ends calls DieReset, so the player dies. A strike within 0.05 s of the previous one
 * is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//追尾者
public class Follow : MonoBehaviour {
    #region singleton
    public static Follow Instance;
    void Awake () {
        Instance=this;
    }
    #endregion
    [Header("当前位置")]
    public Transform FollowCurrentPos;

    //玩家加速时间
    float timeRule = 1f;
    //玩家当前速度
    float moveSpeed;
    //加速度
    float addSpeed = 4f;
    //加速计时器
    float addtime;
    //停留时间
    float lingertime = 1f;
    //是否在进行中
    bool IsUnderway = false;
    //碰撞间隔
    bool contactInterval = false;
    //追尾车速度状态
    SpeedState speedstate = SpeedState.speedAdd;
    //追尾车加速状态
    FollowSpeedTime followtime;
    //追尾速度状态
    private enum SpeedState
    {
        speedAdd,
        speedSub,
        normal
    }
    //追尾加速状态
    enum FollowSpeedTime
    {
        begin,
        Idle,
    }
    //追尾者当前位置
    Vector3 currentPos;

    //碰撞间隔携程
    Coroutine IntervalCoroutine;
    // Use this for initialization
    void Start () {
        followtime=FollowSpeedTime.Idle;
    }

    // Update is called once per frame
    void Update () {
        if(SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        // moveSpeed is overwritten from the player every frame, so SpeedUpTime's plus or minus 4
        // changes only this frame's speed.
        moveSpeed=Player.Instance.moveSpeed;
        transform.localEulerAngles=Player.Instance.transform.localEulerAngles;
        //加速计时
        if(followtime == FollowSpeedTime.begin)
        {
            SpeedUpTime();
        }
        transform.Translate(-Vector3.forward*Time.deltaTime*moveSpeed,Space.Self);
        Astrict();
    }

    //追尾车加速
    public void SpeedUpTime () {
        // One addtime counter times every phase and is zeroed at each change: speedAdd lasts 1 s,
        // normal lasts 1 s, then speedSub lasts 1 s. After that the cycle ends Idle, ready to
        // start again with speedAdd.
        addtime+=Time.deltaTime;
        //加速状态执行
        if(speedstate == SpeedState.speedAdd)
        {
            moveSpeed+=addSpeed;
            if(addtime >= timeRule)
            {
                speedstate=SpeedState.normal;
                addtime=0;
            }
        }
        //减速状态执行
        else if(speedstate == SpeedState.speedSub)
        {
            moveSpeed-=addSpeed;

            if(addtime >= timeRule)
            {
                speedstate=SpeedState.speedAdd;
                addtime=0;
                followtime=FollowSpeedTime.Idle;
                IsUnderway=false;
            }
        }

        else if(addtime>=lingertime)
        {
            speedstate=SpeedState.speedSub;
            addtime=0;
        }
    }

    public void PlayerStrike () {
        if(contactInterval)
        {
            return;
        }
        contactInterval=true;
        IntervalCoroutine=StartCoroutine(TouchInterval());
        // IsUnderway stays true until the speed cycle ends, and it decides whether this hit starts
        // a cycle or kills the player.
        if(!IsUnderway)
        {
            IsUnderway=true;
            followtime=FollowSpeedTime.begin;
        }
        else
        {
            DieReset();
        }
    }

    public void DieReset () {
        if(IntervalCoroutine != null)
        {
            StopCoroutine(IntervalCoroutine);
        }
        // Clears the debounce and cycle flags but not speedstate or addtime; RecoverFollow resets
        // those.
        contactInterval = false;
        IsUnderway=false;
        Player.Instance.Die();
    }

    void Astrict () {
        if(transform.localPosition.x>-350.67f)
        {
            transform.localPosition=new Vector3(-350.67f,transform.localPosition.y,transform.localPosition.z);
        }
        if(transform.localPosition.x<-369)
        {
            transform.localPosition=new Vector3(-369,transform.localPosition.y,transform.localPosition.z);
        }
    }
    IEnumerator TouchInterval () {
        yield return new WaitForSeconds(0.05f);
        contactInterval = false;
    }
    public void RecoverFollow () {
        //测试用时，更改状态
        speedstate=SpeedState.speedAdd;
        followtime=FollowSpeedTime.Idle;
        IsUnderway=false;
        addtime=0;
        // Puts the chaser back at FollowCurrentPos, facing yaw 180, with the cycle reset to its
        // start.
        transform.position=FollowCurrentPos.position;
        transform.localEulerAngles=new Vector3(0,180,0);
    }
}
