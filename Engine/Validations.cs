/*
 * Checks whether every character of a string is a hexadecimal digit.
 */
using System;
using System.Linq;

namespace BirtusEngine
{
    public static class Validations
    {
        public static bool HexadecimalInString(string pstrText)
        {
            // An empty string passes; a null string throws.
            return pstrText.All(Uri.IsHexDigit);
        }
    }
}
