/*
 * Switches between normal and zombie looks, exposes its two scale values, and, when movable,
 * circles CenterPosition on the XZ plane.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 生成されたターゲット：通常/ゾンビの見た目と、中心の周りの徘徊
	/// </summary>
	public class TargetController : MonoBehaviour
	{
		[SerializeField]
		private GameObject normalLook;

		[SerializeField]
		private GameObject zombieLook;

		[SerializeField]
		private float scale = 1f;

		[SerializeField]
		private float collectionBookScale = 1f;

		[SerializeField]
		private float wanderRadius = 3f;

		[SerializeField]
		private float wanderSpeed = 0.5f;

		private bool movable;
		private float angle;

		public BaseCollectionItem CollectionItem { get; set; }
		public Vector3 CenterPosition { get; set; }

		public void SetNormal()
		{
			SetLook(true);
		}

		public void SetZombie()
		{
			SetLook(false);
		}

		private void SetLook(bool normal)
		{
			// Either look may be left unassigned; the null checks let the other one still toggle.
			if (normalLook != null)
			{
				normalLook.SetActive(normal);
			}
			if (zombieLook != null)
			{
				zombieLook.SetActive(!normal);
			}
		}

		public void SetMovable(bool isMovable)
		{
			movable = isMovable;
		}

		public float GetScale()
		{
			return scale;
		}

		public float GetCollectionBookScale()
		{
			return collectionBookScale;
		}

		private void Update()
		{
			if (!movable)
			{
				return;
			}
			angle += wanderSpeed * Time.deltaTime;
			// angle is in radians, so at the default speed of 0.5 one circle takes about 12.6
			// seconds; Y always comes from CenterPosition.
			transform.position = CenterPosition + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * wanderRadius;
		}
	}
}
