/*
 * Replays a temporary log file through a dispatcher with two observers, and expects each observer
 * to get the same accepted sentence types in file order, then one close notice.
 */
using System.IO;
using GPSLib;
using Xunit;

namespace GPSLib.Tests
{
    public class GPSSourceFileTests
    {
        [Fact]
        public void ReplaysValidSentencesToEveryObserverThenCloses()
        {
            string path = Path.GetTempFileName();
            // The X after the GSA checksum spoils that line, so the expected list below has no GSA
            // entry while the lines around it still arrive.
            File.WriteAllLines(path, new[] { NMEADataTests.GGA, NMEADataTests.GSA + "X", NMEADataTests.GSV, NMEADataTests.RMC });
            GPSSourceFile source = new GPSSourceFile(path, 0);
            Assert.True(source.Open());

            GPSDataDispatcher dispatcher = new GPSDataDispatcher(source);
            RecordingObserver first = new RecordingObserver();
            RecordingObserver second = new RecordingObserver();
            dispatcher.addObserver(first);
            dispatcher.addObserver(second);
            dispatcher.startup();
            // The timeout makes a read thread that never ends fail the test instead of hanging it.
            Assert.True(dispatcher.readThread.Join(5000));
            source.Close();
            File.Delete(path);

            string[] expected = { "GGA", "GSV", "RMC", "closed" };
            Assert.Equal(expected, first.events);
            Assert.Equal(expected, second.events);
        }
    }
}
