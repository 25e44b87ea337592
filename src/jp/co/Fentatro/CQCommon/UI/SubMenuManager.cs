/*
 * Each touch flips isMenuOpen and shows or hides the submenu to match.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// サブメニューの開閉
	/// </summary>
	public class SubMenuManager : MonoBehaviour
	{
		public bool isMenuOpen;

		[SerializeField]
		private GameObject subMenu;

		public virtual void OnTouch()
		{
			isMenuOpen = !isMenuOpen;
			subMenu.SetActive(isMenuOpen);
		}
	}
}
