/*
 * Asset holding the bonus target cap and the URL that the ad publish check queries.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.MasterData
{
	/// <summary>
	/// ゲーム全体の設定値
	/// </summary>
	public class BaseGameSystemMaster : ScriptableObject
	{
		public int bonusTargetMax = 10;
		public string adEnableCheckUrl;
	}
}
