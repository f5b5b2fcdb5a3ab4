/*
 * Checks sentence parsing in three ways. Known-good GGA, GSA, GSV and RMC lines must give the
 * right type and fields. No-fix lines must still parse but report no fix. Malformed or foreign
 * lines must come back typed NONE. The four constants are also the input lines for the file and
 * serial source tests.
 */
using System;
using GPSLib;
using Xunit;

namespace GPSLib.Tests
{
    public class NMEADataTests
    {
        public const string GGA = "$GPGGA,092750.000,5321.6802,N,00630.3372,W,1,8,1.03,61.7,M,55.2,M,,*76";
        public const string GSA = "$GPGSA,A,3,10,07,05,02,29,04,08,13,,,,,1.72,1.03,1.38*0A";
        public const string GSV = "$GPGSV,3,1,11,10,63,137,17,07,61,098,15,05,59,290,20,08,54,157,30*70";
        public const string RMC = "$GPRMC,092751.000,A,5321.6802,N,00630.3371,W,10.0,31.66,130326,3.1,W,A*33";

        [Fact]
        public void ParsesGGA()
        {
            NMEAData data = new NMEAData(GGA);
            Assert.Equal(NMEAData.types.GGA, data.type);
            Assert.Equal(61.7, data.gga.altitude);
            Assert.Equal(1, data.gga.fixQuality);
            Assert.True(data.gga.isValid());

            // With fix quality 0 and empty position fields the line still parses as GGA, and only
            // isValid shows there is no fix.
            NMEAData noFix = new NMEAData("$GPGGA,092752.000,,,,,0,0,,,M,,M,,*43");
            Assert.Equal(NMEAData.types.GGA, noFix.type);
            Assert.False(noFix.gga.isValid());
        }

        [Fact]
        public void TrimsWhiteSpaceAroundTheLine()
        {
            // Leading spaces and the trailing CR LF seen on a port must not stop the line from
            // being recognised.
            Assert.Equal(NMEAData.types.GGA, new NMEAData("  " + GGA + "\r\n").type);
        }

        [Fact]
        public void ParsesRMC()
        {
            NMEADataRMC rmc = new NMEAData(RMC).rmc;
            Assert.Equal(NMEADataRMC.StatusValues.Active, rmc.status);
            Assert.Equal(new DateTime(2026, 3, 13, 9, 27, 51), rmc.time);
            // Latitude and longitude keep the raw NMEA digits with the hemisphere letter appended,
            // not converted degrees.
            Assert.Equal("5321.6802N", rmc.latitude);
            Assert.Equal("00630.3371W", rmc.longitude);
            Assert.Equal(10, rmc.groundSpeedKnots);
            // 10 knots × 1.852 = 18.52 km/h, compared to six decimal places so that floating-point
            // rounding does not fail the test.
            Assert.Equal(18.52, rmc.groundSpeedKMH(), 6);
            Assert.Equal(31.66, rmc.heading);
            Assert.Equal("3.1W", rmc.magneticVariation);

            // A void line with empty position and speed fields still parses as RMC and reports
            // status Void.
            NMEAData noFix = new NMEAData("$GPRMC,092752.000,V,,,,,,,130326,,,N*43");
            Assert.Equal(NMEAData.types.RMC, noFix.type);
            Assert.Equal(NMEADataRMC.StatusValues.Void, noFix.rmc.status);
        }

        [Fact]
        public void RecognisesGSAAndGSV()
        {
            Assert.Equal(NMEAData.types.GSA, new NMEAData(GSA).type);
            Assert.Equal(NMEAData.types.GSV, new NMEAData(GSV).type);
        }

        [Theory]
        [InlineData("$GPGGA,092750.000,5321.6802,N,00630.3372,W,1,8,1.03,61.7,M,55.2,M,,*77")] // wrong checksum
        [InlineData("$GPGSA,A,3,10,07,05,02,29,04,08,13,,,,,1.72,1.03,1.38*0a")] // lowercase hex
        [InlineData("$GLGSA,A,3,10,07,05,02,29,04,08,13,,,,,1.72,1.03,1.38*16")] // other talker
        [InlineData("$GPGGA,092750.000,5321.6802,N,00630.3372,W,1,8,1.03*74")] // GGA too short
        [InlineData("$GPRMC,092751.000,A,5321.6802,N,00630.3371,W,10.0,31.66,130326,3.1*25")] // RMC too short
        [InlineData("$GPRMC,,A,5321.6802,N,00630.3371,W,10.0,31.66,130326,3.1,W,A*25")] // RMC without time
        [InlineData("GPGGA,092750.000,5321.6802,N,00630.3372,W,1,8,1.03,61.7,M,55.2,M,,*76")] // no $
        public void RejectsLine(string line)
        {
            // Every row must construct without throwing and report type NONE.
            Assert.Equal(NMEAData.types.NONE, new NMEAData(line).type);
        }
    }
}
