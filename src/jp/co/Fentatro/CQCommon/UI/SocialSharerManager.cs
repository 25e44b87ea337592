/*
 * Share buttons for Twitter, Facebook and LINE. The ShareBanner methods pick a collection item via
 * GetSpownableEnemy, resolve an image path and a localized message, and call the matching Send
 * method. Twitter uses an SNS image path directly, while Facebook and LINE first capture the
 * character and send from the capture callback. Each Send method logs an analytics event under the
 * inspector-set point category, assigns this component's forwarders for that service to
 * SocialSharer's done and cancel, and starts the share. The forwarders relay the result to
 * whichever public delegates listeners have attached.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Social;
using jp.co.Fentatro.CQCommon.Analytics;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.MasterData;

namespace jp.co.Fentatro.CQCommon.UI
{
	public class SocialSharerManager : MonoBehaviour {
			
			
		public delegate void DelegateDone();
		public delegate void DelegateCancel();

		[SerializeField]
		private GameObject line;
		
		[SerializeField]
		private GameObject twitter;
		
		[SerializeField]
		private GameObject facebook;
		
		[SerializeField]
		private string point;
		
        /// <summary>
        /// Listeners attach with +=; a delegate left null is skipped by its forwarder.
        /// </summary>
        public DelegateDone twitterDone;
        public DelegateCancel twitterCancel;
        public DelegateDone facebookDone;
        public DelegateCancel facebookCancel;
        public DelegateDone lineDone;      
        public DelegateCancel lineCancel;
        

		void Awake(){

			if(facebook != null){
				// The Facebook button starts hidden, and nothing in this component activates it
				// again.
				facebook.SetActive(false);
			}
		}

		public void EnableSupportedButton(){
			
			// Only LINE and Twitter are toggled; each object must carry a Button, otherwise
			// GetComponent returns null and the access throws.
			if(line != null){
				line.GetComponent<Button>().interactable = true;
			}
			
			if(twitter != null){
				twitter.GetComponent<Button>().interactable = true;
			}			
		}
		
		public void DisableSupportedButton(){
			
			
			if(line != null){
				line.GetComponent<Button>().interactable = false;
			}
			
			if(twitter != null){
				twitter.GetComponent<Button>().interactable = false;
			}
			
		}

		public void SendTwitterShareBanner(){
			
			BaseCollectionItem collectionItem = SingletonMonoBehaviour<CollectItemManager>.Instance.GetSpownableEnemy();
			string imagePath = SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.GetSNSPath(collectionItem.Id);
			
			SendTwitter(SingletonMonoBehaviour<MasterDataManager>.Instance.Language.getText("twitter_share_banner"),null,imagePath);
		}

		public void SendFacebookShareBanner(){
			
			BaseCollectionItem collectionItem = SingletonMonoBehaviour<CollectItemManager>.Instance.GetSpownableEnemy();
			
			// The share is sent from the completion callback, so it waits until Capture invokes
			// it.
			SingletonMonoBehaviour<CharacterCapture>.Instance.Capture(collectionItem,()=>{
				string imagePath = SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.GetCollectionItemCapturePath(collectionItem.Id, false);			
				
				SendFacebook(SingletonMonoBehaviour<MasterDataManager>.Instance.Language.getText("facebook_share_banner"),null,imagePath);
				});
		}

		public void SendLineShareBanner(){
			
			BaseCollectionItem collectionItem = SingletonMonoBehaviour<CollectItemManager>.Instance.GetSpownableEnemy();
			
			SingletonMonoBehaviour<CharacterCapture>.Instance.Capture(collectionItem,()=>{
				string imagePath = SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.GetCollectionItemCapturePath(collectionItem.Id, false);			
					
				SendLine(SingletonMonoBehaviour<MasterDataManager>.Instance.Language.getText("line_share_banner"),null,imagePath);
			});
		}

		public void SendTwitter(string text,string url = null,string imagePath = null){
			
			SingletonMonoBehaviour<CGoogleAnalytics>.Instance.Tracking(point,"twitter","button",0);
			
			// Plain assignment replaces whatever callbacks an earlier share left on the shared
			// instance, so the latest service receives the result.
			SocialSharer.Instance.done = CBTwitterDone;
			SocialSharer.Instance.cancel = CBTwitterCancel;
			SocialSharer.Instance.Tweet(SocialType.TWITTER,text,url,imagePath);
		}

		public void SendFacebook(string text,string url = null,string imagePath = null){
			
			SingletonMonoBehaviour<CGoogleAnalytics>.Instance.Tracking(point,"facebook","button",0);
			
			SocialSharer.Instance.done = CBFacebookDone;
			SocialSharer.Instance.cancel = CBFacebookCancel;
			// Tweet is the call for every service; the SocialType picks the target, Facebook and
			// LINE included.
			SocialSharer.Instance.Tweet(SocialType.FACEBOOK,text,url,imagePath);
		}

		public void SendLine(string text,string url = null,string imagePath = null){

			SingletonMonoBehaviour<CGoogleAnalytics>.Instance.Tracking(point,"line","button",0);
			
			SocialSharer.Instance.done = CBLineDone;
			SocialSharer.Instance.cancel = CBLineCancel;

			SocialSharer.Instance.Tweet(SocialType.LINE,text,url,imagePath);
		}

		/// <summary>
		/// The null check lets a share finish when no listener has attached.
		/// </summary>
		void CBTwitterDone(){
			if(twitterDone != null){
				twitterDone();
			}
		}
		void CBTwitterCancel(){
			if(twitterCancel != null){
				twitterCancel();
			}
		}


		void CBFacebookDone(){
			if(facebookDone != null){
				facebookDone();
			}
		}
		void CBFacebookCancel(){
			if(facebookCancel != null){
				facebookCancel();
			}
		}
		

		void CBLineDone(){
			if(lineDone != null){
				lineDone();
			}
		}
		void CBLineCancel(){
			if(lineCancel != null){
				lineCancel();
			}
		}
		
	}
}
