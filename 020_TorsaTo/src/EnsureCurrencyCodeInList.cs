/*
 * Validation attribute that passes null or blank values and otherwise asks Currency.ExistIsoCode
 * about the value's string form.
 */
using DORTAREN.SERVEROBRLib;
using System;
using System.ComponentModel.DataAnnotations;

namespace TorsaTo
{
    public class EnsureCurrencyCodeInList : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            // Whitespace-only counts as blank, so "  " passes, but non-blank values are checked
            // untrimmed.
            if (value == null || value.ToString().Trim() == "")
            {
                return true;
            }
            
            Currency currency = new Currency();
            return currency.ExistIsoCode(value.ToString());
        }
    }
    
}
