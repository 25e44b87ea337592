/*
 * Awake builds the small and large items from serialized values, with the small item starting
 * full. On each frame that is not suspended and where small stock is below the limit, a timer
 * advances and adds one small item every recoverySeconds.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 経験値アイテムの所持数：小アイテムは一定時間ごとに上限まで回復
	/// </summary>
	public class ExpItemManager : SingletonMonoBehaviour<ExpItemManager>
	{
		public int smallExpItemStockLimit = 5;

		[SerializeField]
		private int smallExp = 10;

		[SerializeField]
		private int largeExp = 20;

		[SerializeField]
		private int largeStartStock = 1;

		[SerializeField]
		private float recoverySeconds = 30f;

		private ExpItem small;
		private ExpItem large;
		private float recoveryTimer;
		private bool suspended;

		private void Awake()
		{
			Reset();
		}

		private void Update()
		{
			// At the limit the timer keeps its value, so recovery continues from where it stopped.
			if (suspended || small.stock >= smallExpItemStockLimit)
			{
				return;
			}
			recoveryTimer += Time.deltaTime;
			if (recoveryTimer >= recoverySeconds)
			{
				recoveryTimer = 0;
				small.stock++;
			}
		}

		private ExpItem Get(ExpItem.ItemType type)
		{
			return type == ExpItem.ItemType.Small ? small : large;
		}

		public bool HasPossessionItem(ExpItem.ItemType type)
		{
			return Get(type).stock > 0;
		}

		public int UseItem(ExpItem.ItemType type)
		{
			ExpItem item = Get(type);
			// Stock is not checked here; a use at zero leaves it at -1.
			item.stock--;
			return item.exp;
		}

		public void StockFullCharge()
		{
			small.stock = smallExpItemStockLimit;
		}

		public void Suspend()
		{
			suspended = true;
		}

		public void Resume()
		{
			suspended = false;
		}

		public void Reset()
		{
			// Uses the public limit as it stands at reset time; changing the limit later does not
			// refill stock.
			small = new ExpItem(smallExpItemStockLimit, smallExp);
			large = new ExpItem(largeStartStock, largeExp);
			recoveryTimer = 0;
			suspended = false;
		}
	}
}
