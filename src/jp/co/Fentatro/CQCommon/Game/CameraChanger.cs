/*
 * Holds the scene cameras and tracks the current one. The level-up camera is moved to its start
 * position and activated for level-up, then deactivated on return. The texture camera is placed in
 * front of a numbered collection-book character.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// メイン / レベルアップ用カメラの切り替えと図鑑撮影カメラの位置
	/// </summary>
	public class CameraChanger : SingletonMonoBehaviour<CameraChanger>
	{
		[SerializeField]
		private Camera baseCamera;

		[SerializeField]
		private Camera onigashimaCamera;

		[SerializeField]
		private Camera bonusCamera;

		[SerializeField]
		private Camera levelUpCamera;

		[SerializeField]
		private Camera textureCamera;

		[SerializeField]
		private Vector3 levelUpCameraStartPosition = new Vector3(0, 1, 60);

		/// <summary>
		/// 図鑑キャラクターから見た撮影カメラの位置
		/// </summary>
		[SerializeField]
		private Vector3 textureCameraOffset = new Vector3(0, 3, -10);

		private Camera currentCamera;

		public Camera getBaseCamera()
		{
			return baseCamera;
		}

		public Camera getOnigashimaCamera()
		{
			return onigashimaCamera;
		}

		public Camera getBonusCamera()
		{
			return bonusCamera;
		}

		public Camera getCurrentCamera()
		{
			// Before any stage switch, currentCamera is null, so the base camera counts as
			// current.
			return currentCamera == null ? baseCamera : currentCamera;
		}

		public void MoveMainStageToLvUpStage()
		{
			levelUpCamera.transform.position = levelUpCameraStartPosition;
			levelUpCamera.gameObject.SetActive(true);
			currentCamera = levelUpCamera;
		}

		public void MoveLvUpStageToMainStage()
		{
			// Only the level-up camera is toggled; the base camera's active state is left as is.
			levelUpCamera.gameObject.SetActive(false);
			currentCamera = baseCamera;
		}

		/// <summary>
		/// 図鑑キャラクター no の前へ（キャラクターは -x 方向に 10 ずつ並ぶ）
		/// </summary>
		public void SetTextureCameraPosition(int no)
		{
			// Example: no 3 with the default offset puts the camera at (-30, 3, -10).
			textureCamera.transform.position = Vector3.left * no * 10 + textureCameraOffset;
		}
	}
}
