/// <summary>
/// Replay flag read by begin and ButtonControllerNuan; nothing here sets it true.
/// </summary>
public class showmanager
{
	public static bool replaypressed;
}
