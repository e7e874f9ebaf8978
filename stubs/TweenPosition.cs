// Stand-in for TweenPosition, the tween component of the NGUI asset (not Unity's, and not to be had
// here): once enabled, it moves its object's localPosition from where it is to `to` over a short time.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    const float Duration = 0.5f;
    public Vector3 to;
    Vector3 from;
    float elapsed;

    void OnEnable()
    {
        from = transform.localPosition;
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(from, to, elapsed / Duration);
    }
}
