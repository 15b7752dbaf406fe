using System;
using System.Collections;

namespace Microreader_Demo_Software
{
    /// <summary>
    /// Compares strings in natural order: runs of digits compare by their value, so COM9 comes
    /// before COM10. Null entries sort first.
    /// </summary>
    public class AlphanumComparatorFast : IComparer
    {
        public int Compare(object x, object y)
        {
            string s1 = x as string;
            string s2 = y as string;
            if (s1 == null || s2 == null)
                return (s1 == null ? 0 : 1) - (s2 == null ? 0 : 1);

            int marker1 = 0, marker2 = 0;
            while (marker1 < s1.Length && marker2 < s2.Length)
            {
                string chunk1 = Chunk(s1, ref marker1);
                string chunk2 = Chunk(s2, ref marker2);
                int result;
                if (char.IsDigit(chunk1[0]) && char.IsDigit(chunk2[0]))
                {
                    string number1 = chunk1.TrimStart('0'), number2 = chunk2.TrimStart('0');
                    result = number1.Length != number2.Length ? number1.Length - number2.Length : string.CompareOrdinal(number1, number2);
                }
                else
                    result = string.CompareOrdinal(chunk1, chunk2);
                if (result != 0) return result;
            }
            return (s1.Length - marker1) - (s2.Length - marker2);
        }

        // The run of digits, or of other characters, that starts at marker.
        private static string Chunk(string s, ref int marker)
        {
            int start = marker;
            bool digits = char.IsDigit(s[marker]);
            while (marker < s.Length && char.IsDigit(s[marker]) == digits) marker++;
            return s.Substring(start, marker - start);
        }
    }
}
