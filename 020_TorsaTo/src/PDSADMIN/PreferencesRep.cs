namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: PreferencesRep</para>
    /// <para>Description: Response implementation for the web method 'GetPreferences'.</para>
    /// </summary>
    public class PreferencesRep : ErrorRep
    {
        /// <summary>
        /// Preferences text for the requested widget, stored as JSON.
        /// </summary>
        public string preferences { get; set; }
    }
}
