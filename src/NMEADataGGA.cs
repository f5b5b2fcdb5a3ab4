/*
 * Reads altitude from field 9 and fix quality from field 6; any fix quality above zero counts as
 * valid.
 */
using System;

namespace GPSLib
{
    public class NMEADataGGA
    {

        /// <summary>
        /// en-US culture keeps '.' as the decimal separator whatever the system locale.
        /// </summary>
        static private System.Globalization.CultureInfo CultureUS = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
        private String[] source;

        public double altitude;
        public int fixQuality = 0;


        public bool isValid()
        {
            return (fixQuality > 0);
        }

        public NMEADataGGA( String[] data )
        {
            this.source = data;

            this.altitude = Double.Parse(data[9], CultureUS);
            this.fixQuality = short.Parse(data[6]);
        }
    }
}
