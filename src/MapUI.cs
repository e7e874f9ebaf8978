/*
 * Holds one city panel per map, indexed by MapType value. Start fills each panel's texts with that
 * map's unlock condition from TaskData. JumpMap swaps the visible panel from SceneMgr's current
 * map to the target map.
 */
using UnityEngine;

public class MapUI : MonoBehaviour
{
    [Header("锁定视图")]
    public GameObject[] CityArray;
    public static MapUI Instance;

    /// <summary>
    /// 解锁条件
    /// </summary>
    private Taskcondition taskcondition;

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init()
    {
        // Every index below CityArray.Length needs both a City component and a TaskData condition.
        for (int i = 0; i < CityArray.Length; i++)
        {
            City city = CityArray[i].GetComponent<City>();
            taskcondition = TaskData.Instance.GetMapTaskcondition((MapType)i);
            city.SetText(taskcondition.UnlockTheStar, taskcondition.UnlockTheDistance);
        }
    }

    public City GetCity(int vlaue)
    {
        return CityArray[vlaue].GetComponent<City>();
    }

    public void JumpMap(MapType tagerMap)
    {
        MapType nowMap = SceneMgr.Instance.GetCurrentLevelMap();
        // The current map is read before the switch, so the panel being left is the one hidden.
        CityArray[(int)nowMap].SetActive(false);
        CityArray[(int)tagerMap].SetActive(true);
    }
}
