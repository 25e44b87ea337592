/*
 * Movie ad kinds passed to AdsManager.Play, whose default is UnityAds.
 */
namespace jp.co.Fentatro.CQCommon.Game
{
	public enum MovieType
	{
		UnityAds,
		UnityAds4BillingItem
	}
}
