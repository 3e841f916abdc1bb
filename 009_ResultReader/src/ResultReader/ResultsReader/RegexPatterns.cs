/*
 * Regex fragments, one per type name, for building parse patterns; none of them is anchored, so
 * each can match inside longer text.
 */
using System;

namespace ResultReader.Patterns
{
    class RegexPatterns
    {
        public const string String = @"[\w\d\S]+";
        public const string Int16 = @"-[0-9]+|[0-9]+";
        public const string UInt16 = @"[0-9]+";
        public const string Int32 = @"-[0-9]+|[0-9]+";
        public const string UInt32 = @"[0-9]+";
        public const string Int64 = @"-[0-9]+|[0-9]+";
        public const string UInt64 = @"[0-9]+";
        /// <summary>
        /// Single and Decimal allow an optional minus and an optional integer part, so ".5" and
        /// "-3.25" both match; Double also allows a leading "+".
        /// </summary>
        public const string Single = @"[-]?[0-9]*[.]?[0-9]+";
        public const string Double = @"[-+]?([0-9]*\.[0-9]+|[0-9]+)";
        public const string Boolean = "true|false";
        /// <summary>
        /// Byte and SByte accept one to three digits and do not check the value range.
        /// </summary>
        public const string Byte = @"[0-9]{1,3}";
        public const string SByte = @"-[0-9]{1,3}|[0-9]{1,3}";
        public const string Char = @"[\w\S]{1}";
        public const string Decimal = @"[-]?[0-9]*[.]?[0-9]+";
    }
}
