/*
 * Lists named integer codes for data types, which Field.Type reads and writes as a 32-bit integer.
 * Members are not in numeric order, and each name has its own explicit value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("0000051F-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("b691e011-1797-432e-907a-4d8c69339129", "ADODB.DataTypeEnum")]
    public enum DataTypeEnum
    {
        /// <summary>
        /// An integer from COM that matches no member still converts to this enum, and ToString
        /// then returns its digits instead of a name.
        /// </summary>
        adEmpty = 0,
        adTinyInt = 16,
        adSmallInt = 2,
        adInteger = 3,
        adBigInt = 20,
        adUnsignedTinyInt = 17,
        adUnsignedSmallInt = 18,
        adUnsignedInt = 19,
        adUnsignedBigInt = 21,
        adSingle = 4,
        adDouble = 5,
        adCurrency = 6,
        adDecimal = 14,
        adNumeric = 131,
        adBoolean = 11,
        adError = 10,
        adUserDefined = 132,
        adVariant = 12,
        adIDispatch = 9,
        adIUnknown = 13,
        adGUID = 72,
        adDate = 7,
        adDBDate = 133,
        adDBTime = 134,
        adDBTimeStamp = 135,
        adBSTR = 8,
        adChar = 129,
        adVarChar = 200,
        adLongVarChar = 201,
        adWChar = 130,
        adVarWChar = 202,
        adLongVarWChar = 203,
        adBinary = 128,
        adVarBinary = 204,
        adLongVarBinary = 205,
        adChapter = 136,
        adFileTime = 64,
        adPropVariant = 138,
        adVarNumeric = 139,
        /// <summary>
        /// The only member above 205: 8192 is a single bit that none of the other members sets.
        /// </summary>
        adArray = 8192
    }
}
