/*
 * Renders the texture camera, then writes a width-by-height texture encoded as PNG to the item's
 * not-complete capture path; if the write throws, onComplete is skipped.
 */
using System;
using System.IO;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 撮影カメラの画像をコレクションアイテムのキャプチャとして保存する
	/// </summary>
	public class CharacterCapture : SingletonMonoBehaviour<CharacterCapture>
	{
		[SerializeField]
		private Camera textureCamera;

		[SerializeField]
		private int width = 512;

		[SerializeField]
		private int height = 512;

		public void Capture(BaseCollectionItem item, Action onComplete)
		{
			textureCamera.Render();
			Texture2D texture = new Texture2D(width, height);
			File.WriteAllBytes(item.GetCapturePath(false), texture.EncodeToPNG());
			onComplete();
		}
	}
}
