using System;

namespace Utilities
{
    public static class WordSplitter
    {
        /// <summary>
        /// The words of a line, split on runs of white space.
        /// </summary>
        public static string[] SplitWords(string line)
        {
            return line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
