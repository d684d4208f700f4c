using UnityEngine;

using UnityEngine.SceneManagement;

/// <summary>
/// Sits on each snake's head. MyTailSaved is the snake's score: the food (tagged "Food") it has
/// eaten.
/// </summary>
public class HeadBehaviour : MonoBehaviour
{
    public int MyTailSaved;

    void Start()
    {
        // The team totals are written only here, so each round starts them from 0.
        GWBGlobal.Alliance = 0;
        GWBGlobal.Enemy = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Food"))
        {
            return;
        }
        MyTailSaved++;
        Destroy(other.gameObject);
        if (transform.root.CompareTag("Player"))
        {
            GWBGlobal.instance.CurrentScore = MyTailSaved;
            GWBGlobal.instance.ScoreUpdate();
        }
        if (SceneManager.GetActiveScene().name == "TEAM")
        {
            if (System.Array.IndexOf(GWBGlobal.instance.OurPlayers, transform.root.gameObject) >= 0)
            {
                GWBGlobal.Alliance++;
            }
            else
            {
                GWBGlobal.Enemy++;
            }
        }
    }
}
