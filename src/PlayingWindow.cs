/*
 * Runs an active race. Enabling it plays the start countdown, then starts the distance timer, game
 * music and SceneMgr's game, and Update copies SceneData's current figures into the labels until
 * game over. Over stops every coroutine, ends the game and, 0.8 s later, shows either the revive
 * frame or the restart frame if SceneMgr says a revive already happened. A revive arrives through
 * ADFinishRevive, which resets the player and camera follow and restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayingWindow : MonoBehaviour {

    [Header("游戏中公里数")]
    public Text GameScoreboard;
    [Header("星星")]
    public Text StarScoreboard;
    [Header("重新开始框")]
    public GameObject AnewStartframe;
    [Header("复活框")]
    public GameObject Reviveframe;

    [Header("倒计时开始")]
    public GameObject CountText;
    public static PlayingWindow Instance;
    private int kilometre;
    private bool isReviveTriggered;
    public CurrentData currentData;

    /// <summary>
    /// One kilometre step every 0.06 s, which is about 16.7 per second.
    /// </summary>
    private float timingSpeed = 0.06f;

    private void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start ()
    {
    }

    void OnEnable()
    {
        StartCoroutine(StartGame());
    }
	
	// Update is called once per frame
	void Update ()
    {
        // After game over the labels keep their last values, and OverUI copies those values.
        if (SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        currentData = SceneData.Instance.GetCurrentData();
        GameScoreboard.text = currentData.currentKilometre +string.Empty;
        StarScoreboard.text = currentData.currentStarNUm +string.Empty;
	}

    private IEnumerator StartGame()
    {
        CountText.SetActive(true);
        // Waits for the whole countdown, four steps of 0.8 s, before anything moves.
        yield return StartCoroutine(Countdown.Instance.StartCountdown());
        AdControl.Instance.ShowAd(AdLocation.playingWindowBanner, null);
        StartCoroutine(_timer());
        SoundSys.Instance.SwitchBGMusic(SoundBgType.Game);
        SceneMgr.Instance.StartPlayerGame();
    }

    public void OnClickAnewStartButtom()
    {
        // This run's stars and distance are added to SceneMgr's totals, and the current map is
        // saved before ReturnStart leaves the game.
        TaskData.Instance.ClearDta();
        SceneData.Instance.ClearData();        
        
        SceneMgr.Instance.AddStar(currentData.currentStarNUm);
        SceneMgr.Instance.AddKilometre(currentData.currentKilometre);
        SceneMgr.Instance.SaveGameCurrentMap(SceneMgr.Instance.GetCurrentLevelMap());
        SceneMgr.Instance.ReturnStart();            
    }

    /// <summary>
    /// 调起广告 观看完 才执行
    /// </summary>
    public void OnClickReviveButtom()
    {
        AdControl.Instance.ShowAd(AdLocation.revive, null);
        if (AdControl.user)
        {
            AdControl.Instance.AndroidCallBack("1");
        }
    }

    /// <summary>
    /// 复活
    /// </summary>
    private void Revive()
    {
        Reviveframe.SetActive(false);
        Player.Instance.PlayerReset();
        Follow.Instance.RecoverFollow();
        // kilometre is a field that is not reset, so the count continues from where the crash
        // stopped it.
        StartCoroutine(_timer());
        SceneMgr.Instance.reset();
    }

    /// <summary>
    /// isReviveTriggered guards against a double callback: only the first ad-finished call revives,
    /// and it stays set for the rest of the run, which allows one revive.
    /// </summary>
    public void ADFinishRevive()
    {
        if (!isReviveTriggered)
        {
            isReviveTriggered = true;
            Revive();
        }
    }

    public void Over()
    {
        // Stopping all coroutines halts _timer, so distance stops growing the moment the game
        // ends.
        StopAllCoroutines();
        SceneMgr.Instance.GameOver();
        StartCoroutine(_Over());
    }

    private IEnumerator _Over()
    {
        yield return new WaitForSeconds(0.8f);
        // IsRevived decides between a second revive offer and the restart frame.
        if (SceneMgr.Instance.IsRevived)
        {
            Reviveframe.SetActive(false);
            AnewStartframe.SetActive(true);
        }
        else
        {
            AnewStartframe.SetActive(false);
            Reviveframe.SetActive(true);
        }
    }

    public void AfterTheCountdown()
    {
        Reviveframe.SetActive(false);
        AnewStartframe.SetActive(true);
    }

    public  bool GetReviveJudge()
    {
        return isReviveTriggered;
    }

    private IEnumerator _timer()
    {
        while (true)
        {
            yield return new WaitForSeconds(timingSpeed);
            // Each step raises the running total and pushes it to SceneData, from which Update
            // reads it back for display.
            kilometre++;
            SceneData.Instance.RecordCurrentKilometre(kilometre);
        }
    }


}
