/*
 * On start, keeps a reference to its parent object and sets its own local position to (0, 0,
 * -300).
 */
using UnityEngine;

public class CarTriggerMan : MonoBehaviour {


    GameObject fatherNode;
    Vector3 StarPos = new Vector3(0,0,-300);

    // Use this for initialization
    void Start () {
        fatherNode=transform.parent.gameObject;
        transform.localPosition=StarPos;
    }
}
