/*
 * Outside bonus time, and while no banner exists, a timer counts up to bannerInterval. It then
 * adds the bonus banner to the overlay, and sharing that banner starts bonus time. During bonus
 * time, a target spawns every bonusSpownInterval until bonusTime runs out, and then the bonus
 * targets are cleared.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.UI;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// ボーナスバナーの表示とボーナスタイム（ボーナスターゲットの生成と片付け）
	/// </summary>
	public class BonusManager : SingletonMonoBehaviour<BonusManager>
	{
		[SerializeField]
		private GameObject bonusBanner;

		[SerializeField]
		private TargetSpowner targetSpowner;

		[SerializeField]
		private float bannerInterval = 60f;

		[SerializeField]
		private float bonusTime = 15f;

		[SerializeField]
		private float bonusSpownInterval = 0.5f;

		private SharerManager banner;
		private float bannerTimer;
		private bool isBonus;
		private float bonusTimer;
		private float spownTimer;

		public bool IsBonusBannerDisplay
		{
			get { return banner != null; }
		}

		private void Update()
		{
			if (isBonus)
			{
				UpdateBonus();
				return;
			}
			// While a banner exists, the banner timer does not advance.
			if (banner != null)
			{
				return;
			}
			bannerTimer += Time.deltaTime;
			if (bannerTimer >= bannerInterval)
			{
				bannerTimer = 0;
				banner = OverlayManager.Instance.AddItem(bonusBanner).GetComponent<SharerManager>();
				banner.OnShare.AddListener(StartBonus);
			}
		}

		public void CloseBonusBanner()
		{
			if (banner != null)
			{
				banner.Close();
			}
		}

		public void StartBonus()
		{
			isBonus = true;
			bonusTimer = 0;
			// Starting the spawn timer full makes the first bonus target spawn on the next frame.
			spownTimer = bonusSpownInterval;
		}

		private void UpdateBonus()
		{
			bonusTimer += Time.deltaTime;
			spownTimer += Time.deltaTime;
			if (spownTimer >= bonusSpownInterval)
			{
				spownTimer = 0;
				// GetSpownableEnemy returns null when no item fits the current stage, and that
				// null is passed on as is.
				targetSpowner.BonusSpown(CollectItemManager.Instance.GetSpownableEnemy());
			}
			if (bonusTimer >= bonusTime)
			{
				isBonus = false;
				targetSpowner.BonusClear();
			}
		}
	}
}
