/*
 * Abstract contract for a collection item: story text (whole or paged), model loading with or
 * without the isOdekake flag, stage and completion checks, capture file path, and level, exp, id,
 * name and route.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// コレクションアイテムの基底
	/// </summary>
	public abstract class BaseCollectionItem
	{
		public abstract string GetBeforeStory();
		public abstract string[] GetPagedBeforeStory();
		public abstract string GetAfterStory();
		public abstract GameObject LoadModel(bool isOdekake);
		public abstract GameObject LoadModel();
		public abstract bool IsCurrentStageItem();
		public abstract bool IsCompleteItem();
		public abstract string GetCapturePath(bool isComplete);
		public abstract int Level { get; set; }
		public abstract int Exp { get; set; }
		public abstract int Id { get; set; }
		public abstract string Name { get; set; }
		public abstract StoryRouteManager.Route Route { get; set; }
	}
}
