namespace Belmemex.client.Public
{
    /// <summary>
    /// Localized text
    /// </summary>
    public class LocData : ILocData
    {
        #region ILocData

        /// <summary>
        /// French text
        /// </summary>
        public string fr { get; set; }

        /// <summary>
        /// Spanish text
        /// </summary>
        public string es { get; set; }

        /// <summary>
        /// English text
        /// </summary>
        public string en { get; set; }

        /// <summary>
        /// Portuguese text
        /// </summary>
        public string pt { get; set; }

        /// <summary>
        /// Italian text
        /// </summary>
        public string it { get; set; }

        #endregion ILocData
    }
}
