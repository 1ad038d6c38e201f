/*
 * Starts controller.py from the repository's stubs/device folder as a child process, which serves
 * samples.json on a named link file in the working directory, and waits until that file exists.
 * Dispose kills the process if it is still running and deletes the link. The assembly attribute
 * makes every test in this assembly run one at a time, since the tests share the program's
 * settings and App's single UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AchatOC.Tests
{
    /// <summary>
    /// Runs stubs/device/controller.py with the shipped samples on a link in the working directory,
    /// where the kernel32 stand-in opens "\\.\COMn".
    /// </summary>
    public sealed class Controller : IDisposable
    {
        /// <summary>
        /// Computed once, by walking up from the folder of the test binaries to the first folder
        /// that contains stubs.
        /// </summary>
        public static readonly string RepoDir = FindRepoDir();
        private readonly Process m_process;
        private readonly string m_strLink;

        public Controller(string strLink, string strOptions = "")
        {
            m_strLink = Path.Combine(Environment.CurrentDirectory, strLink);
            string strDevice = Path.Combine(RepoDir, "stubs", "device");
            // The link name is passed relative and the working directory is the test's own, so the
            // script creates the link at m_strLink.
            m_process = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" {1} \"{2}\" {3}", Path.Combine(strDevice, "controller.py"), strLink,
                              Path.Combine(strDevice, "samples.json"), strOptions))
            {
                UseShellExecute = false,
                WorkingDirectory = Environment.CurrentDirectory
            });
            // Polls for the link for at most 100 × 50 ms, about 5 s, before the assert fails.
            for (int i = 0; i < 100 && !File.Exists(m_strLink); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(File.Exists(m_strLink), "the device stand-in did not start");
        }

        public void Dispose()
        {
            if (!m_process.HasExited)
            {
                m_process.Kill();
                m_process.WaitForExit();
            }
            // File.Delete does not throw when the link is already gone, so a second Dispose does
            // no harm.
            File.Delete(m_strLink);
        }

        private static string FindRepoDir()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }
}
