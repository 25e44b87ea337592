/*
 * Save and load contract for scene managers.
 */
namespace jp.co.Fentatro.CQCommon.Common
{
	public interface ISceneManager
	{
		void Save();
		void Load();
	}
}
