using System;
using System.IO;
using System.Net.Sockets;

namespace BirtusEngine.Sockets
{
    public class FileClient
    {
        public delegate void TransmissionResultEventHandler(string pstrFileName, bool pblnDownloaded, bool pblnTransmissionResult);

        public event TransmissionResultEventHandler TransmissionResult;

        public void DownloadFile(string pstrFile, string pstrFolder, string pstrHost, int pintTCPPort)
        {
            Transfer(pstrFile, pstrFolder, pstrHost, pintTCPPort, true);
        }

        public void UploadFile(string pstrFile, string pstrFolder, string pstrHost, int pintTCPPort)
        {
            Transfer(pstrFile, pstrFolder, pstrHost, pintTCPPort, false);
        }

        /// <summary>
        /// Sends the request, then the file either way; the result is false when the file is missing on either side or the server can't be reached.
        /// </summary>
        private void Transfer(string pstrFile, string pstrFolder, string pstrHost, int pintTCPPort, bool pblnDownload)
        {
            bool lblnResult;
            try
            {
                using (TcpClient lobjClient = new TcpClient(pstrHost, pintTCPPort))
                {
                    BinaryReader lobjReader = new BinaryReader(lobjClient.GetStream());
                    BinaryWriter lobjWriter = new BinaryWriter(lobjClient.GetStream());
                    lobjWriter.Write(pblnDownload);
                    lobjWriter.Write(pstrFile);

                    string lstrPath = Path.Combine(pstrFolder, pstrFile);
                    if (pblnDownload)
                    {
                        lblnResult = ReadFile(lobjReader, lstrPath);
                    }
                    else
                    {
                        WriteFile(lobjWriter, lstrPath);
                        lblnResult = lobjReader.ReadBoolean();
                    }
                }
            }
            catch (Exception)
            {
                lblnResult = false;
            }
            TransmissionResult?.Invoke(pstrFile, pblnDownload, lblnResult);
        }

        /// <summary>
        /// Writes whether the file exists, then its length and bytes.
        /// </summary>
        internal static void WriteFile(BinaryWriter pobjWriter, string pstrPath)
        {
            bool lblnExists = File.Exists(pstrPath);
            pobjWriter.Write(lblnExists);
            if (lblnExists)
            {
                byte[] lobjData = File.ReadAllBytes(pstrPath);
                pobjWriter.Write(lobjData.Length);
                pobjWriter.Write(lobjData);
            }
        }

        /// <summary>
        /// Reads what WriteFile wrote and stores the file at the path; false when none came or the path is null.
        /// </summary>
        internal static bool ReadFile(BinaryReader pobjReader, string pstrPath)
        {
            if (!pobjReader.ReadBoolean())
                return false;
            byte[] lobjData = pobjReader.ReadBytes(pobjReader.ReadInt32());
            if (pstrPath == null)
                return false;
            File.WriteAllBytes(pstrPath, lobjData);
            return true;
        }
    }
}
