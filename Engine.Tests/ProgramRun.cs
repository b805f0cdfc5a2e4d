using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Engine.Tests
{
    /// <summary>
    /// Starts a program of the solution as the README does, in a working folder, and gathers what it prints.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        private Process mobjProcess;
        private StringBuilder mobjOutput = new StringBuilder();

        public ProgramRun(string pstrProgram, string pstrFolder, params string[] pstrArgs)
        {
            ProcessStartInfo lobjInfo = new ProcessStartInfo("dotnet") { WorkingDirectory = pstrFolder, RedirectStandardOutput = true };
            lobjInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, pstrProgram + ".dll"));
            foreach (string lstrArg in pstrArgs)
                lobjInfo.ArgumentList.Add(lstrArg);
            mobjProcess = Process.Start(lobjInfo);
            mobjProcess.OutputDataReceived += (s, e) => { lock (mobjOutput) mobjOutput.AppendLine(e.Data); };
            mobjProcess.BeginOutputReadLine();
        }

        public string Output
        {
            get { lock (mobjOutput) return mobjOutput.ToString(); }
        }

        public string Exit()
        {
            mobjProcess.WaitForExit();
            return Output;
        }

        /// <summary>
        /// Waits up to 30 seconds for the text to be printed, then returns the output.
        /// </summary>
        public string WaitFor(string pstrText)
        {
            for (int i = 0; i < 300 && !Output.Contains(pstrText); i++)
                Thread.Sleep(100);
            return Output;
        }

        /// <summary>
        /// Starts a server program on 127.0.0.1 and waits until its port takes connections.
        /// </summary>
        public static ProgramRun Server(string pstrProgram, string pstrFolder, int pintTCPPort)
        {
            ProgramRun lobjServer = new ProgramRun(pstrProgram, pstrFolder, "127.0.0.1");
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", pintTCPPort).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return lobjServer;
        }

        public static string[] Lines(string pstrText)
        {
            return pstrText.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        public static string Folder()
        {
            return Directory.CreateTempSubdirectory().FullName;
        }

        public void Dispose()
        {
            //-- WAIT FOR THE KILLED PROGRAM TO FREE ITS PORT BEFORE THE NEXT TEST STARTS ONE ON IT ----
            if (!mobjProcess.HasExited)
                mobjProcess.Kill();
            mobjProcess.WaitForExit();
        }
    }
}
