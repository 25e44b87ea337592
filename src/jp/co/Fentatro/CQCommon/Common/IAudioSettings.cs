/*
 * Setup hook that AudioManager.Init calls on its own GameObject.
 */
namespace jp.co.Fentatro.CQCommon.Common
{
	public interface IAudioSettings
	{
		void Init();
	}
}
