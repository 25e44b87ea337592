/*
 * Connects a trigger-ad button to the in-game scene manager and, each frame, asks the ads manager
 * how many seconds remain before the button may be used. While that count is positive, the button
 * is disabled and its label shows a localized countdown. Once the count is zero or less, the label
 * shows the ready text and the button is enabled again. Update relies on the ads manager that
 * Awake finds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQHandG.Game
{
    public class ExMainMenu : MonoBehaviour
    {
        [SerializeField] GameObject triggerAd;
        [SerializeField] GameObject triggerAdTime;

        ExAdsManager adManager;

        private void Awake()
        {
            // The button is moved last among its siblings so that it draws over them.
            triggerAd.transform.SetAsLastSibling();

            triggerAd.GetComponent<Button>().onClick.AddListener(() => {
                ((InGameSceneManager)SingletonMonoBehaviour<BaseInGameSceneManager>.Instance).OnTouchTriggerAdButton();
            });

            adManager = FindObjectOfType<ExAdsManager>();
        }


        private void Update()
        {
            int triggerAdInterval = adManager.GetMovieTriggerInterval();

            if (triggerAdInterval > 0)
            {
                triggerAd.GetComponent<Button>().interactable = false;
                // 125 seconds shows as "02" and "05".
                string min = string.Format("{0:D2}", triggerAdInterval / 60);
                string sec = string.Format("{0:D2}", triggerAdInterval % 60);
                string text = SingletonMonoBehaviour<MasterDataManager>.Instance.Language.getText("after_ad_movie_play");
                triggerAdTime.GetComponentInChildren<Text>().text = string.Format(text, min, sec);
            }
            else
            {
                triggerAdTime.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<MasterDataManager>.Instance.Language.getText("before_ad_movie_play");
                triggerAd.GetComponent<Button>().interactable = true;
            }
        }
    }
}
