/*
 * Steers the player with horizontal mouse drags. Each frame, unless the game is over, it clamps
 * local x to -369..-350.67 and yaw to 140..220, copying a clamped yaw to FollowMode, then reads
 * mouse button 0. While dragging, pointer movement turns this transform and starts skid marks and
 * the brake sound. A still pointer, or a release, eases both transforms back to yaw 180; on
 * release this happens through 0.4 s coroutines, which the next drag stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlPlayer : MonoBehaviour {
    #region singleton
    public static ControlPlayer Instance;
    void Awake () {
        Instance=this;
    }
    #endregion

    [Header("Follwo模型")]
    public Transform FollowMode;
    [Header("旋转灵敏度")]
    public float TheSensitivity;
    [Header("车痕")]
    public GameObject CarScar;

    bool IsSound = true;

    bool fire;
    bool fire_down;
    bool fire_prev;
    bool fire_up;
    bool started;

    Vector2 start;
    Vector2 end;
    Vector2 _offset;
    Coroutine Playercoroutine;
    Coroutine Followcoroutine;
    float CurrPlayerSpeed;

    private AudioSource BrakeAudio;

    Quaternion RotaEnd = Quaternion.Euler(0,180,0);
    // Use this for initialization
    void Start () {

    }
    private void OnDestroy () {
    }
    // Update is called once per frame
    void Update () {
        if(SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        CurrPlayerSpeed   = Player.Instance.moveSpeed;
        // When x gets clamped, both transforms also ease one step toward yaw 180.
        if(transform.localPosition.x>-350.67f)
        {
            transform.localPosition=new Vector3(-350.67f,transform.localPosition.y,transform.localPosition.z);
            _RotationHoming(transform);
            _RotationHoming(FollowMode);
        }
        if(transform.localPosition.x<-369)
        {
            transform.localPosition=new Vector3(-369,transform.localPosition.y,transform.localPosition.z);
            _RotationHoming(transform);
            _RotationHoming(FollowMode);
        }

        //限制y的角度
        if(transform.localEulerAngles.y<140)
        {
            // FollowMode gets the same yaw, so the two models stay aligned at the limit.
            transform.localEulerAngles=new Vector3(0,140,0);
            FollowMode.localEulerAngles=new Vector3(0,140,0);
        }
        if(transform.localEulerAngles.y>220)
        {
            transform.localEulerAngles=new Vector3(0,220,0);
            FollowMode.localEulerAngles=new Vector3(0,220,0);
        }
        Control();
    }

    #region 
    void Control () {
        TouchDetection();
        if(fire_down)
        {
            started=true;
            // start and end both begin at the press point, so the first held frame sees no
            // movement. previousPosition also starts there for RotateCar.
            start=currentVector();
            end=currentVector();
            previousPosition=Input.mousePosition;
        }
        if(fire&&started)
        {
            // Stops homing coroutines left over from an earlier release, so they cannot override
            // the new drag.
            if(Playercoroutine != null)
            {
                StopCoroutine(Playercoroutine);
                StopCoroutine(Followcoroutine);
            }

            start = currentVector();
            // end holds the previous frame's pointer, so _offset.x is how many pixels the pointer
            // moved left since then. Motion of at least 0.05 px in either direction counts as
            // steering.
            _offset=end-start;
            if(_offset.x>=0.05f || _offset.x<=-0.05f)
            {
                CarScar.SetActive(true);
                StartSound();
                RotateCar();
            }
            else
            {
                EndSound();
                CarScar.SetActive(false);
                _RotationHoming(transform);
                _RotationHoming(FollowMode);
            }
            end=currentVector();
        }
        if(fire_up)
        {
            EndSound();
            CarScar.SetActive(false);
            // The coroutine handles are kept so the next drag can stop these glides.
            Playercoroutine = StartCoroutine(_rotationHoming(transform));
            Followcoroutine	= StartCoroutine(_rotationHoming(FollowMode));
        }
        if(fire_up && started)
        {
            started=false;
        }
    }
    void TouchDetection () {
        fire_down=false;
        fire_up=false;
        fire=Input.GetMouseButton(0);
        if(fire&&!fire_prev)
        {
            fire_down=true;
        }

        if(!fire&&fire_prev)
        {
            fire_up=true;
        }
        fire_prev=fire;
    }
    //开启刹车声音
    void StartSound () {
        // IsSound is true while no brake sound has been requested. It makes StartSound ask for the
        // sound only once per steering run, until EndSound sets it back.
        if(IsSound)
        {
            IsSound=false;
            if(BrakeAudio == null)
            {
                BrakeAudio= SoundSys.Instance.PlayBrake();
            }
            else if(!BrakeAudio.isPlaying)
            {
                BrakeAudio= SoundSys.Instance.PlayBrake();
            }
        }
    }
    //关闭刹车声音
    void EndSound () {
        if(!IsSound)
        {
            BrakeAudio.Stop();
            IsSound=true;
        }
    }

    Vector3 previousPosition;
    Vector3 offset;
    //旋转player
    void RotateCar () {
        if(Input.GetMouseButton(0))
        {
            offset=(Input.mousePosition-previousPosition);
            previousPosition=Input.mousePosition;
            // Each frame the yaw changes by pointer pixels × deltaTime × TheSensitivity / player
            // speed, so a faster player turns less. For example, 20 px, 0.02 s, sensitivity 100
            // and speed 50 give 0.8 degrees.
            transform.localEulerAngles=new Vector3(0,transform.localEulerAngles.y+offset.x*Time.deltaTime*(TheSensitivity/CurrPlayerSpeed),0);
        }
    }
    /// <summary>
    /// 过滤转向动画
    /// </summary>
    /// <param name="trs">外部传入旋转目标对象</param>
    IEnumerator _rotationHoming ( Transform trs ) {
        // Lerps from the rotation captured here with t = elapsed / 0.4. Quaternion.Lerp clamps t,
        // so the last frame lands exactly on RotaEnd.
        Quaternion RotaStart = trs.transform.localRotation;
        float moveTimer = 0;
        float movePeriod = 0.4f;
        while (moveTimer<movePeriod) {
            moveTimer+=Time.deltaTime;

            trs.transform.localRotation=Quaternion.Lerp(RotaStart,RotaEnd,moveTimer/movePeriod);
            yield return null;
        }
    }
    void _RotationHoming ( Transform trs ) {
        Quaternion RotaStart = trs.transform.localRotation;
        // Covers a fraction deltaTime × 8 of the remaining angle, about 0.13 at 60 fps, so
        // repeated calls approach yaw 180 gradually.
        trs.transform.localRotation=Quaternion.Lerp(RotaStart,RotaEnd,Time.deltaTime*8);
    }
    Vector2 currentVector () {
        Vector2 screenInp;
        // Maps to -1..1, clamps, and maps back to pixels, so for even screen sizes the result is
        // the mouse position clamped to the screen. For example, width 1000 and x 1200 give 1000.
        screenInp.x=Mathf.Clamp((Input.mousePosition.x-Screen.width/2)/Screen.width*2.0f,-1.0f,1.0f);
        screenInp.y=Mathf.Clamp(-(Input.mousePosition.y-Screen.height/2)/Screen.height*2.0f,-1.0f,1.0f);
        screenInp.x=(screenInp.x+1.0f)*0.5f;
        screenInp.y=(-screenInp.y+1.0f)*0.5f;
        screenInp.x*=Screen.width;
        screenInp.y*=Screen.height;
        return screenInp;
    }
    #endregion
}
