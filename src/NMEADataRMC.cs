/*
 * Decodes an RMC field array into fix status, a timestamp, position, speed and heading. Latitude,
 * longitude and magnetic variation stay as text, the value joined to its hemisphere letter, e.g.
 * "4807.038" and "N" give "4807.038N".
 */
using System;

namespace GPSLib
{
    public class NMEADataRMC
    {
        public enum StatusValues { Active, Void };
        static private System.Globalization.CultureInfo CultureUS = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

        private String[] source;

        public StatusValues status { get; private set; }

        public DateTime time { get; private set; }

        public String magneticVariation { get; private set; }

        public String latitude { get; private set; }
        public String longitude { get; private set; }

        public double heading { get; private set; }
        public double groundSpeedKnots { get; private set; }

        public double groundSpeedKMH()
        {
            // One knot is 1.852 km/h, so 10 knots gives 18.52.
            return groundSpeedKnots * 1.852;
        }


        public NMEADataRMC(String[] data)
        {
            this.source = data;


            // validity
            switch (data[2])
            {
                case "V":
                    this.status = StatusValues.Void;
                    break;
                case "A":
                    this.status = StatusValues.Active;
                    break;
                // Any value other than "A", including the "0" put in for an empty field, counts as
                // Void.
                default:
                    this.status = StatusValues.Void;
                    break;
            }

            // time
            string dateBit = "20" + data[9].Substring(4, 2) + "-" + data[9].Substring(2, 2) + "-" + data[9].Substring(0, 2);
            // The date field ddmmyy is reordered into 20yy-mm-dd and hhmmss is split with colons,
            // dropping any fractional seconds, so that with "Z" the string fits the "u" pattern.
            string timeBit = data[1].Substring(0, 2) + ":" + data[1].Substring(2, 2) + ":" + data[1].Substring(4, 2);

            System.String timeString = dateBit + " " + timeBit + "Z";

            // A malformed value throws FormatException, which the NMEAData constructor catches.
            this.time = System.DateTime.ParseExact(timeString, "u", System.Globalization.CultureInfo.InvariantCulture);

            this.magneticVariation = data[10] + data[11];

            // latitude and longitude
            this.latitude = data[3] + data[4];
            this.longitude = data[5] + data[6];

            // Field 8 is the heading and field 7 the speed in knots, both parsed with the en-US
            // '.' decimal separator.
            this.heading = Double.Parse(data[8], CultureUS);
            this.groundSpeedKnots = Double.Parse(data[7], CultureUS);

        }
    }
}
