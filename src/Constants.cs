/// <summary>
/// Game-wide flags shared across scenes.
/// </summary>
public static class Constants
{
	public static bool gamepause;
}
