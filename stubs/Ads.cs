// Stand-ins for the ad SDK components (ad services, not rebuilt): interstitial, banner and movie.
// Each takes the unit id for its object's name from the ads master and logs what it would show.
using System;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

public class AndCController : MonoBehaviour
{
	public string unitId;

	public void Init()
	{
		unitId = MasterDataManager.Instance.Ads.GetId(name);
		Debug.Log("Ads: interstitial " + name + " initialized, unit " + unitId);
	}

	public void Show() { Debug.Log("Ads: interstitial " + name + " shown"); }
}

public class AMoAdController : MonoBehaviour
{
	public string unitId;

	public void Init()
	{
		unitId = MasterDataManager.Instance.Ads.GetId(name);
		Debug.Log("Ads: banner " + name + " initialized, unit " + unitId);
	}

	public void Show() { Debug.Log("Ads: banner " + name + " shown"); }
}

namespace Astro.Ads
{
	/// <summary>The movie here ends as soon as it starts.</summary>
	public class UnityAdsPlayer : MonoBehaviour
	{
		public string unitId;
		public Action complete;

		public void Init()
		{
			unitId = MasterDataManager.Instance.Ads.GetId(name);
			Debug.Log("Ads: movie " + name + " initialized, unit " + unitId);
		}

		public void video_start()
		{
			Debug.Log("Ads: movie " + name + " played");
			if (complete != null) complete();
		}
	}
}
