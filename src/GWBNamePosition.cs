using UnityEngine;

/// <summary>
/// Sits on the head's first child; the ranking shows its name. The player's own snake takes the
/// name typed in the main menu, the bots keep their own.
/// </summary>
public class GWBNamePosition : MonoBehaviour
{
    void Start()
    {
        if (transform.root.CompareTag("Player"))
        {
            name = PlayerPrefs.GetString("GWBName");
        }
    }
}
