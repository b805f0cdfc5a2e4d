/*
 * Reads messages from each client in an endless loop and raises ReceiveData with the command, the
 * text, the client's IP and port, and the stream as the channel. Handlers answer by passing that
 * channel to SendResponse.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace BirtusEngine.Sockets
{
    /// <summary>
    /// Raises ReceiveData for each message of a client; SendResponse answers on the message's channel.
    /// </summary>
    public class SocketServer : TcpServer
    {
        public event Action<string, string, string, int, object> ReceiveData;

        public SocketServer(string pstrIP, int pintTCPPort)
        {
            Listen(pstrIP, pintTCPPort);
        }

        public void SendResponse(string pstrCommand, string pstrData, object pobjChannel)
        {
            // The channel must be the stream object handed out by ReceiveData, or the cast fails.
            SocketClient.Write((Stream)pobjChannel, pstrCommand, pstrData);
        }

        protected override void Serve(NetworkStream pobjStream, string pstrIP, int pintTCPPort)
        {
            // The loop ends only when Read throws, for example at end of stream after the client
            // closes.
            while (true)
            {
                // The first two characters are the command. A message shorter than two characters
                // makes Substring throw.
                string[] lstrMessage = SocketClient.Read(pobjStream);
                ReceiveData?.Invoke(lstrMessage[0], lstrMessage[1], pstrIP, pintTCPPort, pobjStream);
            }
        }
    }
}
