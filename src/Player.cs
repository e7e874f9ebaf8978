/*
 * Drives the player car: it moves forward every frame, speeds up with distance, reacts to trigger
 * contacts by tag, and handles death and revival. StartGame, raised through SceneMgr, loads
 * per-map speed settings. Collisions raise onStrike, which records the position that PlayerReset
 * later restores. A speed-up pickup adds 100 to speed for three seconds, and distance increments
 * earned meanwhile are banked and applied afterwards. Effects are toggled through the
 * SpecialEffects array, indexed by the Effects enum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken Player.
    /// </summary>
    public static Player Instance;

    [Header("主角车")]
    public GameObject[] PlayerCarArray;

    [Header("初始速度")]
    public float moveSpeed;

    [Header("相隔距离")]
    public float DisAddSpeed;

    [Header("递增")]
    public int AddValue;

    [Header("PlayerModel")]
    public GameObject Modle;

    [Header("FollowGame")]
    public GameObject follow;

    [Header("粒子特效")]
    public GameObject[] SpecialEffects;

    private Rigidbody rigidBody;

    private bool IsStarEat;

    private bool invincible;

    //是否能拾取道具
    bool IsEatbuff = true;

    //是否能增加速度
    bool IsAddvalue = true;

    PlayerInfo info;

    /// <summary>
    /// 当前速度
    /// </summary>
    private float currentSpeed;


    /// <summary>
    /// 当前累加速度
    /// </summary>
    float currentAddvalue;

    /// <summary>
    /// 死亡地址
    /// </summary>
    Vector3 DiePos;

    /// <summary>
    /// 加速协程
    /// </summary>
    Coroutine SpeedUpCorou;

    BoxCollider box;

    /// <summary>
    /// 分数
    /// </summary>
    private int star;

    MomentSpeedUp up;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        up = MomentSpeedUp.off;
        rigidBody = transform.GetComponent<Rigidbody>();
        box = transform.GetComponent<BoxCollider>();
        SceneMgr.Instance.onStartGame += StartGame;
        SceneMgr.Instance.onStrike += CollideEvent;
    }

    void Update()
    {
        if (SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        // Moves along local -z; with the 180-degree yaw that PlayerReset sets, this points along
        // the parent's +z axis.
        transform.Translate(-Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        SpeedGraduallyQuicken();
    }
    #region 监听

    private void StartGame()
    {
        Debug.Log("进来player");
        follow.SetActive(true);
        ShowSpecialEffects(Effects.playingJet, true);
        // The map enum's integer value selects the PlayerInfo entry, and its values replace the
        // Inspector settings.
        info = PlayerData.Instance.GetPlayerInfo((int)SceneMgr.Instance.GetCurrentLevelMap());
        moveSpeed = info.InitSpeed;
        DisAddSpeed = info.DisAddSpeed;
        AddValue = info.AddValue;
    }

    #endregion

    #region 道具拾取
    /// <summary>
    /// 碰撞监听
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Ordinary"))
        {
            // onStrike fires before the car reacts, so CollideEvent stores DiePos at the point of
            // contact.
            SceneMgr.Instance.onStrike();
            other.gameObject.GetComponent<CarItem>().physicsHitAgainst();
            Follow.Instance.PlayerStrike();
        }
        else if (other.gameObject.tag.Equals("Barrier") || other.gameObject.tag.Equals("Tank"))
        {
            SceneMgr.Instance.onStrike();
            Follow.Instance.DieReset();
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag.Equals("Star"))
        {
            // The EatStar gate counts at most one star per 0.2 seconds; a star touched inside that
            // window is neither counted nor destroyed.
            if (!IsStarEat)
            {
                IsStarEat = true;
                StartCoroutine(EatStar());
                //展示星星
                StarMgr.Instance.StartUIShow();
                star++;
                SceneData.Instance.RecordCurrentStarNUm(star);
                SoundSys.Instance.PlaySound(SoundType.StarClip);
                Destroy(other.gameObject);
            }
        }
        else if (other.gameObject.tag.Equals("SpeedUp"))
        {
            // A second pickup during a boost is destroyed without extending or stacking the boost.
            if (up == MomentSpeedUp.off)
            {
                up = MomentSpeedUp.on;
                SoundSys.Instance.PlaySound(SoundType.SpeedUpClip);
                SpeedUpCorou = StartCoroutine(SpeedUpCoroutines());
            }
            Destroy(other.gameObject);
        }
    }

    public void Die()
    {
        // A running boost, or the two seconds of invincibility after a reset, makes the player
        // immune.
        if (up == MomentSpeedUp.off && !invincible)
        {
            // This stops every coroutine on this component, including a running boost before it
            // can restore speed, so the star and speed-up gates that their coroutines reopen are
            // opened here.
            StopAllCoroutines();
            IsStarEat = false;
            IsAddvalue = true;
            SoundSys.Instance.PlaySound(SoundType.crashClip);
            // Speed is saved before it is zeroed so that PlayerReset can resume at it.
            currentSpeed = moveSpeed;
            moveSpeed = 0;
            if (SpeedUpCorou != null)
            {
                StopCoroutine(SpeedUpCorou);
            }
            StartCoroutine(DieCon());
            PlayingWindow.Instance.Over();
            M_Camera.Instance.Showparticle(false);
            ControlPlayer.Instance.CarScar.SetActive(false);
            ShowSpecialEffects(Effects.playingJet, false);
            ShowSpecialEffects(Effects.SpeedUp, false);
            ShowSpecialEffects(Effects.SpeedUpJet, false);
            Modle.SetActive(false);
            box.enabled = false;
        }
    }

    /// <summary>
    /// 死亡效果释放
    /// </summary>
    IEnumerator DieCon()
    {
        ShowSpecialEffects(Effects.Die, true);
        yield return new WaitForSeconds(0.8f);
        ShowSpecialEffects(Effects.Die, false);
    }
    /// <summary>
    /// 加速
    /// </summary>
    private IEnumerator SpeedUpCoroutines()
    {
        //播放加速特效
        ShowSpecialEffects(Effects.SpeedUp, true);

        ShowSpecialEffects(Effects.SpeedUpJet, true);

        ShowSpecialEffects(Effects.playingJet, false);
        M_Camera.Instance.Showparticle(true);

        float recordSpeed = moveSpeed;
        //记录当前速度
        currentSpeed = moveSpeed;
        // Example: at speed 50 the boost runs at 150 for three seconds; if an increment of 5 was
        // banked meanwhile, speed returns to 55.
        moveSpeed += 100;
        yield return new WaitForSeconds(3f);
        M_Camera.Instance.Showparticle(false);
        ShowSpecialEffects(Effects.SpeedUp, false);
        ShowSpecialEffects(Effects.SpeedUpJet, false);
        ShowSpecialEffects(Effects.playingJet, true);
        moveSpeed = currentSpeed;

        moveSpeed += currentAddvalue;

        currentAddvalue = 0;
        currentSpeed = moveSpeed;
        up = MomentSpeedUp.off;
    }
    #endregion

    /// <summary>
    /// 玩家重置
    /// </summary>
    public void PlayerReset()
    {
        Debug.Log("player mode set");
        ShowSpecialEffects(Effects.playingJet, true);
        Modle.SetActive(true);
        box.enabled = true;
        invincible = true;
        StartCoroutine(InvincibleTime());
        // Resumes at the speed saved in Die and puts the car back where onStrike recorded it.
        moveSpeed = currentSpeed;
        transform.localPosition = DiePos;
        transform.localEulerAngles = new Vector3(0, 180, 0);
    }

    private IEnumerator InvincibleTime()
    {
        yield return new WaitForSeconds(2);
        invincible = false;
    }

    
    /// <summary>
    /// 渐渐加速
    /// </summary>
    public void SpeedGraduallyQuicken()
    {
        int dis =SceneData.Instance.GetCurrentData().currentKilometre;

        // A zero interval is skipped, and so is kilometre 0, which is a multiple of every
        // interval.
        if (DisAddSpeed == 0 || dis == 0)
        {
            return;
        }

        // Example: with DisAddSpeed 5, kilometres 5, 10 and 15 each add AddValue. The IsAddvalue
        // gate, reopened by Activity after 0.4 seconds, limits this to one addition per 0.4
        // seconds while the count stays on that kilometre.
        if (dis % DisAddSpeed == 0 && IsAddvalue)
        {
            IsAddvalue = false;
            if (up == MomentSpeedUp.off)
            {
                moveSpeed += AddValue;
                currentSpeed = moveSpeed;
            }
            else
            {
                // During a boost the increment is banked in currentAddvalue and added when
                // SpeedUpCoroutines ends.
                currentAddvalue += AddValue;
            }
            StartCoroutine(Activity());
        }
    }

    IEnumerator Activity()
    {
        yield return new WaitForSeconds(0.4f);
        IsAddvalue = true;
    }

    IEnumerator EatStar()
    {
        yield return new WaitForSeconds(0.2f);
        IsStarEat = false;
    }

    private void CollideEvent()
    {
        DiePos = transform.localPosition;
    }

    public void ShowSpecialEffects(Effects value, bool activity)
    {
        if (activity)
        {
            // The enum's integer value is the array index, so SpecialEffects must follow the order
            // of Effects: SpeedUp, Die, playingJet, SpeedUpJet.
            SpecialEffects[(int)value].SetActive(true);
        }
        else
        {
            SpecialEffects[(int)value].SetActive(false);
        }
    }

    /// <summary>
    /// 更换跑车
    /// </summary>
    public void SwitchPlayerCar(int Index)
    {
        // Replaces the model with a new instance of the chosen prefab, parented to the player at
        // its origin.
        Destroy(Modle);
        Modle = PlayerCarArray[Index];
        Modle = Instantiate(Modle);
        Modle.transform.parent = transform;
        Modle.transform.localPosition = Vector3.zero;
    }
}

/// <summary>
/// Order matters: each member's value indexes Player.SpecialEffects.
/// </summary>
public enum Effects
{
    SpeedUp,
    Die,
    playingJet,
    SpeedUpJet
}
