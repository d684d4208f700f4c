/// <summary>
/// The runner game's name for GlobalValue: the same switches, not a copy of them.
/// </summary>
public class GlobalValue_paoku : GlobalValue
{
}
