/*
 * Sends three commands to port 5900 on the host, each over its own client connection, and prints a
 * line when a reply reports success or failure. Main may replace the host with the first argument,
 * then calls the three senders in order. Each sender creates a client, attaches the shared reply
 * handler, sends a two-character command code with its data, then closes the connection.
 */
using System;
using BirtusEngine.Sockets;


namespace ClientSocket
{
    class Program
    {
        /// <summary>
        /// The server's address: the first argument where one is given.
        /// </summary>
        private static string mstrHost = "192.168.2.2";

		private static void Main(string[] args)
		{
            // The host must be set before the first send, because each sender reads it when it
            // constructs its client.
            if (args.Length > 0)
                mstrHost = args[0];

            SendCommand01();
            SendCommand02();
            SendCommand03();

            while (true);
        }

        private static void SendCommand01()
        {
            BirtusEngine.Sockets.SocketClient objClient = new SocketClient(mstrHost, 5900);
            objClient.ReceiveData += 
                new BirtusEngine.Sockets.SocketClient.ReceiveDataEventHandler(lobjClient_ReceiveData);
            // The handler is attached before SendData, so a reply raised after the send reaches
            // it.
            objClient.SendData("01","abcdefg");
            objClient.CloseConnection();
        }
        private static void SendCommand02()
        {
            BirtusEngine.Sockets.SocketClient objClient = 
                new BirtusEngine.Sockets.SocketClient(mstrHost, 5900);
            objClient.ReceiveData += new 
                BirtusEngine.Sockets.SocketClient.ReceiveDataEventHandler(lobjClient_ReceiveData);
            objClient.SendData("02", "hijklmn");
            objClient.CloseConnection();

        }        
        private static void SendCommand03()
        {
		    BirtusEngine.Sockets.SocketClient objClient = 
                new BirtusEngine.Sockets.SocketClient(mstrHost, 5900);
            objClient.ReceiveData += 
                new BirtusEngine.Sockets.SocketClient.ReceiveDataEventHandler(lobjClient_ReceiveData);
            objClient.SendData("03","abcdefg");
			objClient.CloseConnection();
        }

        private static void lobjClient_ReceiveData(string pstrCommand, string pstrData)
        {
            // Empty command codes are ignored, and any code other than FF or F0 prints nothing.
            if (pstrCommand.Length > 0)
            {
                if (pstrCommand == "FF")
                {
                    Console.WriteLine("Command executed successfully");
                }
                else if (pstrCommand == "F0")
                {
                    Console.WriteLine ("Command NOT executed successfully");
                }
            }
        }    
    } 
}
