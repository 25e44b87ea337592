/*
 * After the base initialization, builds the game's ads master and fills the stage master and
 * collection item list from the first sheet of their resource assets, wrapping each row in the
 * game's item types.
 */
using System.Linq;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.MasterData;
using jp.co.Fentatro.CQHandG.Game;
using jp.co.Fentatro.CQHandG.MasterData;

namespace jp.co.Fentatro.CQHandG.Common
{
    /// <summary>
    /// ゲーム固有のマスター（広告・ステージ・コレクションアイテム）を作る
    /// </summary>
    public class ExMasterDataManager : MasterDataManager
    {
        public override void Init()
        {
            base.Init();
            Ads = new AdsMaster();
            Ads.Init();
            // Each row is cast up to its base type so the shared code can use the lists.
            StageMaster = new BaseStageMaster(Resources.Load<Entity_Stage>("MasterData/Stage").sheets[0].list
                .Select(param => (BaseStageItem)new StageItem(param)).ToList());
            CollectionItems = Resources.Load<Entity_CollectionItem>("MasterData/CollectionItem").sheets[0].list
                .Select(param => (BaseCollectionItem)new CollectionItem(param)).ToList();
        }
    }
}
