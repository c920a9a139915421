/*
 * Serializable enum of two numeral styles for ranges: Roman and Arabic.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public enum RangeFormat
    {
        RomanNumerals,

        ArabicNumerals
    }
}
