using UnityEngine;

public class NewUIWindow : AbstractUIWindow {

    /// <summary>
    /// Serialized so each window's screen identifier is set in the Inspector.
    /// </summary>
    [SerializeField]
    public  UIWindowID UiWindowid;

	// Use this for initialization
	void Start () {
	
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
