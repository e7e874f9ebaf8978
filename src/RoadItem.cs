/*
 * Road segment trigger: when the Player-tagged collider leaves it during play, the map item checks
 * this segment's index, then clears the previous road.
 */
using UnityEngine;

public class RoadItem : MonoBehaviour
{
    [Header("道路Index")]
    public int Index;
    
    [Header("当前所属与哪个roadList里")]
    public MultigroupList Roadlist;


    public MapItem mapitem;

    void Start()
    {
        
    }

    void OnTriggerExit(Collider other)
    {
        // After game over, exits change nothing.
        if (SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        if (other.gameObject.tag.Equals("Player"))
        {
            this.mapitem.CheckTheRoad(this.Index);
            this.mapitem.ClearPreviousRoad(this.Roadlist);
        }
    }
}
