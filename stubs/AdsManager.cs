// Stand-in for the ad service: shows no ad and records each request.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public readonly List<string> requests = new List<string>();

	public void DisplayAd()
	{
		requests.Add("DisplayAd");
	}

	public void ShowMopubAdOnLevelEnd()
	{
		requests.Add("ShowMopubAdOnLevelEnd");
	}

	public void RequestForMopubAd()
	{
		requests.Add("RequestForMopubAd");
	}
}
