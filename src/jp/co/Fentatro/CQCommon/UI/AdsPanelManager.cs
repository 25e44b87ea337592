/*
 * Closes the panel, then plays the movie object named after the timing, such as LargeExpItemZero.
 */
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// 動画広告の案内：再生ボタンでタイミング名の動画を再生する
	/// </summary>
	public class AdsPanelManager : PopUpViewManager
	{
		public enum AdTiming
		{
			LargeExpItemZero
		}

		public AdTiming timing;

		public void OnClickPlay()
		{
			Close();
			AdsManager.Instance.Play(timing.ToString());
		}
	}
}
