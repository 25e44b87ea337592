/*
 * Tracks level and exp against a serialized table of steps and raises onLevelUp for each level
 * gained.
 */
using UnityEngine;
using UnityEngine.Events;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// レベルと経験値：最終レベルはテーブル長 + 1
	/// </summary>
	public class GameLevelManager : SingletonMonoBehaviour<GameLevelManager>
	{
		/// <summary>
		/// 各レベルから次のレベルまでの経験値
		/// </summary>
		[SerializeField]
		private int[] nextLevelExp = { 30, 50, 70, 90, 110 };

		public UnityEvent onLevelUp = new UnityEvent();

		public int Level { get; private set; } = 1;
		public int CurrentExp { get; private set; }

		public int LastLevel
		{
			get { return nextLevelExp.Length + 1; }
		}

		public int MaxExp
		{
			// Example with the default table: level 1 needs 30, level 5 needs 110, and level 6 is
			// last and needs 0.
			get { return Level < LastLevel ? nextLevelExp[Level - 1] : 0; }
		}

		/// <summary>
		/// 経験値を加える（上がるのは一度に1レベルまで）
		/// </summary>
		public bool AddExp(int exp)
		{
			if (Level >= LastLevel)
			{
				return false;
			}
			CurrentExp += exp;
			if (CurrentExp < MaxExp)
			{
				return false;
			}
			Level++;
			// Exp past MaxExp is dropped: at level 1 with 25 exp, adding 20 gives level 2 with 0
			// exp.
			CurrentExp = 0;
			onLevelUp.Invoke();
			return true;
		}

		public void Reset()
		{
			Level = 1;
			CurrentExp = 0;
		}
	}
}
