/*
 * Contract for loading prefabs by path and naming capture image files; BaseResourceManager
 * implements it.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	public interface IResourceManager
	{
		GameObject LoadCharacter(string path);
		GameObject LoadStage(string path);
		GameObject LoadResourceObject(string path);
		string GetCollectionItemCapturePath(int id, bool isComplete);
		string GetCompleteCollectionItemCapturePath(int id);
		string GetNotCompleteCollectionItemCapturePath(int id);
		string GetSNSPath(int id);
	}
}
