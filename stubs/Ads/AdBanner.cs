// Stand-in for the ad network's banner: it only keeps whether its banner is shown.
public static class AdBanner
{
	public static bool shown;
	public static void Show () { shown = true; }
	public static void Hide () { shown = false; }
}
