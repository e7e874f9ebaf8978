/*
 * Holds the run state flags and wraps saved progress kept in DataSave under fixed keys.
 * StartPlayerGame raises onStartGame and then marks a fresh run as playing. GameOver stops the
 * run, and reset resumes it as revived. Instance is assigned in Awake, so it is null before this
 * object has woken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoBehaviour {
    static SceneMgr _instance;

    bool _playgame;
    bool _isOver;
    bool _isRevived;
    MapType _LevelMap;
    int playerKilometre;

    public static AsyncOperation asyncopen;

    public System.Action onStartGame;

    public System.Action onStrike;

    public static SceneMgr Instance
    {
        get
        {
            return _instance;
        }
    }
    public bool PlayGame
    {
        get
        {
            return _playgame;
        }
        set
        {
            _playgame = value;
        }
    }
    public bool IsOver
    {
        get
        {
            return _isOver;
        }
    }
    public bool IsRevived
    {
        get
        {
            return _isRevived;
        }
        set
        {
            _isRevived = value;
        }
    }
    void Awake()
    {
        _instance = this;
    }

	public void Init()
	{
	    playerKilometre = DataSave.Instance.GetData("KEY_kILOMETRE");
    }

	public int GetplayerKilometre()
	{
		return playerKilometre;
	}

    public int GetStar() {
        int value = DataSave.Instance.GetData("KEY_STAR");
        DataSave.Instance.Clear("KEY_STAR");
        return value;
    }

	public List<int> GetUnlockedMap()
	{
		List<int> value = DataSave.Instance.GetData ("KEY_MAPAMOUNT","str");
		// An empty result stores "0" and reads the list again.
		if (value.Count == 0) {
			AddUnlockedMap ("0");
			value = DataSave.Instance.GetData ("KEY_MAPAMOUNT", "str");
		}
		return value;
	}

    public MapType GetLastGameMap() {
        return (MapType)DataSave.Instance.GetData("KEY_CURRENTGAMEMAP");
    }

    public void AddUnlockedMap(string value) {
		DataSave.Instance.SetData("KEY_MAPAMOUNT",value);
    }

	/// <summary>
	/// Compares against the value Init loaded, which this method does not update: after loading
	/// 500, 400 is ignored, 600 is stored, and a later 550 is stored too.
	/// </summary>
	public void AddKilometre(int Kilometre)
	{
		if (Kilometre <= playerKilometre) {
			return;
		}
		DataSave.Instance.SetData("KEY_kILOMETRE",Kilometre);
	}

    public void AddStar(int startNum) {
        DataSave.Instance.SetData("KEY_STAR",startNum);
    }

    public void SaveGameCurrentMap(MapType CurrentGameMap) {
        DataSave.Instance.SetData("KEY_CURRENTGAMEMAP",(int)CurrentGameMap);
    }

    public void GameOver()
    {
        _isOver = true;
        _playgame = false;
    }

    public void StartPlayerGame()
    {
        // Subscribers such as RoadMgr run before the flags change, so they still see the previous
        // state.
        if (onStartGame != null) {
            onStartGame();
        }
        _isRevived = false;
        _playgame = true;
        _isOver = false;
    }

    public void reset(){
        _isRevived = true;
        _playgame = true;
        _isOver = false;
    }
    public bool IsGameOver()
    {
        // Not playing counts as over, so this is also true before the first run.
        if (_isOver || !_playgame)
        {
            return true;
        }
        return false;
    }
    public void CurrentMap(MapType value) {
        _LevelMap = value;
    }

    public MapType GetCurrentLevelMap() {
        return _LevelMap;
    }

    public void ReturnStart() {
        SceneManager.LoadScene("Game");
    }

}
