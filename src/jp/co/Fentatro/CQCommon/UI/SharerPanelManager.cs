/*
 * Sharing popup: Awake subscribes to the done and cancel delegates of the SocialSharerManager on
 * this object or a child, fills two localized texts, and moves the texture camera to a number
 * derived from the current level and story route. A completed share on any of the three services
 * closes and destroys the panel and then raises onShare. A cancel runs the empty handler and
 * leaves the panel open. The close button only starts CloseTweener, and TweenerFinished does the
 * closing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
using jp.co.Fentatro.CQCommon.MasterData;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Analytics;
namespace jp.co.Fentatro.CQCommon.UI
{
	public class SharerPanelManager : PopUpViewManager {
		
		
		
		[SerializeField]
		private UnityEngine.UI.TweenMain CloseTweener;
		
		[SerializeField]
		private Text shareBonusComment;

		[SerializeField]
		private Text shareInfomation;
		
		private SocialSharerManager _socialManager;

		[FormerlySerializedAs("OnShare")]
		[SerializeField]
		public ShareEvent onShare = new ShareEvent();

		[Serializable]
  	    public class ShareEvent  : UnityEvent {};

		void Awake(){
			_socialManager = gameObject.GetComponentInChildren<SocialSharerManager>();
			_socialManager.twitterDone += ExecShare;
			_socialManager.facebookDone += ExecShare;
			_socialManager.lineDone += ExecShare;
 
			_socialManager.twitterCancel += Cancel;
			_socialManager.facebookCancel += Cancel;
			_socialManager.lineCancel += Cancel;
			
			BaseLanguageMaster language = MasterDataManager.Instance.Language;
			
			shareBonusComment.text = language.getText("share_bonus_comment");
			shareInfomation.text = language.getText("share_infomation");
			
			int no =  CollectionBookCharacter.GetNo(GameLevelManager.Instance.Level,StoryRouteManager.Instance.storyRoute);
			
			CameraChanger.Instance.SetTextureCameraPosition(no);
		}
		
		
		public void OnClickClose(){
			CloseTweener.PlayForward();		
		}
		
		public void TweenerFinished(){
			Close();
			
			GameObject.Destroy(this.gameObject);
		}	
		
		/// <summary>
		/// The panel is closed and destroyed before onShare fires; Destroy is deferred to frame
		/// end, so the listeners still run.
		/// </summary>
		private void ExecShare(){
			TweenerFinished();
	
			onShare.Invoke();
		}
		
		private void Cancel(){
		}
		
	}
}
