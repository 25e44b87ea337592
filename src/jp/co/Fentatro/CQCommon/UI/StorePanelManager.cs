/*
 * Store popup for the first currency listed in StoreInfo. Awake blanks the labels; Start fills
 * them with localized text, records the currency id, and subscribes a handler to
 * StoreEvents.OnCurrencyBalanceChanged so the balance label refreshes on every change. Close
 * removes that handler before the base close. Using the item is allowed only while the balance is
 * above zero, and then it closes the panel and starts the bonus with true.
 */
using System;
using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.MasterData;
using jp.co.Fentatro.CQCommon.Analytics;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQCommon.UI
{
	public class StorePanelManager : PopUpViewManager {

		[SerializeField]
		private UnityEngine.UI.TweenMain CloseTweener;
		
		[SerializeField]
		private Text MyCoin;
		
		[SerializeField]
		private Button UseButton;

		[SerializeField]
		private Text Description;		
		
		private string _cItemId;
		
		/// <summary>
		/// Kept so Close can unsubscribe the same delegate instance; a fresh lambda would not
		/// match, and the handler would stay attached.
		/// </summary>
		private Action<VirtualCurrency, int, int> onCurrencyBalanceChanged;


		
		void Awake(){			
			UseButton.GetComponentInChildren<Text>().text = string.Empty;
			Description.text = string.Empty;			
			MyCoin.text = string.Empty;
		}
		
		public void Start () {

			_cItemId = StoreInfo.Currencies[0].ItemId;
			
			BaseLanguageMaster language = MasterDataManager.Instance.Language;
			
			UseButton.GetComponentInChildren<Text>().text = language.getText("use_item_button_name");

			Description.text = language.getText("item_description");

			onCurrencyBalanceChanged = (VirtualCurrency vc, int balance, int amountAdded) => {
				SetItemBalance();	
			};
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			
			SetItemBalance();
		}

		private void SetItemBalance(){

			BaseLanguageMaster language = MasterDataManager.Instance.Language;
			
			string fmt = language.getText("possession_item_display_format");

			
			
			// The localized format must contain {0}, which receives the current balance.
			string str = string.Format(fmt,StoreInventory.GetItemBalance(_cItemId));
			
			MyCoin.text = str;
			
		}

		public void OnClickItemUse(){
			if(StoreInventory.GetItemBalance(_cItemId) > 0){
				
				SingletonMonoBehaviour<CGoogleAnalytics>.Instance.Tracking("shop","use","button",0);
				Close();
				
				// 強制オーバーレイ
				SingletonMonoBehaviour<BaseInGameSceneManager>.Instance.StartBonus(true);
			}
		}

		public void OnClickClose(){
			CloseTweener.PlayForward();
		}
		public void TweenerFinished(){
			Close();
		}
		
		public override void Close()
		{
			StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
			
			base.Close();
		}
	}
}
