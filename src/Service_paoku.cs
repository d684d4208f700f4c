/// <summary>
/// The runner game's name for Service_GWB.
/// </summary>
public class Service_paoku : Service_GWB
{
}
