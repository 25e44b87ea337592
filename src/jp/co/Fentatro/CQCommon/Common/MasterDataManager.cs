/*
 * Holds master data as singleton properties. The base Init creates a new Language master and loads
 * GameSystem from Resources; StageMaster, Ads and CollectionItems stay unset unless a subclass
 * assigns them.
 */
using System.Collections.Generic;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.MasterData;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// マスターデータ管理（ゲーム固有のマスターは派生クラスで作る）
	/// </summary>
	public class MasterDataManager : SingletonMonoBehaviour<MasterDataManager>
	{
		public BaseLanguageMaster Language { get; protected set; }
		public BaseGameSystemMaster GameSystem { get; protected set; }
		public BaseStageMaster StageMaster { get; protected set; }
		public BaseAdsMaster Ads { get; protected set; }
		public List<BaseCollectionItem> CollectionItems { get; protected set; }

		public virtual void Init()
		{
			Language = new BaseLanguageMaster();
			GameSystem = Resources.Load<BaseGameSystemMaster>("MasterData/GameSystem");
		}
	}
}
