using System;

namespace App.Errors
{
    /// <summary>
    /// Base of the connection event data.
    /// </summary>
    public abstract class ConnectionBase : EventArgs
    {
    }
}
