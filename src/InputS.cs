/*
 * Hides its own GameObject 0.8 s after it starts, unless Flag was already set. Start runs once per
 * component, so re-enabling the object does not repeat this.
 */
using UnityEngine;

public class InputS : MonoBehaviour
{
    public bool Flag;

	void OnEnable ()
    {
	}
	
	void Start ()
    {
    if (!Flag)
    {
            Flag = true;
        Invoke("Conceal",0.8f);
        }
	}

    // Update is called once per frame
    void Update()
    {

    }

    void Conceal()
    {
        gameObject.SetActive(false);
        Flag = false;
    }
}
