/*
 * Implemented by scene objects that SceneManager loads and saves.
 */
namespace jp.co.Fentatro.CQCommon.Common
{
	public interface IPlayDataControl
	{
		void LoadData(PlayData data);
		void SaveData();
	}
}
