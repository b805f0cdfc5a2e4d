using System;

namespace FileClient2
{
	class Program
	{
		/// <summary>
		/// The server's address: the first argument where one is given.
		/// </summary>
		private static string mstrHost = "192.168.0.15";

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			if (args.Length > 0)
				mstrHost = args[0];

			// The upload sends back the same file the download fetched, so it has to run second.
			// Whether DownloadFile returns only after the transfer ends is not visible here.
			DownloadFile();
			UploadFile();
		}

		private static void DownloadFile()
		{
			BirtusEngine.Sockets.FileClient lobjFileClient = new BirtusEngine.Sockets.FileClient();
			lobjFileClient.TransmissionResult += new BirtusEngine.Sockets.FileClient.TransmissionResultEventHandler(lobjFileClient_TransmissionResult);
			// Both transfers use the same file name, host and port so the round trip targets one
			// server.
			lobjFileClient.DownloadFile("test.txt","",mstrHost,18000);
		}

		private static void UploadFile()
		{
			BirtusEngine.Sockets.FileClient lobjFileClient = new BirtusEngine.Sockets.FileClient();
			lobjFileClient.TransmissionResult += new BirtusEngine.Sockets.FileClient.TransmissionResultEventHandler(lobjFileClient_TransmissionResult);
			lobjFileClient.UploadFile("test.txt","",mstrHost,18000);
		}
		/// <summary>
		/// Handles the Transmission result
		/// </summary>
		/// <param name="pstrFileName"></param>
		/// <param name="pblnDownloaded"></param>
		/// <param name="pblnTransmissionResult"></param>
		private static void lobjFileClient_TransmissionResult(string pstrFileName, bool pblnDownloaded, bool pblnTransmissionResult)
		{
			// pblnDownloaded tells which direction finished, so one handler serves both clients.
			if (pblnTransmissionResult)
			{
				//download success
				if (pblnDownloaded)
					Console.WriteLine("The file '" + pstrFileName + "' is downloaded successfully");
				else//upload complete
					Console.WriteLine("The file '" + pstrFileName + "' is uploaded successfully");
			}
			else
			{
				// A failure is reported through this callback, not as an exception.
				if (pblnDownloaded)
					Console.WriteLine("The file '" + pstrFileName + "' could not be downloaded");
				else
					Console.WriteLine("The file '" + pstrFileName + "' could not be uploaded");
			}
		}
	}
}
