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
        private int counter;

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
            string[] vars = WordSplitter.SplitWords(line);

            if (vars.Length <= 0)
                return null;

            if (vars.Length >= 3 && vars[1].Equals(EMPTY_ENTRY_MARKER))
            {
                DateTime noDate = DateTime.MinValue;
                TimeEntry emptyEntry = new TimeEntry(3, line, vars[2], 0L, false, ref noDate);
                emptyEntry.Owner = vars[0];

                return emptyEntry;
            }

            if (vars.Length < MINIMUM_FIELDS)
                return null;

            string user = vars[0];
            long points = Int64.Parse(vars[1]);
            string pathDate = vars[2] + Strings.bof("!") + vars[3];
            DateTime pathDateTime = ParsePathDate(pathDate);
            bool isFolder = false;
            if ((vars[4] == FOLDER_1) ||
                (vars[4] == FOLDER_2))
                isFolder = true;

            string pageTitle = vars[5];
            if (pageTitle.EndsWith(Strings.bof(".")))
            {
                isFolder = true;
            }
            else
            {
                pageTitle = pageTitle.Substring(0, pageTitle.Length - 1);
            }

            TimeEntry usEntry = new TimeEntry(3, line, pageTitle, points, isFolder, ref pathDateTime);
            usEntry.Owner = user;

            return usEntry;
        }

        private DateTime ParsePathDate(string results)
        {
            DateTime resultsDate = DateTime.MinValue;

            if (counter >= formats.Length)
            {
                log.Warn("No date time format left to try");
                return DateTime.MinValue;
            }

            int start = counter, end = counter;

            for (; end < formats.Length; end++, counter++)
            {
                try
                {
                    resultsDate = DateTime.ParseExact(results, formats[counter], ParsingCulture.DateTimeFormat, global::System.Globalization.DateTimeStyles.None);

                    if (resultsDate > DateTime.Now.AddDays(2))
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

            if (counter >= formats.Length)
            {
                log.Warn("We were unable to find a date time that was acurate");
                return DateTime.MinValue;
            }

            //A later format matched than the one used so far
            if (counter > start)
            {
                throw new ParseFailureException();
            }

            return resultsDate;
        }
    }
}
