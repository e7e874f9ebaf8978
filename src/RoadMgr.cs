/*
 * Owns the map scenery. Init spawns two background tracks at z 240 and 480, puts an instance of
 * every map prefab under this object and activates the current map. RoadSwitch and JumpMap move
 * between maps and keep SceneMgr's current map in step. StartGameBefore destroys all maps but the
 * current one, and the background tracks are destroyed when SceneMgr raises onStartGame. Maps are
 * indexed by (int)MapType, so the prefab order must follow MapType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RoadMgr : MonoBehaviour
{
    [Header("地图预设")]
    public List<GameObject> GameMapPre;
    public List<GameObject> GameMap;
    public GameObject BgTrack;
    public static RoadMgr Instance;
    bool statSwitchingSwitche;
    MapType CurrentLevelMap;
    MapItem StartgameMap;
    GameObject[] bggamearray = new GameObject[2];
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SceneMgr.Instance.onStartGame += StartGameLater;
    }

    void StartGameLater() {
        for (int i = 0; i < bggamearray.Length; i++)
        {
            Destroy(bggamearray[i]);
        }
    }

    public void StartGameBefore() {
        for (int i = 0; i < GameMap.Count; i++)
        {
            if (i == (int)CurrentLevelMap) {
                continue;
            }
            Destroy(GameMap[i]);
        }
        StartgameMap = GameMap[(int)CurrentLevelMap].GetComponent<MapItem>();
        StartgameMap.StartGameBefore();
        // GameMap is empty after this, so GetCurrMap and the switching methods can no longer index
        // it.
        GameMap.Clear();
    }


    public void Init() {
        GameObject GroundTrack;
        for (int i = 1; i <= 2; i++) {
            GroundTrack = Instantiate(BgTrack);
            GroundTrack.transform.position = new Vector3(0, 0, (240 * i));
            bggamearray[i - 1] = GroundTrack;
        }

        for (int i = 0; i < GameMapPre.Count; i++)
        {
            GameObject game = Instantiate(GameMapPre[i]);
            game.transform.parent = transform;
            game.transform.localPosition = Vector3.zero;
            GameMap.Add(game);
        }
        GameMapPre.Clear();
        GameMap[(int)CurrentLevelMap].SetActive(true);

        statSwitchingSwitche = true;
        SceneMgr.Instance.CurrentMap(CurrentLevelMap);
    }


    /// <summary>
    /// Calls are ignored while statSwitchingSwitche is false, and at the first or last map the call
    /// returns before locking. CurrentLevelMap and SceneMgr change at once, while the visible map
    /// swaps 0.2 s later through Invoke, whose string must match the method name.
    /// </summary>
    public void RoadSwitch(DirSwitch dir) {
        if (!statSwitchingSwitche)
            return;
        if (dir == DirSwitch.Left)
        {
            if (CurrentLevelMap == MapType.GuangZhou) {
                return; 
            }
            M_Camera.Instance.LeftAnim();
            CurrentLevelMap -= 1;
            
            Invoke("LeftSwtich", 0.2f);
        }
        else {
            if (CurrentLevelMap == MapType.BeiJing)
            {
                return;
            }
            M_Camera.Instance.RightAnim();
            CurrentLevelMap += 1;
            Invoke("RightSwitch", 0.2f);
        }
        // Locks switching for one second so a new switch cannot start before the delayed swap has
        // run.
        StartCoroutine(SwitchDelayed());
        SceneMgr.Instance.CurrentMap(CurrentLevelMap);
    }

    /// <summary>
    /// Unlike RoadSwitch, this swaps at once and ignores the switching lock.
    /// </summary>
    public void JumpMap(MapType map) {
        M_Camera.Instance.RightAnim();
        GameMap[(int)CurrentLevelMap].gameObject.SetActive(false);
        SceneMgr.Instance.CurrentMap(map);
        CurrentLevelMap = map;
        GameMap[(int)map].gameObject.SetActive(true);
    }


    

    public MapItem GetCurrMap() {
        return GameMap[(int)CurrentLevelMap].GetComponent<MapItem>();
    }


    IEnumerator SwitchDelayed()
    {
        statSwitchingSwitche = false;
        yield return new WaitForSeconds(1);
        statSwitchingSwitche = true;
    }

    void LeftSwtich()
    {
        // Runs after CurrentLevelMap was decremented, so index + 1 is the map being left.
        GameMap[(int)CurrentLevelMap + 1].gameObject.SetActive(false);
        GameMap[(int)CurrentLevelMap].gameObject.SetActive(true);
    }

    void RightSwitch() {
        GameMap[(int)CurrentLevelMap - 1].gameObject.SetActive(false);
        GameMap[(int)CurrentLevelMap].gameObject.SetActive(true);
    }
}
