/*
 * Makes a particle system's start lifetime swing endlessly between _formLifeTime and _toLifeTime,
 * heading first toward _formLifeTime each time the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerParticle : MonoBehaviour
{
    private ParticleSystem _ps;
    public float _formLifeTime;
    public float _toLifeTime;

    private void OnEnable()
    {
        StartCoroutine(SizeChange(_formLifeTime));
    }

    // Use this for initialization
    void Awake()
    {
        _ps = gameObject.GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start()
    {

    }

    IEnumerator SizeChange(float _target)
    {
        yield return null;
        // Each step closes 30% of the remaining gap, so going from 1 to 0 gives 0.7, 0.49, 0.343
        // and so on until within 0.01.
        while (Mathf.Abs(_ps.startLifetime - _target) > 0.01f)
        {
            _ps.startLifetime = Mathf.Lerp(_ps.startLifetime, _target, 0.3f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        _ps.startLifetime = _target;

        // Having reached _formLifeTime it heads for _toLifeTime next, and otherwise goes back, by
        // starting a new coroutine.
        if (Mathf.Abs(_ps.startLifetime - _formLifeTime) < 0.05f)
        {
            StartCoroutine(SizeChange(_toLifeTime));
        }
        else
        {
            StartCoroutine(SizeChange(_formLifeTime));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
