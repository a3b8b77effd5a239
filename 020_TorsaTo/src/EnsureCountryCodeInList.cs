/*
 * Validation attribute that passes null or blank values and otherwise asks Country.ExistIsoCode
 * about the value's string form.
 */
using DORTAREN.SERVEROBRLib;
using System;
using System.ComponentModel.DataAnnotations;

namespace TorsaTo
{
    public class EnsureCountryCodeInList : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            // Whitespace-only counts as blank, so "  " passes, but non-blank values are checked
            // untrimmed.
            if (value == null || value.ToString().Trim() == "")
            {
                return true;
            }
            
            Country country = new Country();
            return country.ExistIsoCode(value.ToString());
        }
    }
    
}
