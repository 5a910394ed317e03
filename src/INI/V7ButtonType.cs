namespace Privifen.V7000.INI
{
    /// <summary>
    /// Choices allowed for our Screen Button Types
    /// </summary>
    public enum V7ButtonType
    {
        /// <summary>
        /// Zero is the value an unset button type field holds.
        /// </summary>
        None = 0,
        PlaySequence,
        WindowControl,
        Scripting
    }
}
