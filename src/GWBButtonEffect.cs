using UnityEngine;

/// <summary>
/// Highlights a ranking row: while enabled, the row's scale grows and shrinks.
/// </summary>
public class GWBButtonEffect : MonoBehaviour
{
    void Update()
    {
        transform.localScale = Vector3.one * (1f + 0.1f * Mathf.Sin(Time.time * 6f));
    }
}
