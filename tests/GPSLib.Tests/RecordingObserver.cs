using System.Collections.Generic;
using GPSLib;

namespace GPSLib.Tests
{
    /// <summary>
    /// Records the type of each sentence it is handed, and "closed" when the source closes.
    /// </summary>
    public class RecordingObserver : GPSDataObserver
    {
        public List<string> events = new List<string>();

        public void GPSSourceUpdate(NMEAData data)
        {
            events.Add(data.type.ToString());
        }

        public void GPSSourceClosed()
        {
            events.Add("closed");
        }
    }
}
