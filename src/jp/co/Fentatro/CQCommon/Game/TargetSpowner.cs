/*
 * Base spawner. Update calls EnemySpown every enemySpownInterval seconds, and EnemySpown does
 * nothing until overridden. Spown instantiates a stage item's model under a holder and sets its
 * normal or zombie look. StageSpown keeps a single stage model in CharacterHolder by destroying
 * the previous one. The clear methods destroy holder children, and Reset clears both enemies and
 * bonus targets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// ステージ・敵・ボーナスターゲットの生成と片付け
	/// </summary>
	public abstract class TargetSpowner : MonoBehaviour
	{
		[SerializeField]
		protected Transform levelUpCharacterSpownPosition;

		[SerializeField]
		protected List<Transform> enemySpownPositions = new List<Transform>();

		[SerializeField]
		protected List<Transform> bonusSpownPositions = new List<Transform>();

		[SerializeField]
		protected bool enemyIsMovable = true;

		[SerializeField]
		protected GameObject EnemyHolder;

		[SerializeField]
		protected GameObject CharacterHolder;

		[SerializeField]
		protected GameObject CollectionField;

		[SerializeField]
		protected GameObject BonusCharacterHolder;

		/// <summary>
		/// 敵を出す間隔（秒）
		/// </summary>
		[SerializeField]
		private float enemySpownInterval = 5f;

		protected List<GameObject> _bookChara = new List<GameObject>();
		protected int _bonusCount;

		private GameObject stageModel;
		private float spownTimer;

		private void Update()
		{
			// The timer runs whenever this component updates; resetting it to 0 drops any time
			// beyond the interval.
			spownTimer += Time.deltaTime;
			if (spownTimer >= enemySpownInterval)
			{
				spownTimer = 0;
				EnemySpown();
			}
		}

		/// <summary>
		/// ステージアイテムのモデルを生成して holder の下に置く（ワールド位置のまま）
		/// </summary>
		public GameObject Spown(BaseStageItem item, GameObject holder, Vector3 position, bool isCollected)
		{
			GameObject model = item.LoadModel();
			// Uses the model's own rotation; a null model from LoadModel throws here.
			GameObject obj = (GameObject)Instantiate(model, position, model.transform.rotation);
			// worldPositionStays true keeps the spawn position instead of treating it as local to
			// the holder.
			obj.transform.SetParent(holder.transform, true);
			TargetController controller = obj.GetComponent<TargetController>();
			if (controller != null)
			{
				if (isCollected)
				{
					controller.SetNormal();
				}
				else
				{
					controller.SetZombie();
				}
			}
			return obj;
		}

		public void StageSpown(BaseStageItem item)
		{
			// Destroy takes effect at frame end, so the old and new models both exist for the rest
			// of this frame.
			Destroy(stageModel);
			stageModel = Spown(item, CharacterHolder, CharacterHolder.transform.position, true);
		}

		public void StageClear()
		{
			Destroy(stageModel);
			// The holder stays hidden until CharacterActive is called; StageSpown alone does not
			// reactivate it.
			CharacterHolder.SetActive(false);
		}

		public void CharacterActive()
		{
			CharacterHolder.SetActive(true);
		}

		public int CountEnemy()
		{
			// Counts direct children, so objects destroyed this frame are still counted until
			// frame end.
			return EnemyHolder.transform.childCount;
		}

		public void EnemyClear()
		{
			ClearChildren(EnemyHolder);
		}

		public void BonusClear()
		{
			ClearChildren(BonusCharacterHolder);
			_bonusCount = 0;
		}

		public void Reset()
		{
			EnemyClear();
			BonusClear();
		}

		private static void ClearChildren(GameObject holder)
		{
			foreach (Transform child in holder.transform)
			{
				Destroy(child.gameObject);
			}
		}

		public virtual GameObject EnemySpown()
		{
			return null;
		}

		public virtual GameObject CollectionBookSpown(BaseCollectionItem item, int cnt)
		{
			return null;
		}

		public virtual void BonusSpown(BaseCollectionItem item)
		{
		}
	}
}
