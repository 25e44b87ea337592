using System.Collections.Generic;

namespace jp.co.Fentatro.CQCommon.MasterData
{
	/// <summary>
	/// 広告IDマスター（広告オブジェクト名ごとの iOS / Android ID）
	/// </summary>
	public class BaseAdsMaster
	{
		public class IdSet
		{
			public string iOS;
			public string android;

			public IdSet(string iOS, string android)
			{
				this.iOS = iOS;
				this.android = android;
			}
		}

		protected Dictionary<string, IdSet> _dic = new Dictionary<string, IdSet>();

		public virtual void Init()
		{
		}

		public string GetId(string controllerId)
		{
			IdSet ids;
			if (!_dic.TryGetValue(controllerId, out ids))
			{
				return null;
			}
#if UNITY_IOS
			return ids.iOS;
#else
			return ids.android;
#endif
		}
	}
}
