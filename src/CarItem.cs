/*
 * Drives an oncoming car. It stays still until its second child passes behind the player's z, then
 * moves toward negative z at the speed GenerateMgr gave it in Start. If ChangeLanes was called and
 * tfTrigger also passes the player, the car slides 4 units sideways over half a second, in a
 * direction picked once when it starts moving. physicsHitAgainst frees the rigidbody, throws the
 * car with an impulse and destroys it one second later.
 */
using UnityEngine;

public class CarItem : ObjectItem {
    public CarType cartype;
    public float _speed;
    bool _IsChangeLanes;
    bool _startExcursion;
    Rigidbody _rigidBody;
    Vector3 _playerPos;
    Vector3 _currentpos;
    Vector3 spawnerPos;
    float tragetX;
    public Transform tfTrigger;
    DirectionX dir_x;
    float changeLanesSpeed = 0.5f;
    float SpeedIncrement = 30f;
    float _difference_z = 800f;
    bool isStartMove;
    bool isMidway;
    float speedX = 2f;
    float fProgress;
    bool Lock;
    int random;
    enum DirectionX {
        FarLeft,
        FarRight,
        Normal
    }
    // Use this for initialization
    void Start () {
        _rigidBody=transform.GetComponent<Rigidbody>();
        _speed=GenerateMgr.Instance.GetCurrCarSpeed();
        dir_x=DirectionX.Normal;
        spawnerPos=transform.position;
    }
    Transform TriggerCar;
    // Update is called once per frame
    void Update () {
        if(SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        // Needs at least two children, because child index 1 is the point compared with the
        // player's z.
        TriggerCar=transform.GetChild(1);
        _playerPos=Player.Instance.transform.position;
        if(TriggerCar.position.z<_playerPos.z)
        {
            StartMove();
        }
        if(tfTrigger.position.z<Player.Instance.transform.position.z&&_IsChangeLanes)
        {
            Midway();
        }
        UpdatePosition();
    }
    void StartMove () {
        isStartMove=true;
        // This is always 4 units right of the spawn x, so the sideways slide is always 4 units
        // long, and recomputing it on each call gives the same value.
        tragetX=spawnerPos.x+4;
        // StartMove runs every frame after the trigger passes, so Lock makes the direction and
        // random pick happen only once.
        if(!Lock)
        {
            Lock=true;
            random=Random.Range(0,2);
            // A car spawned exactly at x 8.5 slides left, and one spawned at -8.5 slides right.
            // Any other spawn x uses random: 0 goes left and 1 goes right.
            if(transform.position.x==8.5f)
            {
                dir_x=DirectionX.FarLeft;
            }
            else if(transform.position.x==-8.5f)
            {
                dir_x=DirectionX.FarRight;
            }
        }
    }
    void Midway () {
        isMidway=true;
    }
    void UpdatePosition () {
        if(isStartMove==false)
            return;
        Vector3 currentPosition = transform.position;
        currentPosition.z-=_speed*Time.deltaTime;
        if(isMidway)
        {
            // speedX 2 makes fProgress reach 1 after 0.5 s, and Clamp01 then holds x there. For
            // example, a spawn at x 8.5 ends at 8.5 - 4 = 4.5.
            fProgress+=Time.deltaTime*speedX;
            if(dir_x==DirectionX.FarLeft)
            {
                currentPosition.x=spawnerPos.x-(tragetX-spawnerPos.x)*(Mathf.Clamp01(fProgress));
            }
            else if(dir_x==DirectionX.FarRight)
            {
                currentPosition.x=spawnerPos.x+(tragetX-spawnerPos.x)*(Mathf.Clamp01(fProgress));
            }
            else if(random == 0)
            {
                currentPosition.x=spawnerPos.x-(tragetX-spawnerPos.x)*(Mathf.Clamp01(fProgress));
            }
            else
            {
                currentPosition.x=spawnerPos.x+(tragetX-spawnerPos.x)*(Mathf.Clamp01(fProgress));
            }
        }
        transform.position=currentPosition;
    }
    public void ChangeLanes () {
        _IsChangeLanes=true;
        return;
    }
    public void physicsHitAgainst () {
        _speed=1;
        _rigidBody.constraints=RigidbodyConstraints.None;
        Vector3 direction = (Vector3.up+Vector3.forward+Random.insideUnitSphere).normalized*500;
        _rigidBody.AddForce(direction,ForceMode.Impulse);
        Destroy(gameObject,1);
    }
    protected override void Move ( float speed ) {

    }
}
