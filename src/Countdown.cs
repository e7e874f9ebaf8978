/*
 * Plays the race start countdown: three numbered ticks and a GO frame, each with a sound and a 0.8
 * s hold. It then hides its own object. Awake publishes the instance so PlayingWindow can start
 * the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{

    public Image CountdownImage;

    public Sprite[] sprArray;

    private float latencyTime = 0.8f;

    public static Countdown Instance;
    void OnEnable()
    {
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Needs at least four sprites in sprArray, and the whole sequence lasts 3.2 s. PlayingWindow
    /// starts this through its own StartCoroutine, so the routine keeps running after this object
    /// is deactivated.
    /// </summary>
    public IEnumerator StartCountdown()
    {
        SoundSys.Instance.PlaySound(SoundType.StartTheCountdownClip, 0.5f );
        CountdownImage.sprite = sprArray[0];
        yield return new WaitForSeconds(latencyTime);

        SoundSys.Instance.PlaySound(SoundType.StartTheCountdownClip, 0.5f );
        CountdownImage.sprite = sprArray[1];
        yield return new WaitForSeconds(latencyTime);

        SoundSys.Instance.PlaySound(SoundType.StartTheCountdownClip, 0.5f );
        CountdownImage.sprite = sprArray[2];
        yield return new WaitForSeconds(latencyTime);

        SoundSys.Instance.PlaySound(SoundType.GO, 0.5f );
        // The GO sprite is shown in a wider rect. The digit size 122x194 is restored before the
        // object hides, so the next countdown starts at digit size.
        CountdownImage.rectTransform.sizeDelta= new Vector2(402, 180);
        CountdownImage.sprite = sprArray[3];
        yield return new WaitForSeconds(latencyTime);
        CountdownImage.rectTransform.sizeDelta = new Vector2(122,194) ;
        gameObject.SetActive(false);
    }
}
