/*
 * Keeps the raw GSV fields without interpreting any of them.
 */
using System;

namespace GPSLib
{
    public class NMEADataGSV
    {
        private String[] source;


        public NMEADataGSV(String[] data)
        {
            this.source = data;
        }

    }
}
