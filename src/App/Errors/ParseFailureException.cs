using System;

namespace App.Errors
{
    /// <summary>
    /// Thrown when a listing line can't be read with the date format used so far.
    /// </summary>
    public class ParseFailureException : ApplicationException
    {
    }
}
