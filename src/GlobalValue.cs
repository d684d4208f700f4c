/// <summary>
/// Switches shared by both games. VideoAppear 1 shows the reward-video offers, 0 hides them.
/// </summary>
public class GlobalValue
{
    public static int VideoAppear = 1;
}
