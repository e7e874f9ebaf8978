/*
 * Base for UI panels: Show and Hide toggle the panel's GameObject active state, and finish logs a
 * message and quits the application.
 */
using UnityEngine;

public class AbstractUIWindow : MonoBehaviour
{
    //源于unity编辑器下游戏结束后 ui不会达到预想的销毁效果！
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    public GameObject getgameboject()
    {
        return gameObject;
    }
    public virtual void finish()
    {
        Debug.Log("结束进程");

        Application.Quit();
    }

}
