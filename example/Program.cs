using System;
using System.IO;
using GPSLib;

namespace GPSLibExample
{
    /// <summary>
    /// Prints every sentence read from a recorded log file or a serial port, one line each.
    /// </summary>
    class Program : GPSDataObserver
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("serial ports: " + String.Join(" ", GPSSourceSerial.getPortNames()));
                Console.WriteLine("usage: dotnet run --project example -- LOGFILE|PORTNAME");
                return 0;
            }

            // an existing file is replayed, anything else is taken as a serial port name; a port is a
            // file under /dev on Linux, or a link to one as the stand-in makes, so those are not
            GPSSource source;
            FileInfo file = new FileInfo(args[0]);
            if (file.Exists && !(file.ResolveLinkTarget(true) ?? file).FullName.StartsWith("/dev/"))
                source = new GPSSourceFile(args[0], 200);
            else
                source = new GPSSourceSerial(args[0]);

            if (!source.Open())
            {
                Console.WriteLine("could not open " + args[0]);
                return 1;
            }
            source.DiscardBuffer();

            GPSDataDispatcher dispatcher = new GPSDataDispatcher(source);
            dispatcher.addObserver(new Program());
            dispatcher.startup();
            dispatcher.readThread.Join();
            source.Close();
            return 0;
        }

        public void GPSSourceUpdate(NMEAData data)
        {
            switch (data.type)
            {
                case NMEAData.types.GGA:
                    Console.WriteLine("GGA altitude " + data.gga.altitude + " fix valid " + data.gga.isValid());
                    break;
                case NMEAData.types.RMC:
                    NMEADataRMC rmc = data.rmc;
                    Console.WriteLine("RMC " + rmc.status + " " + rmc.time.ToString("u") + " " + rmc.latitude + " " + rmc.longitude
                        + " " + rmc.groundSpeedKMH() + " km/h heading " + rmc.heading);
                    break;
                default:
                    Console.WriteLine(data.type);
                    break;
            }
        }

        public void GPSSourceClosed()
        {
            Console.WriteLine("source closed");
        }
    }
}
