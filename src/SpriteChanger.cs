using UnityEngine;

/// <summary>
/// Draws the main menu's snake as the chosen character ("GWBCurrentChar", 1-based): its first
/// child is the head, drawn from GWBGlobal's EyeOpened, the other children are tail pieces, drawn
/// from Tail.
/// </summary>
public class SpriteChanger : MonoBehaviour
{
    void Start()
    {
        CharChanged();
    }

    public void CharChanged()
    {
        int n = PlayerPrefs.GetInt("GWBCurrentChar", 1) - 1;
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GWBGlobal.instance.EyeOpened[n];
        for (int i = 1; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = GWBGlobal.instance.Tail[n];
        }
    }
}
