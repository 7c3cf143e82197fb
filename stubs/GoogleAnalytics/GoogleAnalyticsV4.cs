// Stands in for the Google Analytics plugin (GoogleAnalyticsV4, a component, and EventHitBuilder):
// each event hit prints `analytics: category | action | label`.
using StandIn;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession()
	{
	}

	public void StopSession()
	{
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Player.Print("analytics: " + builder.category + " | " + builder.action + " | " + builder.label);
	}
}

public class EventHitBuilder
{
	internal string category, action, label;

	public EventHitBuilder SetEventCategory(string category)
	{
		this.category = category;
		return this;
	}

	public EventHitBuilder SetEventAction(string action)
	{
		this.action = action;
		return this;
	}

	public EventHitBuilder SetEventLabel(string label)
	{
		this.label = label;
		return this;
	}
}
