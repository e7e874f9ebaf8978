/*
 * Spawns a star effect under this object and aims its TweenPosition at the target's local
 * position.
 */
using UnityEngine;

public class StarMgr : MonoBehaviour
{
    /**开始提示获得星星界面UI脚本**/
    public GameObject star;

    public Transform target;

    private TweenPosition tweeenPos;

    public static StarMgr Instance;
    void Awake()
    {
        Instance = this;
    }


    void Start()
    {

    }

    void Update()
    {

    }


    /// <summary>
    /// 生成星星到自身下，位置归零，并设置飞向目标的位置
    /// </summary>
    public void StartUIShow()
    {
        GameObject gb = GameObject.Instantiate(star);
        // Assigning parent keeps the world position, so the star is then moved to the world origin
        // before the tween runs.
        gb.transform.parent = this.transform;
        gb.transform.position = Vector3.zero;

        tweeenPos = gb.GetComponent<TweenPosition>();
        tweeenPos.to = target.localPosition;
        gb.SetActive(true);
    }
}
