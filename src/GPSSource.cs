/*
 * Abstract GPS input whose subclasses supply raw lines through getData, which getNMEAData trims
 * and parses one at a time.
 */
using System;
using System.Collections.Generic;

namespace GPSLib
{

    // A source of GPS data - to be implemented by SerialPort, File reader...
    public abstract class GPSSource
    {
        protected abstract string getData();
        public abstract bool Open();
        public abstract void Close();
        public abstract void DiscardBuffer();
        public abstract bool isOpen();
        public abstract int Timeouts();

        public NMEAData[] getNMEAData()
        {
            List<NMEAData> lst = new List<NMEAData>();
            NMEAData nd = new NMEAData(getData().Trim());
            // The array holds zero or one element: sentences left as NONE, such as a bad checksum
            // or an unknown type, are dropped.
            if (nd.type != NMEAData.types.NONE)
                lst.Add(nd);

            return lst.ToArray();
        }

    }
}
