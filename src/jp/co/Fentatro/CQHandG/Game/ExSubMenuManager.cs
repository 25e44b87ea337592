/*
 * Extends the sub-menu touch handler so that an extra ad menu is shown or hidden, according to
 * isMenuOpen, before the base handler runs.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.UI;

namespace jp.co.Fentatro.CQHandG.Game
{
    public class ExSubMenuManager : SubMenuManager
    {
        [SerializeField]
        private GameObject adMenu;

        ///==================================================
		/// [public] [override]
		/// 
		/// @brief SubMenu画像を押した時の動作。
		/// @date 2017/03/28
		/// 
		///==================================================
		public override void OnTouch()
        {
            // The flag is read before base.OnTouch runs, so the ad menu follows the menu state as
            // it stood at the touch.
            if (isMenuOpen)
            {
                adMenu.SetActive(true);

            }
            else
            {
                adMenu.SetActive(false);

            }

            base.OnTouch();
        }

    }
}
