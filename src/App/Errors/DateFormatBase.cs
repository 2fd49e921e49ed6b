using System.Globalization;

namespace App.Errors
{
    /// <summary>
    /// Base of the parsers of one server kind's directory listings.
    /// </summary>
    public abstract class DateFormatBase
    {
        /// <summary>The culture the listing's dates are parsed in.</summary>
        protected CultureInfo ParsingCulture
        {
            get { return CultureInfo.InvariantCulture; }
        }

        public abstract bool TimeIncludesSeconds { get; }

        /// <summary>True when the lines look like a listing of this kind.</summary>
        public abstract bool IsValidFormat(string[] lines);

        /// <summary>One listing line as an entry, or null when the line holds none.</summary>
        public abstract TimeEntry Parse(string line);
    }
}
