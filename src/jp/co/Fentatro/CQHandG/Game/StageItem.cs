/*
 * Wraps one stage master-data row as a stage item. The constructor copies the row's id, level,
 * route (cast to the route enum) and model path. LoadModel hands that path to the shared resource
 * manager, which returns the model.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQHandG.Game
{
    /// <summary>
    /// ステージのアイテム情報
    /// </summary>
    public class StageItem : BaseStageItem
    {
        /// <summary>
        /// 魔神機の初期化
        /// </summary>
        /// <param name="item"></param>
        public StageItem(Entity_Stage.Param item)
        {
            this.id = item.Id;
            this.level = item.Level;
            this.route = (StoryRouteManager.Route)item.Route;
            this.resourcePath = item.ModelPath;
        }

        /// <summary>
        /// リソースをロードして、魔神機本体のモデルを返す
        /// </summary>
        public override GameObject LoadModel()
        {
            return SingletonMonoBehaviour<SingletonInitializer>.Instance.ResourceManager.LoadStage(resourcePath);
        }
    }
}
