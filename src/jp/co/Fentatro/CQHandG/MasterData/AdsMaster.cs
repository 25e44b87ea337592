/*
 * Reads the ads master-data asset and fills the base dictionary, keyed by controller id, with each
 * row's iOS and Android ad ids. A leading "@" is removed from either id, so "@abc" is stored as
 * "abc". Null ids and ids without the prefix are stored unchanged. Only the first sheet of the
 * asset is read.
 */
using jp.co.Fentatro.CQCommon.MasterData;
using UnityEngine;

namespace jp.co.Fentatro.CQHandG.MasterData
{
    /// <summary>
    /// 広告の管理
    /// </summary>
    public class AdsMaster : BaseAdsMaster
    {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdsMaster() : base()
		{
		}

		public override void Init()
		{
            var entity = Resources.Load("MasterData/Ads") as Entity_Ads;
            foreach (var param in entity.sheets[0].list)
            {
                string iOS;
                if (param.iOSId != null && param.iOSId.StartsWith("@"))
                {
                    iOS = param.iOSId.Substring(1);
                }
                else
                {
                    iOS = param.iOSId;
                }

                string android;
                if (param.androidId != null && param.androidId.StartsWith("@"))
                {
                    android = param.androidId.Substring(1);
                }
                else
                {
                    android = param.androidId;
                }

                _dic.Add(param.controllerId, new IdSet(iOS, android));
			}
		}
    }
}
