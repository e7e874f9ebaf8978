/*
 * Holds the current run's distance and star count and builds a snapshot of saved progress;
 * GetLastData reads fresh values from SceneMgr on each call into one reused LastData.
 */
using System.Collections.Generic;

public class CurrentData {
    public int currentKilometre;
    public int currentStarNUm;
}

public class LastData {
    public int HistoricalKilometre;
    public int Laststart;
    public MapType LastMap;
	public List<int> preexistingMap;
}

public class SceneData {
    static SceneData _instance;
    CurrentData currdata;
    LastData lastdata;
    public SceneData() {
        currdata = new CurrentData();
        lastdata = new LastData();
    }
    public static SceneData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneData();
            }
            return _instance;
        }
    }
    public void RecordCurrentKilometre(int value) {
        currdata.currentKilometre = value;
    }
    public void RecordCurrentStarNUm(int value) {
        currdata.currentStarNUm = value;
    }
    public CurrentData GetCurrentData() {
        return currdata;
    }

    public LastData GetLastData() {
        // SceneMgr.GetStar clears its stored key after reading, so a second GetLastData call may
        // not see the same star count.
        lastdata.Laststart = SceneMgr.Instance.GetStar();
        lastdata.HistoricalKilometre = SceneMgr.Instance.GetplayerKilometre();
		lastdata.preexistingMap = SceneMgr.Instance.GetUnlockedMap ();
        lastdata.LastMap = SceneMgr.Instance.GetLastGameMap();
        return lastdata;
    }

    /// <summary>
    /// Only drops the singleton. The next Instance access builds empty records, while references
    /// already handed out keep the old objects.
    /// </summary>
    public void ClearData() {
        _instance = null;
    }
}
