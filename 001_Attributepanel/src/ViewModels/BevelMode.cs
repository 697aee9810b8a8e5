namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Indica le modalitá di Bevel consentite
    /// </summary>
    public enum BevelMode
    {
        /// <summary>
        /// Values are explicit, so reordering or inserting members keeps each mode's number
        /// unchanged.
        /// </summary>
        None = 0,
        Flat = 1,
        Round = 2,
        Chiseled = 3,
        RoundChiseled = 4,
        ChiseledRound = 5,
        CustomBevel = 6
    }
}
