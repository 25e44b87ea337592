/*
 * Chooses the cut-in frames for an effect kind and level and hands them to the base animation's
 * sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// カットイン：演出の種類とレベルでコマを選ぶ
	/// </summary>
	public class CutoinAnimation : SpriteAnimationBase
	{
		public enum EFFECT_ACTION
		{
			SIMPLE,
			RICH
		}

		[Serializable]
		public class LevelSprites
		{
			public int level;
			public Sprite[] sprites;
		}

		[SerializeField]
		private Sprite[] simpleSprites;

		[SerializeField]
		private Sprite[] richSprites;

		/// <summary>
		/// レベル専用のコマ（ないレベルは共通のコマ）
		/// </summary>
		[SerializeField]
		private List<LevelSprites> simpleLevelSprites = new List<LevelSprites>();

		[SerializeField]
		private List<LevelSprites> richLevelSprites = new List<LevelSprites>();

		public void SetEffectLevel(EFFECT_ACTION action, int level)
		{
			bool simple = action == EFFECT_ACTION.SIMPLE;
			LevelSprites own = (simple ? simpleLevelSprites : richLevelSprites).Find(l => l.level == level);
			// A level entry with no sprites also falls back. Example: RICH at level 4, with
			// entries only for levels 2 and 3, uses richSprites.
			sprites = own != null && own.sprites.Length > 0 ? own.sprites : (simple ? simpleSprites : richSprites);
		}
	}
}
