/*
 * Singleton, created on first access, that copies one row of Launch.Instance.mapdata into spawn
 * settings for GenerateMgr.
 */
using UnityEngine;

public class GenerateData
{
    static GenerateData _instance;
    GenerateInfo Info;
    MapData mapdata;
    GenerateData() {
        Info = new GenerateInfo();
    }

	/// <summary>
	/// 
	/// 1.将地图出现数据表格
	/// 2.从表格中抽离Udata
	/// 3.给info赋值
	/// </summary>
    public static GenerateData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GenerateData();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Index selects the row. One GenerateInfo is reused and overwritten on every call, so a result
    /// kept from an earlier call changes too. Some fields come from columns with other names, such
    /// as DeflectionProbability from Orbital and TankHold from Tanks cast to Hold.
    /// </summary>
    public GenerateInfo GetGenerateInfo(int Index) {


        mapdata = Launch.Instance.mapdata[Index];
        Info.ObstacleCarPossibility = mapdata.ObstacleCar;
        Info.BarrierPossibility = mapdata.Barrier;
        Info.StarPossibility = mapdata.Start;
        Info.SpeedUpPossibility = mapdata.SpeedUp;
        Info.DeflectionProbability = mapdata.Orbital;
        Info.SynchronizationProbability = mapdata.EqualWalk;
        Info.ObstacleCarSpeed = mapdata.ObstacleCarSpeed;
        Info.TankHold = (Hold)mapdata.Tanks;
        Info.Minim = mapdata.Minim;
        Info.Max = mapdata.Max;
        return Info;
    }
}
