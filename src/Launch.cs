/*
 * Boots the scene. Awake publishes the instance, and Start loads mapdata from the config. It then
 * initialises SoundManager, SceneMgr and RoadMgr one frame apart before activating SceneStart.
 * MainWindow and UnlockHintUI read mapdata through Launch.Instance, so it must be filled before
 * they use it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Launch : MonoBehaviour
{
    public GameObject SceneStart;

    /// <summary>
    /// 整个地图所需要的所有信息配置表
    /// </summary>
    [Header("整个地图所需要的所有信息配置表")]
    public MapDataConfig mapdataconfig;

    /// <summary>
    /// 当前需要的数据
    /// </summary>
    [HideInInspector]
    public List<MapData> mapdata;

    public static Launch Instance;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        mapdata = mapdataconfig.GetMapData();

        yield return StartCoroutine(LoadingData());

        SceneStart.gameObject.SetActive(true);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadingData()
    {
        SoundManager.Instance.InitData();
        yield return null;
        SceneMgr.Instance.Init();
        yield return null;
        RoadMgr.Instance.Init();
        yield return null;
    }
}
