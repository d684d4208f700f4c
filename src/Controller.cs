using UnityEngine;

/// <summary>
/// The runner's power-up state. Each counter (cM, cF, cJ) counts how long its effect has run;
/// itemAbsorb extends an effect by lowering its counter. Nothing here ends the plane.
/// </summary>
public class Controller : MonoBehaviour
{
    public static bool iMagnet, iFly, iPlane, doubleJump;
    public static float cM, cF, cJ;
    public static float magnetTime = 10f, flyTime = 10f, doubleJumpTime = 10f, doubleCoinTime = 10f;

    void Update()
    {
        iMagnet = Count(iMagnet, ref cM, magnetTime);
        iFly = Count(iFly, ref cF, flyTime);
        doubleJump = Count(doubleJump, ref cJ, doubleJumpTime);
    }

    /// <summary>
    /// Advances a running effect's counter; at its length the effect ends and the counter goes
    /// back to 0, as itemAbsorb.Update ends double coin.
    /// </summary>
    static bool Count(bool on, ref float counter, float length)
    {
        if (!on)
        {
            return false;
        }
        counter += Time.deltaTime;
        if (counter < length)
        {
            return true;
        }
        counter = 0;
        return false;
    }
}
