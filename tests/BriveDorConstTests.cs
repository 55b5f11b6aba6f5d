using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using TorvaVel;
using Xunit;

namespace TorvaVel.Tests
{
    // One class, so that the tests, which share the one trace log, run one after another.
    public class BriveDorConstTests
    {
        // The log folder as the library's static constructor sets it; the product's installer makes it.
        static readonly string logFile = (string)typeof(BriveDorConst)
            .GetField("logPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) + "RE_Trace.txt";

        public BriveDorConstTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFile)));
        }

        [Fact]
        public void A_caller_outside_the_product_gets_the_client_certificate_from_both()
        {
            BriveDorConst cert = new BriveDorConst();

            string client = cert.GetCert();

            Assert.NotEmpty(client);
            Assert.Equal(client, cert.S_GetCert());
        }

        [Fact]
        public void The_unsigned_id_win_with_its_own_LocalSetupTag_gets_the_client_certificate()
        {
            string client = new BriveDorConst().GetCert();
            long logStart = LogLength();
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "id_win.exe") + "\" example-message")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            string output;
            using (Process example = Process.Start(start))
            {
                output = example.StandardOutput.ReadToEnd();
                example.WaitForExit();
                Assert.Equal(0, example.ExitCode);
            }

            string expected = client.Length + " characters, " + client.Substring(0, 20) + "...";
            Assert.Contains("GetCert: " + expected, output);
            Assert.Contains("S_GetCert: " + expected, output);
            string log = ReadLog(logStart);
            Assert.Contains("Entry EntryAssembly NamD:id_win,", log);
            Assert.Contains("Both entry assembly and exit assembly are not signed", log);
            Assert.Contains("LocalSetupTag value didnot match with b83fa5ea9e734507b42146ba658af065.Suspicious call", log);
            Assert.DoesNotContain("Assembly not in the list", log);
            Assert.Contains("] - example-message", log);
        }

        [Fact]
        public void Write_Log_appends_a_dated_line_and_truncates_a_log_of_10_MB_first()
        {
            long logStart = LogLength();

            BriveDorConst.Write_Log("appended line");

            Assert.Matches(@"^\[\d\d/\d\d/\d{4} \d{1,2}:\d\d:\d\d\] - appended line\r?\n$", ReadLog(logStart));

            File.WriteAllBytes(logFile, new byte[1024 * 1024 * 10]);

            BriveDorConst.Write_Log("after truncation");

            Assert.Matches(@"^\[[^\]]+\] - after truncation\r?\n$", File.ReadAllText(logFile, Encoding.Unicode));
        }

        static long LogLength()
        {
            return File.Exists(logFile) ? new FileInfo(logFile).Length : 0;
        }

        static string ReadLog(long from)
        {
            byte[] all = File.ReadAllBytes(logFile);
            return Encoding.Unicode.GetString(all, (int)from, all.Length - (int)from);
        }
    }
}
