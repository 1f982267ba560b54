using System;

namespace Tools
{
    public static class MyStrings
    {
        /// <summary>
        /// Splits subtitle text into its lines at \r\n, \n or \r.
        /// </summary>
        public static string[] SplitLines(string text)
        {
            return text.Replace("\r\n", "\n").Split(new[] { '\n', '\r' });
        }

        /// <summary>
        /// The length of the longest line, not counting the colour codes 16 to 23.
        /// </summary>
        public static int SubsMaxLinesLen(string[] lines)
        {
            int max = 0;
            foreach (var ln in lines)
            {
                int len = 0;
                foreach (char ch in ln)
                {
                    if (ch < 16 || ch > 23)
                        len++;
                }
                max = Math.Max(max, len);
            }
            return max;
        }

        /// <summary>
        /// Counts the leading spaces, and the trailing spaces of what is left after them.
        /// </summary>
        public static void DetectLeftRightSpaces(string s, out int leftSpaces, out int rightSpaces)
        {
            leftSpaces = 0;
            while (leftSpaces < s.Length && s[leftSpaces] == ' ')
                leftSpaces++;
            rightSpaces = 0;
            while (rightSpaces < s.Length - leftSpaces && s[s.Length - 1 - rightSpaces] == ' ')
                rightSpaces++;
        }
    }
}
