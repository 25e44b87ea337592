/*
 * Declares the single store currency, a bonus ticket; StartBonus spends one of these per use.
 */
using Soomla.Store;

namespace jp.co.Fentatro.CQHandG.Game
{
    /// <summary>
    /// ストアで扱う通貨（ボーナスチケット）
    /// </summary>
    public class SoomlaAssets : IStoreAssets
    {
        public VirtualCurrency[] GetCurrencies()
        {
            return new[] { new VirtualCurrency("Bonus Ticket", "Starts a bonus time", "bonus_ticket") };
        }
    }
}
