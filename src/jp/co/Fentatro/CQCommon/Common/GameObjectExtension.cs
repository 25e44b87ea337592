/*
 * Sets a layer on an object and recursively on all its descendants.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	public static class GameObjectExtension
	{
		/// <summary>
		/// 子オブジェクトも含めてレイヤーを設定
		/// </summary>
		public static void SetLayer(this GameObject obj, int layer)
		{
			obj.layer = layer;
			foreach (Transform child in obj.transform)
			{
				child.gameObject.SetLayer(layer);
			}
		}
	}
}
