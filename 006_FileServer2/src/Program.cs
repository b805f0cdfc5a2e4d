/*
 * Starts a FileServer on TCP port 18000 and attaches two console handlers. One logs each accepted
 * connection, and the other logs each file request as a download or an upload. Main builds the
 * server and then subscribes the handlers before returning.
 */
using BirtusEngine.Sockets;
using System;
using System.Linq;

namespace FileServer2
{
    class Program
    {

        private static FileServer mobjServer;

        static void Main(string[] args)
        {
            // The address comes from the first command-line argument when one is given and
            // otherwise falls back to the fixed address.
            mobjServer = new FileServer(args.Length > 0 ? args[0] : "192.168.0.15", 18000, "", false);

            mobjServer.ReceiveData += mobjServer_ReceiveData;
            mobjServer.OpenClientConnection += mobjServer_OpenClientConnection;
        }

        static void mobjServer_OpenClientConnection(string pstrIP, int pintTCPPort)
        {
            Console.WriteLine("Connection accepted with IP: " + pstrIP + " - TCP Port: " + pintTCPPort.ToString());
        }

        static void mobjServer_ReceiveData(string pstrFile, string pstrIP, int pintTCPPort, bool pblnDownload, object pobjChannel)
        {
            // True logs the request as a download. False logs it as an upload.
            if (pblnDownload)
            {
                Console.WriteLine("Requested download file " + pstrFile + " from IP: " + pstrIP + " - TCP Port: " + pintTCPPort.ToString());
            }
            else
            {
                Console.WriteLine("Requested upload file " + pstrFile + " from IP: " + pstrIP + " - TCP Port: " + pintTCPPort.ToString());
            }
        }

    }
}
