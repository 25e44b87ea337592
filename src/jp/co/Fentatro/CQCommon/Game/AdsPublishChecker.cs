/*
 * Runs the publish check against the ad-enable URL from the game system master data.
 */
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	public class AdsPublishChecker : BasePublishChecker<AdsPublishChecker>
	{
		public override string GetCheckURL()
		{
			return MasterDataManager.Instance.GameSystem.adEnableCheckUrl;
		}
	}
}
