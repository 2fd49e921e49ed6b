/*
 * Holds a server address, port and connected flag as a read-only snapshot. The values are fixed by
 * the constructor and exposed only through getters.
 */
namespace App.Errors
{
    public class ConnectionInfo : ConnectionBase
    {
        private string serverAddress;
        private int serverPort;
        private bool isConnected;

        /// <summary>
        /// Internal, so only code in this assembly can create one. The values are stored exactly as
        /// given, with no checks on the address or port range.
        /// </summary>
        internal ConnectionInfo(string address, int port, bool connected)
        {
            this.serverAddress = address;
            this.serverPort = port;
            this.isConnected = connected;
        }

        public string ServerAddress
        {
            get
            {
                return this.serverAddress;
            }
        }

        public int ServerPort
        {
            get
            {
                return this.serverPort;
            }
        }

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
        }
    }
}
