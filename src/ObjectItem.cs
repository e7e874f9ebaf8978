using UnityEngine;

/// <summary>
/// 物体 基类
/// </summary>
public class ObjectItem : MonoBehaviour
{
    /// <summary>
    /// 超出距离
    /// </summary>
    protected int BeyondTheDistance = 220;

    private void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        
    }

    /// <summary>
    /// 物体移动
    /// </summary>
    /// <param name="speed"></param>
    protected virtual void Move(float speed)
    {
        if (SceneMgr.Instance.IsGameOver())
        {
            return;
        }
        // Moves against the object's own facing in world space. Scaling by frame time makes speed
        // units per second, and nothing moves once the game is over.
        transform.Translate(-transform.forward * Time.deltaTime * speed, Space.World);
    }
}
