// Plain stand-in for AdColony: configured zones have a rewarded video ready, and a shown one completes at once.
using System.Collections.Generic;

public static class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static V4VCResultDelegate OnV4VCResult;
	public static List<string> zones = new List<string>();

	public static void Configure(string store, string appId, params string[] zones)
	{
		AdColony.zones = new List<string>(zones);
	}

	public static bool IsV4VCAvailable(string zone)
	{
		return zones.Contains(zone);
	}

	public static bool ShowV4VC(bool popup, string zone)
	{
		if (!IsV4VCAvailable(zone))
			return false;
		if (OnV4VCResult != null)
			OnV4VCResult(true, "reward", 1);
		return true;
	}
}
