/*
 * Gives each subclass T a lazily found, cached static Instance of the scene's T.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// シーン上の T を返す（見つけたものを生きている間キャッシュ）
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				// Destroyed objects compare equal to null in Unity, so the lookup runs again.
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}
	}
}
