// Stand-ins for the ad SDK components (ad services, not rebuilt): interstitial, banner and movie.
// Each takes the unit id for its object's name from the ads master and logs what it would show.
using System;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

public abstract class AdUnitStandIn : MonoBehaviour
{
	public string unitId;

	protected abstract string Kind { get; }

	public void Init()
	{
		unitId = MasterDataManager.Instance.Ads.GetId(name);
		Debug.Log("Ads: " + Kind + " " + name + " initialized, unit " + unitId);
	}

	public void Show() { Debug.Log("Ads: " + Kind + " " + name + " shown"); }
}

public class AndCController : AdUnitStandIn
{
	protected override string Kind { get { return "interstitial"; } }
}

public class AMoAdController : AdUnitStandIn
{
	protected override string Kind { get { return "banner"; } }
}

namespace Astro.Ads
{
	/// <summary>The movie here ends as soon as it starts.</summary>
	public class UnityAdsPlayer : AdUnitStandIn
	{
		public Action complete;

		protected override string Kind { get { return "movie"; } }

		public void video_start()
		{
			Debug.Log("Ads: movie " + name + " played");
			if (complete != null) complete();
		}
	}
}
