/*
 * Handles one request for each connection. It reads a direction flag and a file name and raises
 * ReceiveData. It then sends the file from its folder or stores the uploaded one there. The byte
 * layout reuses FileClient's WriteFile and ReadFile, so both sides agree on it.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace BirtusEngine.Sockets
{
    /// <summary>
    /// Sends a requested file from its folder and stores an uploaded one there, unless it is read-only.
    /// </summary>
    public class FileServer : TcpServer
    {
        /// <summary>
        /// The arguments are the file name, the client IP, the port, the download flag and the
        /// stream.
        /// </summary>
        public event Action<string, string, int, bool, object> ReceiveData;

        private string mstrFolder;
        private bool mblnReadOnly;

        public FileServer(string pstrIP, int pintTCPPort, string pstrFolder, bool pblnReadOnly)
        {
            mstrFolder = pstrFolder;
            mblnReadOnly = pblnReadOnly;
            Listen(pstrIP, pintTCPPort);
        }

        protected override void Serve(NetworkStream pobjStream, string pstrIP, int pintTCPPort)
        {
            BinaryReader lobjReader = new BinaryReader(pobjStream);
            BinaryWriter lobjWriter = new BinaryWriter(pobjStream);
            // The flag-then-name order must match what FileClient.Transfer writes.
            bool lblnDownload = lobjReader.ReadBoolean();
            string lstrFile = lobjReader.ReadString();
            ReceiveData?.Invoke(lstrFile, pstrIP, pintTCPPort, lblnDownload, pobjStream);

            string lstrPath = Path.Combine(mstrFolder, lstrFile);
            // When read-only, a null path still makes ReadFile consume the uploaded bytes and
            // reply false, which keeps the stream in step.
            if (lblnDownload)
                FileClient.WriteFile(lobjWriter, lstrPath);
            else
                lobjWriter.Write(FileClient.ReadFile(lobjReader, mblnReadOnly ? null : lstrPath));
        }
    }
}
