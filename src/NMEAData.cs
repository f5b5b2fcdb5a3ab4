/*
 * Parses one NMEA sentence: the text between '$' and '*' is checked against its two-digit hex
 * checksum, split on commas, classified by its first field and passed to the matching typed
 * parser. Any failure along the way leaves type as NONE, which GPSSource uses to drop the
 * sentence.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace GPSLib
{
    public class NMEAData
    {
        private int checksum;
        private String dataString;
        private String[] dataArr;

        public enum types { NONE = 0, GGA = 1, GSA = 2, GSV = 4, RMC = 8 };

        public NMEAData.types type { get; private set; }
        
        public NMEADataGGA gga { get; private set; }

        public NMEADataGSA gsa { get; private set; }
        //$GPGSA,A,3,15,21,18,16,22,25,08,10,,,,,1.52,1.11,1.04*38

        public NMEADataGSV gsv { get; private set; }
        //$GPGSV,3,1,12,08,71,232,40,21,56,093,41,15,46,102,46,16,42,049,38*72
        //$GPGSV,3,2,12,10,36,307,31,22,27,298,37,25,13,304,37,26,13,151,28*7B
        //$GPGSV,3,3,12,18,11,216,44,03,06,104,31,14,04,359,,29,00,350,*77

        public NMEADataRMC rmc { get; private set; }


        public NMEAData()
        {
            this.type = NMEAData.types.NONE;
        }

        public NMEAData(String line)
        {
            this.type = NMEAData.types.NONE;

            line = line.Trim();

            // Group 1 is the payload and group 2 the checksum; only uppercase hex with nothing
            // after it matches, so a lowercase checksum fails here.
            string regExPattern = @"^\$(.*)\*([0-9A-F]{2})$";
            Regex rgx = new Regex(regExPattern);
            Match m = rgx.Match(line);

            if (m.Success)
            {
                this.dataString = m.Groups[1].ToString();
                String checksumString = m.Groups[2].ToString();
                this.checksum = int.Parse(checksumString, NumberStyles.HexNumber);

                // The checksum is the XOR of every payload character, e.g. payload "AB" gives 0x41
                // ^ 0x42 = 0x03, matching "*03".
                if (this.checksum == NMEAData.calcChecksum(this.dataString) )
                {
                    dataArr = this.dataString.Split(',');
                    // Empty fields become "0" so the typed parsers get numbers; an empty GGA
                    // altitude reads as 0, but an empty RMC time or date makes Substring throw,
                    // and the sentence ends as NONE.
                    for (int i = 0; i < this.dataArr.Length; i++)
                    {
                        if( this.dataArr[i] == "" )
                            this.dataArr[i] = "0";
                    }
                    // Only the "GP" talker prefix is recognised; a "GNRMC" sentence stays NONE.
                    switch (this.dataArr[0])
                    {
                        case "GPGGA": this.type = types.GGA; break;
                        case "GPGSA": this.type = types.GSA; break;
                        case "GPGSV": this.type = types.GSV; break;
                        case "GPRMC": this.type = types.RMC; break;
                    }

                    // Rejects short sentences before any field is indexed.
                    if (this.dataArr.Length < NMEAData.minFieldCount(this.type))
                        this.type = types.NONE;

                    try
                    {
                        switch (this.type)
                        {
                            case types.GGA:
                                this.gga = new NMEADataGGA(this.dataArr);
                                break;
                            case types.GSA:
                                this.gsa = new NMEADataGSA(this.dataArr);
                                break;
                            case types.GSV:
                                this.gsv = new NMEADataGSV(this.dataArr);
                                break;
                            case types.RMC:
                                this.rmc = new NMEADataRMC(this.dataArr);
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        // Only parse and index errors mark the sentence malformed; any other
                        // exception propagates to the caller.
                        if (!(e is FormatException || e is OverflowException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException))
                            throw;

                        // malformed sentence - ignore it
                        this.type = types.NONE;
                    }
                }
            }

        }

        /// <summary>
        /// Each count is one more than the highest index its parser reads: GGA reads index 9, RMC
        /// index 11.
        /// </summary>
        private static int minFieldCount(NMEAData.types t)
        {
            switch (t)
            {
                case types.GGA: return 10;
                case types.RMC: return 12;
                default: return 1;
            }
        }

        /// <summary>
        /// Returns a value from 0 to 0xFF for ASCII input, so it compares directly with the parsed
        /// hex byte.
        /// </summary>
        private static int calcChecksum(string str)
        {
            Int32 x = 0;
            foreach (char c in str.ToCharArray())
            {
                x = x ^ c;
            }
            return x;
        }

    }
}
