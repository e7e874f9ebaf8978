/*
 * Destroys its own GameObject once it has been alive longer than SecondsToDie seconds of scaled
 * game time.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour
{

    private float m_fTimer;
    public float SecondsToDie = 10f;

    void OnEnable()
    {
    }

    void OnDisable()

    {

    }

    void DestorySelf()

    {

        Object.Destroy(gameObject);

    }

    void Start()

    {

        m_fTimer = 0f;

    }

    void Update()

    {

        // Time.deltaTime follows Time.timeScale, so a paused game also pauses this countdown.
        m_fTimer += Time.deltaTime;

        if (m_fTimer > SecondsToDie)

        {

            Object.Destroy(gameObject);

        }

    }
}
