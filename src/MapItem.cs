/*
 * Builds an endless track by alternating two groups of four road pieces along the local z axis.
 * StartGameBefore loads a cyclic sequence of prefab indices for the current map and spawns the
 * first group. Each RoadItem reports its index through CheckTheRoad, and reaching the third piece
 * from the end of the active group spawns the next group from the next index in the sequence.
 * ClearPreviousRoad destroys the group that is not active, and the landmark building is removed
 * one second after the game starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapItem : MonoBehaviour
{
    public MapType map;
    [Header("赛道预设")]
    public List<GameObject> Track;
    [Header("赛道组_1")]
    public List<GameObject> listTrack_1;
    [Header("赛道组_2")]
    public List<GameObject> listTrack_2;
    [Header("标志建筑")]
    public GameObject architecture;
    /// <summary>
    /// Holds prefab indices into Track, which NextRoadSequence steps through cyclically. It is
    /// created in Start, so StartGameBefore must run after Start, and each call appends another
    /// copy of the sequence.
    /// </summary>
    [Header("赛道生产序列")]
    List<int> periodicIndex;

    int currenPeriodicIndext;

    /// <summary>
    /// Counts every piece ever spawned and sets each piece's offset: the n-th piece sits at z = n *
    /// 240, so the first group occupies 240, 480, 720 and 960.
    /// </summary>
    int currentParagraphRoad;

    bool firstRoad;
    

    /// <summary>
    /// Names the group built most recently. It starts at its default, ListTr_1, so the first
    /// OutputRoadList call fills listTrack_2.
    /// </summary>
    MultigroupList multigroup;

    void Start()
    {
        periodicIndex = new List<int>();
    }

    void OnEnable()
    {
        SceneMgr.Instance.onStartGame += StartGameLater;
    }

    void OnDisable()
    {
        SceneMgr.Instance.onStartGame -= StartGameLater;
    }

    private void StartGameLater()
    {
        Destroy(architecture, 1);
    }

    public void StartGameBefore()
    {
        int[] Roadsymbol = PlayingGenerateRoad(SceneMgr.Instance.GetCurrentLevelMap());
        for (int i = 0; i < Roadsymbol.Length; i++)
        {
            periodicIndex.Add(Roadsymbol[i]);
        }
        firstRoad = true;
        currenPeriodicIndext = 0;
        Debug.Log("出现");
        OutputRoadList(currenPeriodicIndext);
    }

    readonly int Roadsum = 4;
    /// <summary>
    /// 查看当前赛道位置
    /// </summary>
    public void CheckTheRoad(int index)
    {
        int nextmapIndex;
        //当前使用的赛道
        List<GameObject> useRoadlist;
        if (multigroup == MultigroupList.ListTr_1)
        {
            useRoadlist = listTrack_1;
        }
        else
        {
            useRoadlist = listTrack_2;
        }

        // With four pieces per group this fires at index 1, leaving two pieces of road ahead while
        // the next group is built beyond them.
        if (index == useRoadlist.Count - 3)
        {
            nextmapIndex = NextRoadSequence();
            OutputRoadList(nextmapIndex);
        }
    }

    /// <summary>
    /// 生产道路
    /// </summary>
    private void OutputRoadList(int Chunkindex)
    {
        GameObject road;
        RoadItem item;
        List<GameObject> Signal = new List<GameObject>();
        // Each call flips multigroup and starts a new list for the group it switches to, so that
        // list no longer holds that group's earlier pieces.
        if (multigroup == MultigroupList.ListTr_1)
        {
            multigroup = MultigroupList.ListTr_2;

            listTrack_2 = new List<GameObject>();

            for (int i = 1; i <= Roadsum; i++)
            {
                road = Instantiate(Track[Chunkindex]);
                road.transform.SetParent(this.transform);

                currentParagraphRoad++;
                road.transform.localPosition = new Vector3(0, 0, currentParagraphRoad * 240);
                listTrack_2.Add(road);

                item = road.GetComponent<RoadItem>();
                item.mapitem = this;
                // This is the piece's position within its group, 0 to 3, which CheckTheRoad
                // compares with the active group's count.
                item.Index = listTrack_2.Count - 1;
                item.Roadlist = multigroup;

                // Only the very first piece of the run skips road-signal generation.
                if (firstRoad)
                {
                    firstRoad = false;
                }
                else
                {
                    Signal = GenerateMgr.Instance.RoadSignal(road);
                }
            }
        }
        else
        {
            listTrack_1 = new List<GameObject>();

            multigroup = MultigroupList.ListTr_1;

            for (int i = 1; i <= Roadsum; i++)
            {
                road = Instantiate(Track[Chunkindex]);
                road.transform.SetParent(this.transform);

                currentParagraphRoad++;
                road.transform.localPosition = new Vector3(0, 0, currentParagraphRoad * 240);
                listTrack_1.Add(road);
                item = road.GetComponent<RoadItem>();
                item.mapitem = this;
                item.Index = listTrack_1.Count - 1;
                item.Roadlist = multigroup;

                if (firstRoad)
                {
                    firstRoad = false;
                }
                else
                {
                    Signal = GenerateMgr.Instance.RoadSignal(road);
                }
            }
        }
    }

    /// <summary>
    /// 生产赛道排列序列
    /// </summary>
    private int[] PlayingGenerateRoad(MapType Map)
    {
        // Every map yields the same order 0, 1, 2, 3, so Track needs at least four prefabs.
        if (Map == MapType.GuangZhou)
        {
            return new int[4] { 0, 1, 2, 3 };
        }
        else if (Map == MapType.ShenZheng)
        {
            return new int[4] { 0, 1, 2, 3 };
        }
        else if (Map == MapType.ChengDu)
        {
            return new int[4] { 0, 1, 2, 3 };
        }
        else if (Map == MapType.ChongQing)
        {
            return new int[4] { 0, 1, 2, 3 };
        }
        else if (Map == MapType.ShangHai)
        {
            return new int[4] { 0, 1, 2, 3 };
        }
        else if (Map == MapType.BeiJing)
        {
            return new int[4] { 0, 1, 2, 3 };
        }
        return null;
    }

    /// <summary>
    /// 下一条赛道序列
    /// </summary>
    int NextRoadSequence()
    {
        // Wraps after the last entry, so with four entries successive calls return 1, 2, 3, 0, 1
        // and so on.
        if (currenPeriodicIndext == periodicIndex.Count - 1)
        {
            currenPeriodicIndext = 0;
        }
        else
        {
            currenPeriodicIndext++;
        }
        return periodicIndex[currenPeriodicIndext];
    }

    public void ClearPreviousRoad(MultigroupList value)
    {
        // Only a call naming the active group does anything, and it destroys the other group's
        // pieces.
        if (value != multigroup)
        {
            return;
        }

        if (value == MultigroupList.ListTr_1)
        {
            if (listTrack_2 != null && listTrack_2.Count != 0)
            {
                for (int i = 0; i < listTrack_2.Count; i++)
                {
                    Destroy(listTrack_2[i]);
                }
                listTrack_2.Clear();
            }
        }
        else
        {
            if (listTrack_1 != null && listTrack_1.Count != 0)
            {
                for (int i = 0; i < listTrack_1.Count; i++)
                {
                    Destroy(listTrack_1[i]);
                }
                listTrack_1.Clear();
            }
        }
    }
}
