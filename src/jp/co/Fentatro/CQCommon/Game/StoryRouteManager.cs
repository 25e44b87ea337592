/*
 * Holds the current story route and the set of cleared routes; A is the starting route.
 */
using System.Collections.Generic;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 物語ルートとクリア状況
	/// </summary>
	public class StoryRouteManager : SingletonMonoBehaviour<StoryRouteManager>
	{
		public enum Route
		{
			A,
			Route1,
			Route2
		}

		public Route storyRoute = Route.A;
		public int clearCount;

		private List<Route> clearedRoutes = new List<Route>();

		public bool IsClear(Route route)
		{
			return clearedRoutes.Contains(route);
		}

		public bool IsAllClear()
		{
			// Route A is not counted, so all-clear needs both Route1 and Route2.
			return IsClear(Route.Route1) && IsClear(Route.Route2);
		}

		public void SetRoute(Route route)
		{
			storyRoute = route;
		}

		/// <summary>
		/// ルートをAに戻す（クリア状況は残す）
		/// </summary>
		public void Reset()
		{
			storyRoute = Route.A;
		}

		public void Clear()
		{
			// A route is stored once, but clearCount grows on every clear.
			if (!clearedRoutes.Contains(storyRoute))
			{
				clearedRoutes.Add(storyRoute);
			}
			clearCount++;
		}
	}
}
