// A plain stand-in for the AdMob ad service: no ad is ever ready; only a test's own call may set isReady.
public static class AdMob
{
	public static bool isReady;
}
