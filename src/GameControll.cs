/// <summary>
/// The runner's shared state. coin is the one coin balance: the coins picked up are the coins
/// that the shop spends as "Coins_paoku".
/// </summary>
public class GameControll
{
    public static bool pause = false;

    public static int coin
    {
        get { return ProtectedPrefs.GetInt("Coins_paoku"); }
        set { ProtectedPrefs.SetInt("Coins_paoku", value); }
    }
}
