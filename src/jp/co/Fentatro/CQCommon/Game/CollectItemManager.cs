/*
 * Picks a random master-data collection item among those on the current stage.
 */
using System.Collections.Generic;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	public class CollectItemManager : SingletonMonoBehaviour<CollectItemManager>
	{
		/// <summary>
		/// 今のステージに出るコレクションアイテムから一つ（なければ null）
		/// </summary>
		public BaseCollectionItem GetSpownableEnemy()
		{
			List<BaseCollectionItem> items = MasterDataManager.Instance.CollectionItems.FindAll(item => item.IsCurrentStageItem());
			// Random.Range with ints excludes the max, so any index from 0 to Count-1 can come
			// out.
			return items.Count == 0 ? null : items[Random.Range(0, items.Count)];
		}
	}
}
