/*
 * Runs the title scene. Start picks a title image to match the screen aspect ratio, begins loading
 * the next scene in the background and plays the title sound. The tap icon is shown only after
 * initialization reports completion. The first accepted tap either shows the scrolling opening
 * message on first boot, and moves to the next scene when it closes, or fades straight to the next
 * scene.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using UnityEngine.UI;

using jp.co.Fentatro.CQCommon.UI;
using jp.co.Fentatro.CQCommon.Analytics;

namespace jp.co.Fentatro.CQHandG.Game
{

	/// <summary>
	/// TitleSceneをコントロールする
	/// </summary>
    public class TitleSceneManager : SceneManager<TitleSceneManager>, ISceneManager
    {
        /// <summary>
        /// 次に読み込むシーン
        /// </summary>
        [SerializeField]
        private string nextScene;

        /// <summary>
        /// フェードする時間
        /// </summary>
		[SerializeField]
		private float fadeTime;

        /// <summary>
        /// オープニング表示用スクロールメッセージ
        /// </summary>
        [SerializeField]
        private GameObject scrollMessage;

		/// <summary>
        /// タップするアイコンオブジェクト
        /// </summary>
        [SerializeField]
		private GameObject tapToStart;

		[SerializeField]
		private InitializeProgress initializeProgress;

		private GameTimer timer;

		private bool isTouched = false;

        /// <summary>
        /// The reference resolution, 750 by 1334, that the screen ratio is compared against.
        /// </summary>
        private float baseHeight = 1334.0f;
        private float baseWidth = 750.0f;

        protected override void Start()
        {
            base.Start();

            // Both ratios are rounded to two decimals. 750/1334 rounds to 0.56, and 1080x1920
            // (0.5625) also rounds to 0.56, so it gets the Title16_9 image. A screen such as
            // 1125x2436 gives 0.46 and gets the plain Title image.
            double baseRatio = System.Math.Round(baseWidth / baseHeight, 2);
            double ratio = System.Math.Round((float)Screen.width / (float)Screen.height, 2);

            var titleImage = GameObject.Find("UIRoot/Title").GetComponent<Image>();
            if (baseRatio == ratio)
            {
                Texture2D image = Resources.Load("Textures/Title16_9") as Texture2D;
                titleImage.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), Vector2.zero);
            }
            else
            {
                Texture2D image = Resources.Load("Textures/Title") as Texture2D;
                titleImage.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), Vector2.zero);
            }

            // Loading starts right away, so the scene can load while the title is shown.
            SceneLoader.Instance.LoadAsync(this.nextScene);

			// サウンドを再生
			AudioManager.PlaySound("Title");

            tapToStart.SetActive(false);

			// Showing the tap icon here is what makes taps count, because OnTouchScreen ignores
			// taps while the icon is inactive.
			this.initializeProgress.onComplete += () =>
			{
				this.initializeProgress.gameObject.SetActive(false);

				this.tapToStart.SetActive(true);
			};

			this.isTouched = false;
        }

		public void OnTouchScreen()
        {
			// isTouched makes only the first accepted tap run, so repeated taps cannot start two
			// transitions.
			if (isTouched || !tapToStart.activeSelf)
            {
                return;
            }
			isTouched = true;

            AudioManager.PlaySFX(202);

            // 初回起動
			if(ApplicationStateManager.Instance.IsFirstBoot())
            {
                OpenOpening();
            }
            else
            {
                FadeManager.Instance.LoadLevel(this.nextScene, fadeTime, true);
            }
            
        }

        /// <summary>
        /// オープニング表示
        /// </summary>
        private void OpenOpening()
        {
            string opening = MasterDataManager.Instance.Language.getText("opening");

            var o = OverlayManager.Instance.AddItem(scrollMessage);
            var view = o.GetComponent<PopUpScrollMessageViewManager>();
            view.OnClose.AddListener(() =>
            {
                FadeManager.Instance.LoadLevel(this.nextScene, fadeTime, true);
            });
            view.SetContents(opening);
            view.Open();

            // Hiding the tap icon also stops further taps while the opening is open.
            tapToStart.SetActive(false);
        }

		#region ISceneManager
		/// <summary>
		/// Explicit interface members that forward to the inherited Save and Load.
		/// </summary>
		void ISceneManager.Save()
		{
			Save();
		}

		void ISceneManager.Load()
		{
			Load();
		}
		#endregion
	}
}
