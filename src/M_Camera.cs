/*
 * Drives the intro camera. Start sets a wide 84.5 field of view. StartGameMotion removes the
 * Animation component and, over 2 s, blends rotation, position and field of view toward GameCampos
 * and 33, then has FixedFollowCamera record its start position and offset. LeftAnim and RightAnim
 * play a clip and queue Idle after it.
 */
using System.Collections;
using UnityEngine;

public class M_Camera : MonoBehaviour {
    const float fieldOfView = 84.5f;
    readonly float GamefieldOfView = 33;
    [Header("粒子特效")]
    public GameObject particle;
    public Camera mainCame;
    public Transform GamePlayer;
    public Transform GameCampos;



    #region singleton

    public static M_Camera Instance;
    void Awake () {
        Instance=this;
    }
    #endregion

    Animation _anim;
    // Use this for initialization
    void Start () {
        _anim=gameObject.GetComponent<Animation>();
        mainCame.fieldOfView=fieldOfView;
    }

    // Update is called once per frame
    void Update () {

    }

    public void StartGameMotion () {
        StartCoroutine(_startGameMotion());
    }

    IEnumerator _startGameMotion () {
        Destroy(_anim);
        float movetime = 0;
        float moveperiod = 2;
        while (movetime<moveperiod) {
            movetime+=Time.deltaTime;
            // Each frame lerps from the current value with a rising t, so the motion eases out and
            // reaches the target once t hits 1.
            transform.rotation=Quaternion.Lerp(transform.rotation,GameCampos.rotation,movetime/moveperiod);
            transform.position=Vector3.Lerp(transform.position,GameCampos.position,movetime/moveperiod);
            mainCame.fieldOfView=Mathf.Lerp(mainCame.fieldOfView,GamefieldOfView,movetime/moveperiod);
            yield return null;
        }
        FixedFollowCamera.Instance.StartGameInitPos();
    }

    public void LeftAnim () {
        _anim.Play("Left");
        _anim.PlayQueued("Idle");
    }
    public void RightAnim () {
        _anim.Play("Right");
        _anim.PlayQueued("Idle");
    }

    public void Showparticle (bool value) {
        particle.SetActive(value);
    }
}
