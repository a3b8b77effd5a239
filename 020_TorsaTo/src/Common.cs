using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace TorsaTo
{
    /// <summary>
    /// Error numbers the DTS bank statement / general ledger operations put in Erreur.number
    /// (0 stays success; 998 and 999 are the access refusals of Histo).
    /// </summary>
    public enum Errors
    {
        ParseJSON = 1,
        FileNotFound = 2,
        Import = 3,
        Histo = 4
    }

    /// <summary>
    /// Marks a request/reply class whose messages the service's message inspection may look at.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class MessageInspectorAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a request/reply class left out of instrumentation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method, Inherited = false)]
    public sealed class DoNotInstrumentAttribute : Attribute
    {
    }

    /// <summary>
    /// Checks a BIC (ISO 9362): 4 letters bank, 2 letters country, 2 letters or digits location,
    /// then an optional 3 letters or digits branch.
    /// </summary>
    public class EnsureBIC : ValidationAttribute
    {
        private static readonly Regex m_oBic = new Regex("^[A-Z]{4}[A-Z]{2}[A-Z0-9]{2}([A-Z0-9]{3})?$");

        public override bool IsValid(object value)
        {
            // Null or blank input passes, so pairing with Required is what makes the BIC
            // mandatory.
            if (value == null || value.ToString().Trim() == "")
            {
                return true;
            }

            return m_oBic.IsMatch(value.ToString());
        }
    }
}
