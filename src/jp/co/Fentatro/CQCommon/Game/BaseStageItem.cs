/*
 * Stage row data (id, level, route and resource path); LoadModel returns null unless a subclass
 * overrides it.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// ステージ（レベルとルートごとの本体モデル）の基底
	/// </summary>
	public class BaseStageItem
	{
		public int id;
		public int level;
		public StoryRouteManager.Route route;
		public string resourcePath;

		public virtual GameObject LoadModel()
		{
			return null;
		}
	}
}
