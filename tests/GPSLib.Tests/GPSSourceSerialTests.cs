/*
 * Tests the serial source against a pseudo-terminal pair made by socat. A test writes NMEA lines
 * to one end as a receiver would, while the source reads the other end. Killing socat then shows
 * that the dispatcher notices the lost port and closes. Failing to open a missing port and timing
 * out on a silent one are checked on the same kind of pair.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using GPSLib;
using Xunit;

namespace GPSLib.Tests
{
    /// <summary>
    /// Each test gets a socat pseudo-terminal pair: the source reads port, the test writes to
    /// port.in as a receiver would.
    /// </summary>
    public class GPSSourceSerialTests : IDisposable
    {
        /// <summary>
        /// A fresh name for each test instance keeps the links of separate runs from colliding.
        /// </summary>
        private string port = Path.Combine(Path.GetTempPath(), "gpslib-" + Guid.NewGuid().ToString("N"));
        private Process socat;

        public GPSSourceSerialTests()
        {
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + port + ".in");
            // Process.Start returns before socat has created the links, so this waits up to five
            // seconds for both to exist.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(port) && File.Exists(port + ".in"), 5000));
        }

        public void Dispose()
        {
            if (!socat.HasExited)
                socat.Kill();
            socat.WaitForExit();
        }

        [Fact]
        public void ReadsSentencesUntilTheReceiverEnds()
        {
            GPSSourceSerial source = new GPSSourceSerial(port);
            Assert.True(source.Open());
            source.DiscardBuffer();
            GPSDataDispatcher dispatcher = new GPSDataDispatcher(source);
            RecordingObserver observer = new RecordingObserver();
            dispatcher.addObserver(observer);
            dispatcher.startup();

            using (FileStream receiver = new FileStream(port + ".in", FileMode.Open, FileAccess.Write))
            {
                receiver.Write(Encoding.ASCII.GetBytes(NMEADataTests.GGA + "\r\n" + NMEADataTests.RMC + "\r\n"));
                receiver.Flush();
                Assert.True(SpinWait.SpinUntil(() => observer.events.Count == 2, 5000));
                // Killing socat while the source is open removes the far end, and the asserts
                // below expect three things: the read thread finishes, the port reports closed,
                // and "closed" is the last event.
                socat.Kill();
            }

            Assert.True(dispatcher.readThread.Join(5000));
            Assert.False(source.isOpen());
            Assert.Equal(new[] { "GGA", "RMC", "closed" }, observer.events);
        }

        [Fact]
        public void OpenFailsOnAMissingPort()
        {
            Assert.False(new GPSSourceSerial(port + ".missing").Open());
        }

        [Fact]
        public void CountsATimeoutOnASilentPort()
        {
            GPSSourceSerial source = new GPSSourceSerial(port);
            Assert.True(source.Open());
            Stopwatch watch = Stopwatch.StartNew();
            Assert.Empty(source.getNMEAData());
            // With nothing written, a single read is expected to give up after roughly one to
            // three seconds and return no sentences.
            Assert.InRange(watch.ElapsedMilliseconds, 900, 3000);
            Assert.Equal(1, source.Timeouts());
            // DiscardBuffer is expected to reset the timeout count as well.
            source.DiscardBuffer();
            Assert.Equal(0, source.Timeouts());
            source.Close();
        }
    }
}
