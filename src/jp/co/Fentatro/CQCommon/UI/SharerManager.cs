/*
 * Runs a countdown banner: a GameTimer created in Awake drives a localized seconds-left label each
 * frame, and once LimitTime is reached the finish tween plays. Tapping the banner suspends the
 * timer and opens a sharing panel through the overlay manager. Closing that panel resumes the
 * countdown, while a completed share closes the banner and then raises OnShare. Close raises
 * OnFinishDisplay before destroying the banner's GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
using jp.co.Fentatro.CQCommon.MasterData;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.UI
{
	public class SharerManager : MonoBehaviour
	{
    	[Serializable]
		public class OnFinishDisplayEvent  : UnityEvent {};  	
		
		[Serializable]
		public class OnShareEvent  : UnityEvent {};  	
		
		[SerializeField]
		private Text text;
		[SerializeField]
		private UnityEngine.UI.TweenMain finishTweener;
		[SerializeField]
		private GameObject SharerPanel;
		
		private GameTimer timer;

		public float LimitTime = 10;

		[FormerlySerializedAs("OnFinishDisplay")]
		[SerializeField]
		protected OnFinishDisplayEvent onFinishDisplayEvent = new OnFinishDisplayEvent();

		[FormerlySerializedAs("OnShare")]
		[SerializeField]
		protected OnShareEvent onShareEvent = new OnShareEvent();

		public OnFinishDisplayEvent OnFinishDisplay
		{
			get { return onFinishDisplayEvent; }
			set { onFinishDisplayEvent = value; }
		}

		public OnShareEvent OnShare
		{
			get { return onShareEvent; }
			set { onShareEvent = value; }
		}
		
		
		void Awake(){
			timer = new GameTimer();

			setText();	
		}

		void Update(){
			// While the sharing panel holds the timer suspended, both the label and the limit
			// check freeze.
			if(timer.IsSuspend()){
				return;
			}
			
			setText();

			// Once past the limit this check stays true, so PlayForward is called again on every
			// later unsuspended frame.
			if(timer.GetTotalSeconds()>=LimitTime){
				finishTweener.PlayForward();
			}
		}

		void setText(){
			BaseLanguageMaster language = MasterDataManager.Instance.Language;
			string fmt = language.getText("share_banner_count");
			// Rounding up keeps the label from reading zero before time is up: LimitTime 10 with
			// 3.2 s elapsed gives ceil(6.8) = 7, shown as "07"; 11.5 s elapsed gives -1, which is
			// clamped to 0.
			int count = Mathf.CeilToInt(LimitTime - (float)timer.GetTotalSeconds());
			count = count>=0?count:0;

			text.text = fmt.Replace("##",string.Format("{0:D2}",count));
		}
		
		public void Suspend()
		{
			timer.Suspend();
		}

		public void Resume()
		{
			timer.Resume();
		}

		void ShareExec(){
			// Close runs first, so OnFinishDisplay is raised before OnShare; Destroy takes effect
			// at the end of the frame, so the Invoke below still runs.
			Close();
			
			onShareEvent.Invoke();
		}


		public void Close(){
			onFinishDisplayEvent.Invoke();
			
			GameObject.Destroy(this.gameObject);
		}	


		public void OnClickBanner(){						
			SingletonMonoBehaviour<jp.co.Fentatro.CQCommon.Analytics.CGoogleAnalytics>.Instance.Tracking("bonusstage","bonus","button",0);
			Suspend();
			GameObject item = SingletonMonoBehaviour<OverlayManager>.Instance.AddItem(this.SharerPanel);

			SharerPanelManager _sharerPanelManager = item.GetComponent<SharerPanelManager>();
			_sharerPanelManager.OnClose.AddListener(()=>Resume());
			_sharerPanelManager.onShare.AddListener(() => ShareExec());

			_sharerPanelManager.Open();
		}

	
	}
}
