/*
 * Hides the ad movie button on Awake and shows it once the singleton Instance raises
 * OnEnablePublish; GetCheckURL supplies the URL read from the game system master data.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQHandG.MasterData;
namespace jp.co.Fentatro.CQHandG.Game
{
	public class AdsMoviePublishChecker : BasePublishChecker<AdsMoviePublishChecker>
	{
		[SerializeField]
		private GameObject adMovieButton;

		private	void Awake()
		{
			adMovieButton.SetActive (false);
			Instance.OnEnablePublish.AddListener (() => {
				adMovieButton.SetActive (true);
			});
		}
		
		public override string GetCheckURL()
		{
			return ((GameSystemMaster)SingletonMonoBehaviour<MasterDataManager>.Instance.GameSystem).adMovieEnableCheckUrl;
		}
	}
}
