/*
 * Finds stage rows by level and route.
 */
using System.Collections.Generic;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQCommon.MasterData
{
	/// <summary>
	/// ステージマスター：分岐前のレベルはルートAのみ
	/// </summary>
	public class BaseStageMaster
	{
		private List<BaseStageItem> items;

		public BaseStageMaster(List<BaseStageItem> items)
		{
			this.items = items;
		}

		public BaseStageItem Get(int level, StoryRouteManager.Route route)
		{
			// Falls back to the level's route A row, so Route1 at a shared level returns the A
			// stage; a level with no row at all gives null.
			return items.Find(item => item.level == level && item.route == route)
				?? items.Find(item => item.level == level && item.route == StoryRouteManager.Route.A);
		}
	}
}
