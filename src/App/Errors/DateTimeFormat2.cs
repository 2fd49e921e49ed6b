/*
 * Turns listing lines into TimeEntry objects: IsValidFormat looks for known tokens in the first
 * lines, Parse splits a line into fields and builds an entry, and ParseDate reads its date with
 * one group of exact patterns at a time. The field formatIndex carries the chosen group from one
 * Parse call to the next and only moves forward. When ParseDate moves to a later group, it stores
 * that group and then throws ParseFailureException.
 */
namespace App.Errors
{
    using System;
    using App.Logging;
    using Utilities;

    public class DateTimeFormat2 : DateFormatBase
    {
        private static readonly string FOLDER_1 = Strings.bof(".Ňɋ͓");
        private static readonly string FOLDER_2 = Strings.bof("/ŀɇ͋ѓ");
        private static readonly string EMPTY_ENTRY_MARKER = Strings.bof(".Ŏɇ͌");
        private static readonly int MINIMUM_FIELDS = 6;

        /// <summary>
        /// The three groups built below share the same two alternate patterns (same encoded inputs)
        /// and differ in their first one.
        /// </summary>
        private static readonly string YYYY_MM_DD = Strings.bof("ɱıɔ˝ͬ");
        private static readonly string YYYY_MM_DD_ALT_1 = Strings.bof("Ԏϭʅϑ˻");
        private static readonly string YYYY_MM_DD_ALT_2 = Strings.bof("Ȯɑҭӭ");
        private static readonly string MM_DD_YYYY = Strings.bof("Ɵɨŀϔ\u0383");
        private static readonly string MM_DD_YYYY_ALT_1 = Strings.bof("Ȯɑҭӭ");
        private static readonly string MM_DD_YYYY_ALT_2 = Strings.bof("Ԏϭʅϑ˻");
        private static readonly string DD_MM_YYYY = Strings.bof("Ùɯɭϓ\u0383");
        private static readonly string DD_MM_YYYY_ALT_1 = Strings.bof("Ȯɑҭӭ");
        private static readonly string DD_MM_YYYY_ALT_2 = Strings.bof("Ԏϭʅϑ˻");

        private static string[] SOLIDUS_YYYY_MM_DD = new string[] { YYYY_MM_DD, YYYY_MM_DD_ALT_1, YYYY_MM_DD_ALT_2 };
        private static string[] SOLIDUS_MM_DD_YYYY = new string[] { MM_DD_YYYY, MM_DD_YYYY_ALT_1, MM_DD_YYYY_ALT_2 };
        private static string[] SOLIDUS_DD_MM_YYYY = new string[] { DD_MM_YYYY, DD_MM_YYYY_ALT_1, DD_MM_YYYY_ALT_2 };

        private string[][] formats;

        private Logger log;
        /// <summary>
        /// Index into formats of the group in use; it starts at 0 and is never reset, so a group
        /// this instance has moved past is not tried again.
        /// </summary>
        private int formatIndex;

        public DateTimeFormat2()
        {
            formats = new string[][] { SOLIDUS_YYYY_MM_DD, SOLIDUS_MM_DD_YYYY, SOLIDUS_DD_MM_YYYY };
            log = Logger.GetLogger("DateTimeFormat2");
        }

        public override bool TimeIncludesSeconds
        {
            get { return true; }
        }

        public override string ToString()
        {
            return Strings.bof("Jŗȷ̲б");
        }

        public override bool IsValidFormat(string[] lines)
        {
            //Only look at the first lines
            int num = Math.Min(lines.Length, 10);
            bool hasKnownPattern = false;

            for (int i = 0; i < num; i++)
            {
                string line = lines[i];

                // IndexOf must be above 0, so a token at the very start of a line does not count;
                // the first and fourth tokens use the same encoded inputs as FOLDER_1 and
                // FOLDER_2.
                if (line.IndexOf(Strings.bof(".Ňɋ͓")) > 0 ||
                    line.IndexOf(Strings.bof("/łɊ͎ф")) > 0 ||
                    line.IndexOf(Strings.bof(".ŅɎ͓")) > 0 ||
                    line.IndexOf(Strings.bof("/ŀɇ͋ѓ")) > 0 ||
                    line.IndexOf(Strings.bof("/ŗɗ\u034Fч")) > 0 ||
                    line.IndexOf(Strings.bof(".ŏɋ̓")) > 0)
                {
                    hasKnownPattern = true;
                }
            }

            if (hasKnownPattern)
                return true;

            log.Debug("No known listing pattern found");
            return false;
        }

        public override TimeEntry Parse(string line)
        {
            string[] fields = WordSplitter.SplitWords(line);

            if (fields.Length <= 0)
                return null;

            // Checked before MINIMUM_FIELDS so that short marker lines still give an entry: size
            // 0, not a folder, DateTime.MinValue, named by the third field.
            if (fields.Length >= 3 && fields[1].Equals(EMPTY_ENTRY_MARKER))
            {
                DateTime noDate = DateTime.MinValue;
                TimeEntry emptyEntry = new TimeEntry(3, line, fields[2], 0L, false, ref noDate);
                emptyEntry.Owner = fields[0];

                return emptyEntry;
            }

            if (fields.Length < MINIMUM_FIELDS)
                return null;

            string owner = fields[0];
            // Int64.Parse throws on a non-numeric or too large size, and Parse lets that through.
            long size = Int64.Parse(fields[1]);
            string dateText = fields[2] + Strings.bof("!") + fields[3];
            // May throw ParseFailureException when ParseDate changes group, so this call gives no
            // entry for the line.
            DateTime lastModified = ParseDate(dateText);
            bool isFolder = false;
            if ((fields[4] == FOLDER_1) ||
                (fields[4] == FOLDER_2))
                isFolder = true;

            // A name ending in the suffix is kept whole and marks a folder even if fields[4] did
            // not; any other name loses its last character, so six characters become five.
            string name = fields[5];
            if (name.EndsWith(Strings.bof(".")))
            {
                isFolder = true;
            }
            else
            {
                name = name.Substring(0, name.Length - 1);
            }

            TimeEntry entry = new TimeEntry(3, line, name, size, isFolder, ref lastModified);
            entry.Owner = owner;

            return entry;
        }

        private DateTime ParseDate(string dateText)
        {
            DateTime date = DateTime.MinValue;

            // Once every group has failed, formatIndex stays at formats.Length and each later call
            // returns MinValue here.
            if (formatIndex >= formats.Length)
            {
                log.Warn("No date time format left to try");
                return DateTime.MinValue;
            }

            int start = formatIndex, end = formatIndex;

            // end and formatIndex advance together, so afterwards formatIndex names the matching
            // group, or equals formats.Length if none matched.
            for (; end < formats.Length; end++, formatIndex++)
            {
                try
                {
                    // Each group is an array, so ParseExact succeeds if any one of its patterns
                    // matches.
                    date = DateTime.ParseExact(dateText, formats[formatIndex], ParsingCulture.DateTimeFormat, global::System.Globalization.DateTimeStyles.None);

                    // A date more than two days past the local current time is rejected, and the
                    // next group is tried.
                    if (date > DateTime.Now.AddDays(2))
                    {
                        log.Debug("Time was past a few days in the future, searching for more accuracy");
                        continue;
                    }

                    break;
                }
                catch (FormatException)
                {
                }
            }

            if (formatIndex >= formats.Length)
            {
                log.Warn("We were unable to find a date time that was acurate");
                return DateTime.MinValue;
            }

            //A later format matched than the one used so far
            if (formatIndex > start)
            {
                throw new ParseFailureException();
            }

            return date;
        }
    }
}
