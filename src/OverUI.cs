/*
 * Game-over summary: on enable it copies the star and kilometre texts from PlayingWindow's labels
 * and requests the game-over ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverUI : MonoBehaviour
{
    [Header("结算公里数")]
    public Text kmText;
    [Header("结算星星数")]
    public Text StarText;
    void OnEnable()
    {
        ShowText();
        AdControl.Instance.ShowAd(AdLocation.GameOver, null);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void ShowText()
    {
        // PlayingWindow stops refreshing these labels once SceneMgr reports game over, so they
        // hold the last values shown.
        StarText.text = PlayingWindow.Instance.StarScoreboard.text;
        kmText.text = PlayingWindow.Instance.GameScoreboard.text;
    }
}
