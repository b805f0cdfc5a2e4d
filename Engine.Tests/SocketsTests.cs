using System.IO;
using System.Text.RegularExpressions;
using BirtusEngine;
using Xunit;

namespace Engine.Tests
{
    public class SocketsTests
    {
        [Fact]
        public void ClientGetsRepliesAndServerLogsCommands()
        {
            string lstrFolder = ProgramRun.Folder();
            // Server returns only once port 5900 accepts a connection, so the client never starts
            // before the listener is up.
            using (ProgramRun lobjServer = ProgramRun.Server("ServerSocket", lstrFolder, 5900))
            using (ProgramRun lobjClient = new ProgramRun("ClientSocket", lstrFolder, "127.0.0.1"))
            {
                // WaitFor stops at "NOT executed", the last expected reply. Lines trims each line
                // and drops blank ones before the comparison.
                Assert.Equal(new[] { "Command executed successfully", "Command executed successfully", "Command NOT executed successfully" },
                    ProgramRun.Lines(lobjClient.WaitFor("NOT executed")));
                string lstrLog = lobjServer.WaitFor("does not exist");
                Assert.Equal(4, Regex.Matches(lstrLog, "Connection accepted with IP: 127.0.0.1").Count);
                Assert.Contains("Command '01' received from IP: 127.0.0.1", lstrLog);
                Assert.Contains("The command '03' from IP: 127.0.0.1", lstrLog);
            }
        }

        [Fact]
        public void HexadecimalInString()
        {
            Assert.True(Validations.HexadecimalInString("FF"));
            // False because G is not a hexadecimal digit.
            Assert.False(Validations.HexadecimalInString("FG"));
        }
    }

    public class FileTransferTests
    {
        /// <summary>
        /// Runs FileClient2 against FileServer2 on port 18000 and returns the client's printed
        /// lines. The upload request is logged last, so waiting for it ensures the download line is
        /// already in the log.
        /// </summary>
        private static string[] RunClient(string pstrServerFolder, string pstrClientFolder)
        {
            using (ProgramRun lobjServer = ProgramRun.Server("FileServer2", pstrServerFolder, 18000))
            {
                // Exit waits for the client to finish before the server log is read.
                string[] lstrResults = ProgramRun.Lines(new ProgramRun("FileClient2", pstrClientFolder, "127.0.0.1").Exit());
                string lstrLog = lobjServer.WaitFor("Requested upload file test.txt from IP: 127.0.0.1");
                Assert.Contains("Requested download file test.txt from IP: 127.0.0.1", lstrLog);
                return lstrResults;
            }
        }

        [Fact]
        public void ClientDownloadsThenUploadsTheFile()
        {
            string lstrServer = ProgramRun.Folder(), lstrClient = ProgramRun.Folder();
            File.WriteAllText(Path.Combine(lstrServer, "test.txt"), "served");

            Assert.Equal(new[] { "The file 'test.txt' is downloaded successfully", "The file 'test.txt' is uploaded successfully" },
                RunClient(lstrServer, lstrClient));
            // The download copied the server's content into the client's folder.
            Assert.Equal("served", File.ReadAllText(Path.Combine(lstrClient, "test.txt")));
        }

        [Fact]
        public void FileMissingOnServerIsNotDownloadedButUploaded()
        {
            string lstrServer = ProgramRun.Folder(), lstrClient = ProgramRun.Folder();
            File.WriteAllText(Path.Combine(lstrClient, "test.txt"), "client's own");

            // With no file on the server, the download fails and nothing is written on the client
            // side. The upload then stores the client's copy on the server.
            Assert.Equal(new[] { "The file 'test.txt' could not be downloaded", "The file 'test.txt' is uploaded successfully" },
                RunClient(lstrServer, lstrClient));
            Assert.Equal("client's own", File.ReadAllText(Path.Combine(lstrServer, "test.txt")));
        }
    }
}
