using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BirtusEngine.Sockets
{
    /// <summary>
    /// Listens on a foreground thread, so the process keeps serving after Main returns; each client is served on its own thread.
    /// </summary>
    public abstract class TcpServer
    {
        public event Action<string, int> OpenClientConnection;

        protected void Listen(string pstrIP, int pintTCPPort)
        {
            TcpListener lobjListener = new TcpListener(IPAddress.Parse(pstrIP), pintTCPPort);
            lobjListener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient lobjClient = lobjListener.AcceptTcpClient();
                    new Thread(() => ServeClient(lobjClient)).Start();
                }
            }).Start();
        }

        private void ServeClient(TcpClient pobjClient)
        {
            IPEndPoint lobjRemote = (IPEndPoint)pobjClient.Client.RemoteEndPoint;
            OpenClientConnection?.Invoke(lobjRemote.Address.ToString(), lobjRemote.Port);
            try
            {
                Serve(pobjClient.GetStream(), lobjRemote.Address.ToString(), lobjRemote.Port);
            }
            catch (IOException)
            {
                //-- THE CLIENT CLOSED THE CONNECTION ----
            }
            pobjClient.Close();
        }

        protected abstract void Serve(NetworkStream pobjStream, string pstrIP, int pintTCPPort);
    }
}
