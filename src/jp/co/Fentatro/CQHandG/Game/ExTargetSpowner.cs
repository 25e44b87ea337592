/*
 * Builds scene instances of stage and collection items under holder objects. Each public spawn
 * method passes an item to a Spown overload, then adjusts the result's tag, render layer (taken
 * from a CameraChanger camera), scale and Animator for its use. Enemy and bonus spawns are capped:
 * enemies by an ExpItemManager stock limit, bonus models by a counter checked against a
 * master-data maximum. Both take their start point from GetSpownPosition. Book models are laid out
 * in a row and recorded in _bookChara.
 */
using System.Collections.Generic;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQHandG.Game
{
    public class ExTargetSpowner : TargetSpowner
    {
        /// <summary>
        /// stageitemのレベルアップ成長アニメーションスパウン
        /// </summary>
        /// <returns>The up stage item spown.</returns>
        /// <param name="item">Item.</param>
        public virtual GameObject LvupStageItemSpown(BaseStageItem item)
        {
            if (item == null)
            {
                return null;
            }

            // This uses the four-argument Spown with this object as holder. The result goes on the
            // base camera's layer at a quarter scale, and its child Animator component is
            // destroyed.
            GameObject obj = Spown(item, this.gameObject, levelUpCharacterSpownPosition.position, true);
            obj.SetLayer(SingletonMonoBehaviour<CameraChanger>.Instance.getBaseCamera().gameObject.layer);
            obj.transform.localScale = Vector3.one * 0.25f;
            Destroy(obj.GetComponentInChildren<Animator>());

            return obj;
        }


        /// <summary>
        /// コレクションアイテムのモデルを生成してholderの下に配置する。
        /// </summary>
        /// <returns>The spown.</returns>
        /// <param name="item">Item.</param>
        public GameObject Spown(BaseCollectionItem item,
                                   GameObject holder,
                                   Vector3 spownPosition,
                                   Vector3 centerPosition,
                                   bool isCollected = false,
                                   bool useNavMesh = false,
                                   bool worldPositionStay = true,
                                   bool isOdekake = false,
                                   bool inBook = false)
        {
            if (item == null)
            {
                Debug.LogWarning("cannot spown. collection item is null.");
                return null;
            }

            GameObject model;
            // When inBook is set, the book-display model is loaded through a cast to
            // CollectionItem; otherwise LoadModel picks the model using isOdekake.
            if (! inBook)
            {
                model = item.LoadModel(isOdekake);
            }
            else
            {
                model = ((CollectionItem)item).LoadBookObjectModel();
            }

            // The clone keeps the prefab's own rotation. SetParent with worldPositionStay true
            // keeps its world placement, while false reinterprets spownPosition as local to
            // holder.
            GameObject character = (GameObject)Instantiate(model, spownPosition, model.transform.rotation);
            character.transform.SetParent(holder.transform, worldPositionStay);


            // A model without a TargetController is returned as a plain instance. With one, the
            // item and center are stored, and isCollected chooses the normal or zombie state.
            TargetController controller = character.GetComponent<TargetController>();
            if (controller != null)
            {
                controller.CollectionItem = item;
                controller.CenterPosition = centerPosition;

                if (isCollected)
                {
                    controller.SetNormal();
                }
                else
                {
                    controller.SetZombie();
                }

                if (useNavMesh)
                {
                    character.GetComponent<NavMeshAgent>().enabled = true;
                }
            }

            return character;
        }


        /// <summary>
        /// enemy専用。上限に達していなければ敵を生成する。
        /// </summary>
        /// <returns>The enemy spown.</returns>
        public override GameObject EnemySpown()
        {
            // Spawning is refused once the count reaches the limit; for example, with a limit of 5
            // and 5 enemies present, null is returned.
            if (CountEnemy() >= SingletonMonoBehaviour<ExpItemManager>.Instance.smallExpItemStockLimit)
            {
                return null;
            }

            BaseCollectionItem collectionItem =  SingletonMonoBehaviour<CollectItemManager>.Instance.GetSpownableEnemy();

            Vector3 spownPosition = GetSpownPosition(enemySpownPositions);

            // The flags request the zombie state, an enabled NavMeshAgent, a kept world position
            // and isOdekake true.
            GameObject obj = Spown(collectionItem, this.EnemyHolder, spownPosition, this.EnemyHolder.transform.position, false, true, true, true);

            // Spown returns null for a null item, so the setup below is skipped in that case.
            if (obj != null)
            {
                obj.tag = "Target";

                obj.SetLayer(SingletonMonoBehaviour<CameraChanger>.Instance.getOnigashimaCamera().gameObject.layer);

                TargetController controller = obj.GetComponent<TargetController>();
                controller.SetMovable(enemyIsMovable);

                Destroy(obj.GetComponentInChildren<Animator>());

                // A uniform scale from the controller replaces the prefab's own scale.
                float scale = controller.GetScale();

                obj.transform.localScale = new Vector3(scale, scale, scale);
            }

            return obj;
        }

        /// <summary>
        /// holder系の生成時立ち位置判定をするときは必ずこっちを読む。
        /// cameraを固定位置にしたところで、地面の起伏 <- これで判定終了になってしまうのでこれを避けるように最大数字指定。
        /// </summary>
        /// <returns>The spown position.</returns>
        protected Vector3 GetSpownPosition(List<Transform> positions)
        {
            // Points are tried in list order, so the list must hold at least one. For each, a ray
            // is cast upward from 100 units below, up to 1000 units long, and the first point
            // whose ray hits nothing is returned. If every ray hits, the last point is returned.
            // For example, with points A and B, where A's ray hits ground and B's does not, B is
            // returned.
            Vector3 pos = positions[0].position;
            RaycastHit hit;

            for (int i = 0; i < positions.Count; i++)
            {
                pos = positions[i].position;
                // とりあえず最大値100m
                Vector3 floatingPos = new Vector3(pos.x, pos.y - 100f, pos.z);
                bool isbreak = Physics.Raycast(floatingPos, Vector3.up, out hit, 1000f);

                if (!isbreak)
                {
                    break;
                }
            }

            return pos;
        }

        /// <summary>
        /// 落ちモノ図鑑表示用生成
        /// </summary>
        /// <returns>The book spown.</returns>
        /// <param name="item">Item.</param>
        public override GameObject CollectionBookSpown(BaseCollectionItem item, int cnt)
        {
            // + offset
            Vector3 spownPosition = Vector3.zero + Vector3.left * cnt * 10;
            // Model number cnt lands at x = -10 * cnt, y = 3; for example, cnt 2 gives (-20, 3,
            // 0).
            spownPosition.y = spownPosition.y + 3;

            bool isCollected = item.IsCompleteItem();

            // worldPositionStay false makes the position local to CollectionField, inBook true
            // loads the book model, and no NavMesh is used.
            GameObject obj = Spown(item, this.CollectionField, spownPosition, this.CharacterHolder.transform.position, isCollected, false, false, false, true);
            Destroy(obj.GetComponentInChildren<Animator>());

            TargetController controller = obj.GetComponent<TargetController>();

            float scale = controller.GetCollectionBookScale();
            obj.transform.localScale = new Vector3(scale, scale, scale);
            obj.SetLayer(SingletonMonoBehaviour<CameraChanger>.Instance.getBaseCamera().gameObject.layer);

            this._bookChara.Add(obj);

            return obj;
        }

        /// <summary>
        /// ケーキ生成特別バージョン。
        /// </summary>
        /// <returns>The spown.</returns>
        /// <param name="item">Item.</param>
        public override void BonusSpown(BaseCollectionItem item)
        {
            if (item == null)
            {
                return;
            }

            // _bonusCount is raised at the end of each spawn, so with bonusTargetMax 3 the fourth
            // call spawns nothing.
            if (this._bonusCount >= SingletonMonoBehaviour<MasterDataManager>.Instance.GameSystem.bonusTargetMax)
            {
                return;
            }

            Vector3 pos = GetSpownPosition(this.bonusSpownPositions);
            GameObject obj = Spown(item, this.BonusCharacterHolder, pos, this.BonusCharacterHolder.transform.position, false, true, true, true);

            obj.tag = "Target";
            obj.SetLayer(SingletonMonoBehaviour<CameraChanger>.Instance.getBonusCamera().gameObject.layer);

            TargetController controller = obj.GetComponent<TargetController>();
            // Bonus models are kept still, unlike enemies whose movability follows enemyIsMovable;
            // their Animator is not removed.
            controller.SetMovable(false);

            float scale = controller.GetScale();

            obj.transform.localScale = new Vector3(scale, scale, scale);
            this._bonusCount++;
        }

        /// <summary>
        /// レベルアップ成長アニメーションのキャラクター生成
        /// </summary>
        public GameObject LvupCharacterSpown(StageItem item)
        {
            if (item == null)
            {
                return null;
            }

            // This follows the same steps as LvupStageItemSpown, but for a StageItem and at 0.3
            // scale instead of 0.25.
            GameObject obj = Spown(item, this.gameObject, levelUpCharacterSpownPosition.position, true);
            obj.SetLayer(SingletonMonoBehaviour<CameraChanger>.Instance.getBaseCamera().gameObject.layer);
            obj.transform.localScale = Vector3.one * 0.3f;
            Destroy(obj.GetComponentInChildren<Animator>());

            return obj;
        }
    }
}
