/*
 * Moves and turns the player by dragging it with the mouse. Each frame, unless the game is over,
 * it tracks mouse button 0 and, when not dragging, raycasts from cam to find what is under the
 * pointer. A press over an object named "player" drags this transform sideways toward the pointer
 * and turns PlayerMove and FollowMode with mouse movement. Releasing eases both models back to yaw
 * 180 in 0.1 s.
 */
using System.Collections;
using UnityEngine;

public class TouchContrl : MonoBehaviour {
    [Header("转动灵敏度")]
    public float speed;
    [Header("移动速度")]
    public float mvoeSpeed;
    [Header("赛车模型")]
    public GameObject PlayerMove;
    [Header("尾随车")]
    public GameObject FollwoCar;
    [Header("尾随者模型")]
    public GameObject FollowMode;
    [Header("发射射线的摄像机")]
    public Camera cam;
    GameObject player;
    Vector3 screenSpace;
    Vector3 offset;

    bool isDrage;

    bool fire;
    bool fire_down;
    bool fire_prev;
    bool fire_up;
    bool started;

    Vector2 screenInp;
    #region singleton
    public static TouchContrl Instance;
    void Awake () {
        Instance=this;
    }
    #endregion
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        float mosueX = Input.GetAxis("Mouse X");
        if(SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        TouchDetection();
        if(!isDrage)
        {
            // While dragging, player keeps the object hit at the press, so the drag cannot switch
            // targets.
            RayDetection();
        }
        if(fire_down)
        {
            started=true;
            // mouseReference starts at the press point, so RotateCar's first delta is measured
            // from there.
            mouseReference=Input.mousePosition;
        }
        if(fire&&started)
        {
            if(player == null || !player.name.Equals("player"))
                return;
            Move();
            isDrage=true;
        }
        else
        {
            isDrage=false;
        }
        if(fire_up&&player != null&&player.name.Equals("player"))
        {
            RotationHoming(PlayerMove.transform);
            RotationHoming(FollowMode.transform);
        }
        if(fire_up && started)
        {
            started=false;
        }
    }
    void RotationHoming ( Transform trs ) {
        StartCoroutine(_RotationHoming(trs));
    }
    IEnumerator _RotationHoming ( Transform mPlayer ) {
        Quaternion start = mPlayer.transform.localRotation;
        Quaternion end = Quaternion.Euler(0,180,0);
        float moveTimer = 0;
        float movePeriod = 0.1f;
        while (moveTimer<movePeriod) {
            moveTimer+=Time.deltaTime;
            // Lerp clamps t, so after 0.1 s the model sits exactly at yaw 180.
            mPlayer.transform.localRotation=Quaternion.Lerp(start,end,moveTimer/movePeriod);
            yield return null;
        }
    }

    #region 
    //触摸判定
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
    void RayDetection () {
        Ray ray;
        RaycastHit hit;
        ray=cam.ScreenPointToRay(Input.mousePosition);
        if(Physics.Raycast(ray,out hit))
        {
            Debug.DrawLine(ray.origin,hit.point);
            player=hit.collider.gameObject;
            if(player.name.Equals("player"))
            {
                screenSpace=cam.WorldToScreenPoint(transform.position);
                // Keeps this object's screen height and depth, plus its world offset from the
                // pointer. Dragging then moves it only along the screen's x, and the grab point
                // stays under the cursor.
                offset=transform.position-cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,screenSpace.y,screenSpace.z));
            }
        }
    }
    void Move () {
        bool IsMove = false;
        float mosueX = Input.GetAxis("Mouse X");
        // Between -373 and -348 the movement is free. At x of -348 or more, both models start a
        // homing coroutine every frame, and only Mouse X below -0.5 may move the car. Below -373,
        // only Mouse X above 0.5 may move it. Either way, the car can only be dragged back inward.
        if(transform.localPosition.x>=-348||transform.localPosition.x<-373)
        {
            if(transform.localPosition.x>=-348)
            {
                RotationHoming(PlayerMove.transform);
                RotationHoming(FollowMode.transform);
                if(mosueX<-0.5)
                {
                    IsMove=true;
                }
            }
            if(transform.localPosition.x<=-370)
            {
                if(mosueX>0.5)
                {
                    IsMove=true;
                }
            }
        }
        else
        {
            IsMove=true;
        }
        if(IsMove == false)
            return;

        RotateCar();
        Vector3 curScreenSpace = new Vector3(Input.mousePosition.x,screenSpace.y,screenSpace.z);
        Vector3 curpos = cam.ScreenToWorldPoint(curScreenSpace)+offset;
        // Covers a fraction mvoeSpeed × deltaTime of the distance each frame instead of jumping to
        // the pointer.
        transform.position=Vector3.Lerp(transform.position,curpos,mvoeSpeed*Time.deltaTime);
    }

    // 忽略
    Vector2 PositionRecord () {
        // Returns the mouse position clamped to the screen rectangle, for even screen sizes.
        screenInp.x=Mathf.Clamp((Input.mousePosition.x-Screen.width/2)/Screen.width*2.0f,-1.0f,1.0f);
        screenInp.y=Mathf.Clamp(-(Input.mousePosition.y-Screen.height/2)/Screen.height*2.0f,-1.0f,1.0f);
        screenInp.x=(screenInp.x+1.0f)*0.5f;
        screenInp.y=(-screenInp.y+1.0f)*0.5f;
        screenInp.x*=Screen.width;
        screenInp.y*=Screen.height;
        return screenInp;
    }

    Vector3 mouseReference;
    Vector3 mouseOffset;
    Vector3 rotation;
    void RotateCar () {
        mouseOffset=(Input.mousePosition-mouseReference);
        // The yaw rate is (dx + dy) × speed degrees per second, taken from this frame's pixel
        // delta; for example, dx 10, dy -4 and speed 2 give 12. Resetting mouseReference keeps the
        // delta per frame.
        rotation.y=(mouseOffset.x+mouseOffset.y)*speed;
        PlayerMove.transform.Rotate(rotation*Time.deltaTime);
        FollowMode.transform.Rotate(rotation*Time.deltaTime);
        mouseReference=Input.mousePosition;
    }
    #endregion
}
