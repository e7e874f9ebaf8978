/*
 * Runs the revive countdown: each time it is enabled it drains a fill image over three seconds and
 * enables the revive button after half a second. At the end it hides itself if a revive was
 * triggered, or otherwise asks PlayingWindow to show the restart frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CountDonw : MonoBehaviour
{
    [Header("复活框")]
    public Button ReviveUI;
    public Image image;
    float totoleTime;
    float time =3.0f;
    float showReviveTime = 0.5f;

    void OnEnable()
    {
        // totoleTime is copied from time so that the fill ratio starts at 1; for example, at time
        // 1.5 the fill is 0.5.
        totoleTime = time;
        ReviveUI.enabled = false;
        StartCoroutine(CtrlStart());
    }
    

    IEnumerator CtrlStart()
    {
        bool isTrigger = false;
        while (time > 0.0f)
        {
            time -= Time.deltaTime;
            image.fillAmount = time / totoleTime;
            // isTrigger makes sure the button is enabled only once per run, on the first frame
            // where at least 0.5 s has passed.
            if (totoleTime - time >= showReviveTime&& isTrigger== false)
            {
                isTrigger = true;
                ReviveUI.enabled = true;
            }
            yield return null;
        }
        // Resetting time lets the next OnEnable start again from a full three seconds.
        time = 3.0f;
        image.fillAmount = 1.0f;
        if (PlayingWindow.Instance.GetReviveJudge())
        {
            Debug.Log("已触发复活");
           this.gameObject.SetActive(false);
        }
        else
        {
            PlayingWindow.Instance.AfterTheCountdown();
        }
    }
}
