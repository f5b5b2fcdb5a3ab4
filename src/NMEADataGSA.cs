/*
 * Keeps the raw GSA fields without interpreting any of them.
 */
using System;

namespace GPSLib
{
    public class NMEADataGSA
    {
        private String[] source;


        public NMEADataGSA(String[] data)
        {
            this.source = data;
        }

    }
}
