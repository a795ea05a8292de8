using UnityEngine;

/// <summary>
/// The analytics service is not available, so each event is recorded in the log.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
	public void LogEvent(string category, string action, string label)
	{
		Debug.Log("Analytics: " + category + "/" + action + "/" + label);
	}

	public void LogAchievement(string id)
	{
		Debug.Log("Analytics: achievement " + id);
	}
}
