/*
 * Singleton, created on first access, that copies a map's unlock distance, unlock star count and
 * index from Launch.Instance.mapdata, indexed by (int)map, into one reused Taskcondition.
 */
using UnityEngine;

public class TaskData {
    
    static TaskData _instance;
    Taskcondition Info;
    MapData data;
    public TaskData()
    {
        Info = new Taskcondition();
    }

    public static TaskData Instance {
        get {
            if (_instance == null) {
                _instance = new TaskData();
            }
            return _instance;
        }
    }

    public Taskcondition GetMapTaskcondition(MapType map)
    {
        data = Launch.Instance.mapdata[(int)map];
        Info.UnlockTheDistance = data.DistancepNum;
        Info.UnlockTheStar = data.SartNum;
        Info.Index = data.Index;
        return Info;
    }

    /// <summary>
    /// Drops the singleton; the next Instance access creates a new one.
    /// </summary>
    public void ClearDta()
    {
        _instance = null;
    }
}
