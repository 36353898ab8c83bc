// Stand-in for the analytics service: records the events it is given; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GAManager : MonoBehaviour
{
	public readonly List<string> events = new List<string>();

	public void LogDesignEvent(string eventName)
	{
		events.Add(eventName);
	}

	public void LogBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
	{
		events.Add("Business:" + itemType + ":" + amount);
	}
}
