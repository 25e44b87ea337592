/*
 * Serializable pair of stock count and exp granted per use, for one item type.
 */
using System;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 経験値アイテム一種類の所持数と経験値
	/// </summary>
	[Serializable]
	public class ExpItem
	{
		public enum ItemType
		{
			Small,
			Large
		}

		public int stock;
		public int exp;

		public ExpItem(int stock, int exp)
		{
			this.stock = stock;
			this.exp = exp;
		}
	}
}
