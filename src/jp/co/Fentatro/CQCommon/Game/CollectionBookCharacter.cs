/*
 * Maps a level and route to a collection-book number through the stage master's matching stage id.
 */
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	public static class CollectionBookCharacter
	{
		/// <summary>
		/// そのレベル・ルートのステージIDが図鑑キャラクターの番号
		/// </summary>
		public static int GetNo(int level, StoryRouteManager.Route route)
		{
			return MasterDataManager.Instance.StageMaster.Get(level, route).id;
		}
	}
}
