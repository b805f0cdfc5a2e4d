using System.IO;
using System.Net.Sockets;

namespace BirtusEngine.Sockets
{
    /// <summary>
    /// A message, either way, is the two-character command followed by its text.
    /// </summary>
    public class SocketClient
    {
        public delegate void ReceiveDataEventHandler(string pstrCommand, string pstrData);

        public event ReceiveDataEventHandler ReceiveData;

        private TcpClient mobjClient;

        public SocketClient(string pstrHost, int pintTCPPort)
        {
            mobjClient = new TcpClient(pstrHost, pintTCPPort);
        }

        /// <summary>
        /// Sends the message, waits for the reply and raises ReceiveData with it before returning.
        /// </summary>
        public void SendData(string pstrCommand, string pstrData)
        {
            Write(mobjClient.GetStream(), pstrCommand, pstrData);
            string[] lstrReply = Read(mobjClient.GetStream());
            ReceiveData?.Invoke(lstrReply[0], lstrReply[1]);
        }

        public void CloseConnection()
        {
            mobjClient.Close();
        }

        internal static void Write(Stream pobjStream, string pstrCommand, string pstrData)
        {
            new BinaryWriter(pobjStream).Write(pstrCommand + pstrData);
        }

        internal static string[] Read(Stream pobjStream)
        {
            string lstrMessage = new BinaryReader(pobjStream).ReadString();
            return new[] { lstrMessage.Substring(0, 2), lstrMessage.Substring(2) };
        }
    }
}
