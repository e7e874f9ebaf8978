/*
 * Shows one city's unlock requirements as star and distance texts, and can remove that city's lock
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class City : MonoBehaviour
{
    [Header("解锁公里数")]
    public Text Distance;
    [Header("解锁星星数")]
    public Text Star;
    [Header("解锁UI")]
    public GameObject LockUI;
    void OnEnable()
    {

    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Passing true hides LockUI; false leaves the overlay untouched, so this method never relocks
    /// a city.
    /// </summary>
    public void TheLock(bool IsLock)
    {
        if (IsLock)
        {
            LockUI.SetActive(false);
        }
    }
    public void SetText(int star,int kilometre)
    {
        Distance.text = kilometre.ToString();
        Star.text = star.ToString();
        
    }
}
