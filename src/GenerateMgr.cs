/*
 * Spawns items onto a track. Each RoadSignal call places a random number of speed-ups, stars,
 * barriers or current-map cars at random lane positions under the given track node, using per-map
 * percent values rolled as integers from 1 to 100. Start gathers the six city car lists into
 * GameCar, indexed by (int)MapType, so their order must follow MapType. StartGameInit must run
 * after Start and before RoadSignal: it reads the current map from SceneMgr, loads that map's
 * values through LeveLConfig and selects the car list.
 */
using System.Collections.Generic;
using UnityEngine;


public class GenerateMgr : MonoBehaviour
{
    [Header("赛道里的生产坐标")]
    public Vector3[] GeneratePositionArray;

    [Header("广州车辆")]
    public List<GameObject> GuangZhouGameCar;

    [Header("深圳车辆")]
    public List<GameObject> ShenZhengGameCar;

    [Header("成都车辆")]
    public List<GameObject> ChengDuGameCar;

    [Header("重庆车辆")]
    public List<GameObject> ChongQinGameCar;

    [Header("上海车辆")]
    public List<GameObject> ShangHaiGameCar;

    [Header("北京车辆")]
    public List<GameObject> BeiJingGameCar;


    [Header("障碍物种类")]
    public List<GameObject> GameBarrier;

    [Header("tanke")]
    public GameObject Tank;

    [Header("星星")]
    public List<GameObject> Star;

    [Header("加速buff")]
    public List<GameObject> SpeedUp;

    [Header("每一辆车的速度")]
    public float SpeedCar;

    [Header("最大生成数")]
    public int maxManufactureNumber;

    [Header("最小生成数")]
    public int mainManufactureNumber;

    [Header("变道几率")]
    public int DeflectionProbability;

    [Header("同步出现几率")]
    public int SynchronizationProbability;

    [Header("车随机率")]
    public int CarPossibility;
    [Header("障碍物随机率")]
    public int BarrierPossibility;
    [Header("星星随机率")]
    public int StarPossibility;
    [Header("加速buff几率")]
    public int SpeedUpPossibility;

    public static GenerateMgr Instance;
    List<List<GameObject>> GameCar; 
    int carProduceWait;
    Vector3 randomPos;
    Vector3 LastManufacture;
    float Last_z;
    List<GameObject> CurrSelectiveCarList;
    GenerateInfo _generateinfo;
    bool _Synchronization;
    Hold _hold;
    MapType _CurrentLevelMap;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameCar = new List<List<GameObject>>();
        GameCar.Add(GuangZhouGameCar);
        GameCar.Add(ShenZhengGameCar);
        GameCar.Add(ChengDuGameCar);
        GameCar.Add(ChongQinGameCar);
        GameCar.Add(ShangHaiGameCar);
        GameCar.Add(BeiJingGameCar);

    }
    /// <summary>
    /// Adding Tank changes the inspector list itself, so each call with Hold.Have appends one more
    /// Tank entry and raises its share in InstanceGameobj's uniform pick.
    /// </summary>
    public void StartGameInit() {
        _CurrentLevelMap = SceneMgr.Instance.GetCurrentLevelMap();
        LeveLConfig();
        if (_hold == Hold.Have)
        {
            GameCar[(int)_CurrentLevelMap].Add(Tank);
        }
        CurrSelectiveCarList = GameCar[(int)_CurrentLevelMap];
    }


    public List<GameObject> RoadSignal(GameObject Track)
    {
        // Random.Range with ints excludes the maximum, so Minim 3 and Max 6 give 3, 4 or 5
        // iterations.
        carProduceWait = UnityEngine.Random.Range(mainManufactureNumber, maxManufactureNumber);
        List<GameObject> CarList = new List<GameObject>();
        for (int i = 0; i < carProduceWait; i++)
        {
            SynchronizationCar();
            // A paired iteration adds two objects, so the list can hold more entries than
            // carProduceWait. Entries may also be null when OutputProbability's roll matched no
            // category.
            if (_Synchronization)
            {
                GameObject[] games = new GameObject[2];
                for (var z = 0; z < games.Length; z++)
                {
                    games[z] = OutputProbability(Ranposition(_Synchronization), Track);
                }
                CarList.Add(games[0]);
                CarList.Add(games[1]);
                CarSynchronization(games);
                // Clearing the flag here is needed because SynchronizationCar only ever sets it.
                _Synchronization = false;
            }
            else
            {
                GameObject game = OutputProbability(Ranposition(), Track);
                CarList.Add(game);
                CarorBitalTransfer(game);
            }
            
        }
        return CarList;

    }


    /// <summary>
    /// Picks a random lane from GeneratePositionArray and an integer z from 20 to 79. The pick is
    /// kept only if it differs from the last accepted position and its z is more than 5 away from
    /// Last_z; otherwise the method calls itself again. The call that accepts writes the randomPos
    /// field, so the outer call returns that value. Example: with Last_z 50, z 53 is rejected and z
    /// 58 is accepted.
    /// </summary>
    Vector3 Ranposition(bool synchronization = false)
    {
        int Seed = -1;
        int laneIndex = UnityEngine.Random.Range(0, GeneratePositionArray.Length);
        randomPos = GeneratePositionArray[laneIndex];
        randomPos.z = UnityEngine.Random.Range(20, 80);
        float zDifference = randomPos.z - Last_z;
        if (LastManufacture != randomPos)
        {
            if (zDifference > 5 || zDifference < (-5))
            {
                // In paired mode x follows the previous object's x: 4.5 becomes 0 or 8.5, -4.5
                // becomes 0 or -8.5, 0 becomes 4.5 or -4.5, and ±8.5 becomes ±4.5. Any other
                // previous x keeps the lane's x. The pair is spawned back to back, so the second
                // object is placed beside the first.
                if (synchronization)
                {
                    Seed = UnityEngine.Random.Range(0, 2);
                    if (LastManufacture.x == 4.5)
                    {
                        randomPos.x = Seed == 0 ? 0f : 8.5f;
                    }
                    else if (LastManufacture.x == (-4.5f))
                    {
                        randomPos.x = Seed == 0 ? 0f : (-8.5f);
                    }
                    else if (LastManufacture.x == 0f)
                    {
                        randomPos.x = Seed == 0 ? 4.5f : (-4.5f);
                    }
                    else if (LastManufacture.x == 8.5f)
                    {
                        randomPos.x = 4.5f;
                    }
                    else if (LastManufacture.x == -8.5f)
                    {
                        randomPos.x = -4.5f;
                    }
                }

                if (zDifference <5 && zDifference > (-5))
                {
                    Debug.Log("没有生效");
                }
                Last_z = randomPos.z;
                LastManufacture = randomPos;
                return randomPos;
            }
        }
        Ranposition(synchronization);
        return randomPos;

    }

    public float GetCurrCarSpeed()
    {
        return SpeedCar;
    }

    /// <summary>
    /// Thresholds are checked in order as cumulative upper bounds. With SpeedUp 10, Star 30,
    /// Barrier 60 and Car 100, rolls 1-10 give a speed-up, 11-30 a star, 31-60 a barrier and 61-100
    /// a car. A roll above CarPossibility spawns nothing and returns null.
    /// </summary>
    GameObject OutputProbability(Vector3 targetPosition, GameObject FatherNode)
    {
        GameObject Out_plus = null;
        int Probability = UnityEngine.Random.Range(1, 101);

            if (Probability <= SpeedUpPossibility)
            {
                Out_plus = InstanceGameobj(targetPosition, SpeedUp, FatherNode);
            }
            else if (Probability <= StarPossibility)
            {
                Out_plus = InstanceGameobj(targetPosition, Star, FatherNode);
            }
            else if (Probability <= BarrierPossibility)
            {
                Out_plus = InstanceGameobj(targetPosition, GameBarrier, FatherNode);
            }
            else if (Probability <= CarPossibility)
            {
                Out_plus = InstanceGameobj(targetPosition, CurrSelectiveCarList, FatherNode);
            }

        return Out_plus;
    }
    


    /// <summary>
    /// Picks a prefab uniformly, and an empty list makes game[0] throw. Setting localPosition after
    /// SetParent places the object relative to FatherNode.
    /// </summary>
    public GameObject InstanceGameobj(Vector3 targetPosition, List<GameObject> game,GameObject FatherNode)
    {
        int SeedType = UnityEngine.Random.Range(0, game.Count);
        GameObject Gameobj = GameObject.Instantiate(game[SeedType]);
        Gameobj.transform.SetParent(FatherNode.transform);
        Gameobj.transform.localPosition = targetPosition;
        return Gameobj;
    }

    /// <summary>
    /// Zero skips the roll; otherwise a roll at or below SynchronizationProbability sets the pair
    /// flag for the current iteration.
    /// </summary>
    void SynchronizationCar()
    {
        if (SynchronizationProbability == 0)
            return;
        int Probability = UnityEngine.Random.Range(1, 101);
        if (Probability <= SynchronizationProbability) {
            _Synchronization = true;
        } 
    }

    void CarSynchronization(GameObject[] games)
    {
        // Only one object of the pair, chosen 50/50, gets a chance to change lanes.
        int Seed = UnityEngine.Random.Range(0, 2);
        CarorBitalTransfer(Seed == 0 ? games[0] : games[1]);
    }

    void CarorBitalTransfer(GameObject game)
    {
        if (game == null) {
            return; 
        }
        
        // Every spawned object must carry NewItem, or GetComponent returns null and this line
        // throws; only car items go on to the lane-change roll.
        ItemType type = game.GetComponent<NewItem>().GetItemType();
        if (type != ItemType.car) {
            return;
        }
        CarItem car = game.GetComponent<CarItem>();
        if (DeflectionProbability == 0)
            return;
        int Probability = UnityEngine.Random.Range(1, 101);
        if (Probability <= DeflectionProbability)
        {
            car.ChangeLanes();
        }
    }
    /// <summary>
    /// Overwrites the inspector values with the current map's table values; Max feeds
    /// maxManufactureNumber and Minim feeds mainManufactureNumber.
    /// </summary>
    void LeveLConfig() {
        _generateinfo = GenerateData.Instance.GetGenerateInfo((int)_CurrentLevelMap);

        SpeedCar = _generateinfo.ObstacleCarSpeed;
        CarPossibility = _generateinfo.ObstacleCarPossibility;
        BarrierPossibility = _generateinfo.BarrierPossibility;
        StarPossibility = _generateinfo.StarPossibility;
        SpeedUpPossibility = _generateinfo.SpeedUpPossibility;
        DeflectionProbability = _generateinfo.DeflectionProbability;
        SynchronizationProbability = _generateinfo.SynchronizationProbability;
        _hold = _generateinfo.TankHold;
        maxManufactureNumber = _generateinfo.Max;
        mainManufactureNumber = _generateinfo.Minim;

    }
}
