/*
 * Each route button maps to Route1 or Route2, raises OnFixRoute with it, then closes the panel.
 */
using UnityEngine.Events;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// 物語ルートの選択
	/// </summary>
	public class StoryRouteSelectPopUpViewManager : PopUpViewManager
	{
		public UnityEvent<StoryRouteManager.Route> OnFixRoute = new UnityEvent<StoryRouteManager.Route>();

		public void OnSelectRoute1()
		{
			FixRoute(StoryRouteManager.Route.Route1);
		}

		public void OnSelectRoute2()
		{
			FixRoute(StoryRouteManager.Route.Route2);
		}

		private void FixRoute(StoryRouteManager.Route route)
		{
			// Listeners run before Close, so they see the panel still active, and OnClose fires
			// after them.
			OnFixRoute.Invoke(route);
			Close();
		}
	}
}
