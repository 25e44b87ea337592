/*
 * RestoreAnimator records the layer-0 state and normalized time of each ResumeAnimator under a
 * target, and OnEnable later replays from there. It must run while those objects are still active,
 * since inactive children are not found.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// 非表示前のアニメーション状態を記録し、再表示時に再開する
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ResumeAnimator : MonoBehaviour
	{
		private bool recorded;
		private int stateHash;
		private float stateTime;

		public static void RestoreAnimator(GameObject target)
		{
			foreach (var resume in target.GetComponentsInChildren<ResumeAnimator>())
			{
				resume.Record();
			}
		}

		private void Record()
		{
			AnimatorStateInfo info = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			stateHash = info.shortNameHash;
			stateTime = info.normalizedTime;
			recorded = true;
		}

		private void OnEnable()
		{
			if (recorded)
			{
				GetComponent<Animator>().Play(stateHash, 0, stateTime);
			}
		}
	}
}
