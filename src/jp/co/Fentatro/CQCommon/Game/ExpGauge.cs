/*
 * Reset, called from Start, takes the level and max exp from GameLevelManager. Update then moves
 * the shown value toward the target at expPerSecond, capped at maxExp.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 経験値ゲージ：渡された経験値までゲージを伸ばし、レベルが上がっていれば満タンの後に空から表示し直す
	/// </summary>
	public class ExpGauge : MonoBehaviour
	{
		[SerializeField]
		private Image fill;

		[SerializeField]
		private float expPerSecond = 60f;

		private int level;
		private int maxExp;
		private float targetExp;
		private float shownExp;

		private void Start()
		{
			Reset();
		}

		public void AddTargetExp(int exp)
		{
			targetExp += exp;
		}

		private void Update()
		{
			GameLevelManager levelManager = GameLevelManager.Instance;
			shownExp = Mathf.MoveTowards(shownExp, Mathf.Min(targetExp, maxExp), expPerSecond * Time.deltaTime);
			// A level change is applied only after the bar has visibly filled; the bar then
			// restarts from the manager's current exp.
			if (level != levelManager.Level && shownExp >= maxExp)
			{
				level = levelManager.Level;
				maxExp = levelManager.MaxExp;
				targetExp = shownExp = levelManager.CurrentExp;
			}
			// maxExp is 0 at the last level, so the fill shows 0 instead of dividing by zero.
			fill.fillAmount = maxExp > 0 ? shownExp / maxExp : 0f;
		}

		public void Reset()
		{
			level = GameLevelManager.Instance.Level;
			maxExp = GameLevelManager.Instance.MaxExp;
			targetExp = shownExp = 0;
			fill.fillAmount = 0;
		}
	}
}
