/*
 * Adds a movie-ad check URL and a play interval, 600 by default, to the shared settings.
 */
using jp.co.Fentatro.CQCommon.MasterData;

namespace jp.co.Fentatro.CQHandG.MasterData
{
    /// <summary>
    /// 動画広告の設定を加えたゲーム設定
    /// </summary>
    public class GameSystemMaster : BaseGameSystemMaster
    {
        public string adMovieEnableCheckUrl;
        public int adMoviePlayInterval = 600;
    }
}
