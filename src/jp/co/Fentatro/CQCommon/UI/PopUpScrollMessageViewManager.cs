/*
 * SetContents places the text one view height below, and Update scrolls it up at scrollSpeed until
 * it has passed through.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// 文章を下から上へスクロールし、流れ切ったら閉じる
	/// </summary>
	public class PopUpScrollMessageViewManager : PopUpViewManager
	{
		[SerializeField]
		private Text message;

		[SerializeField]
		private float scrollSpeed = 200f;

		[SerializeField]
		private float lineHeight = 40f;

		[SerializeField]
		private float viewHeight = 600f;

		private float scrolled;

		public void SetContents(string text)
		{
			message.text = text;
			scrolled = 0;
			message.transform.localPosition = new Vector3(0, -viewHeight, 0);
		}

		private void Update()
		{
			scrolled += scrollSpeed * Time.deltaTime;
			message.transform.localPosition = new Vector3(0, scrolled - viewHeight, 0);
			// The text length is estimated from its line count: with the defaults, 5 lines close
			// after 600 + 200 = 800 units, which is 4 seconds at 200 per second.
			if (scrolled >= viewHeight + message.text.Split('\n').Length * lineHeight)
			{
				Close();
			}
		}
	}
}
