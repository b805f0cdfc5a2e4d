/*
 * Starts a socket server on port 5900, using the first command-line argument as the host or a
 * fixed default, and handles its events with two static handlers. Connections are only logged.
 * Each received command is matched by exact string, logged, and answered through the channel
 * object it arrived with.
 */
using System;

using BirtusEngine.Sockets;
using BirtusEngine;

namespace ServerSocket
{
    class Program
    {
        /// <summary>
        /// Static so the receive handler can reply through the same server instance.
        /// </summary>
        static SocketServer mobjServer;

        static void Main(string[] args)
        {
            mobjServer = new SocketServer(args.Length > 0 ? args[0] : "192.168.2.2", 5900);
            mobjServer.ReceiveData += mobjServer_ReceiveData;

            mobjServer.OpenClientConnection += mobjServer_OpenClientConnection;
        }

        static void mobjServer_OpenClientConnection(string pstrIP, int pintTCPPort)
        {            
            Console.WriteLine("Connection accepted with IP: " + pstrIP + " - TCP Port: " + pintTCPPort);
        }

        static void mobjServer_ReceiveData(string pstrCommand, string pstrData, string pstrIP, int pintTCPPort, object pobjChannel)
        {
            // An empty command is dropped silently: nothing is logged and no response is sent.
            if (pstrCommand.Length > 0)
            {
                switch (pstrCommand)
                {
                    case "01":
                        Console.WriteLine("Command '01' received from IP: " + pstrIP + " - TCP Port: " + pintTCPPort);

                        // The reply is sent only when this check returns true.
                        if (Validations.HexadecimalInString("FF"))
                            mobjServer.SendResponse("FF", "Command '01' executed successfully", pobjChannel);

                        break;
                    case "02":
                        Console.WriteLine("Command '02' received IP: " + pstrIP + " - TCP Port: " + pintTCPPort);
                        mobjServer.SendResponse("FF", "Command '02' executed successfully", pobjChannel);
                        break;
                    default:
                        Console.WriteLine("The command '" + pstrCommand + "' from IP: " + pstrIP + " - TCP Port: " + pintTCPPort + " does not exist");
                        // Unknown commands still get an answer, with a different code from the
                        // success replies.
                        mobjServer.SendResponse("F0", "Error: The command does not exist", pobjChannel);
                        break;
                }
            }
        }
    }
}
