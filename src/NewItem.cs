/*
 * MonoBehaviour that tags a game object with an ItemType and returns it through GetItemType.
 */
using UnityEngine;

public enum ItemType
{
    barrier,
    Architecture,
    prize,
    car
}

/// <summary>
/// 物体类型 基类
/// </summary>
public class NewItem : MonoBehaviour
{
    //物体类型
    public ItemType item;

    private bool IsAction;

    public ItemType GetItemType()
    {
        return item;
    }
}
