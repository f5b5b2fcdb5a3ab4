using System;
using System.IO.Ports;

namespace GPSLib
{

    /// <summary>
    /// Reads sentences from a serial port at 4800 baud, 8 data bits, no parity, one stop bit.
    /// </summary>
    public class GPSSourceSerial : GPSSource
    {
        private string portName;
        SerialPort serialPort = null;
        private int timeouts;

        // constructor
        public GPSSourceSerial(string _portName)
        {
            this.portName = _portName;

            serialPort = new SerialPort(this.portName);

            serialPort.BaudRate = 4800;
            serialPort.DataBits = 8;
            serialPort.Parity = Parity.None;
            serialPort.StopBits = StopBits.One;
            serialPort.Handshake = Handshake.None;
            // Sentences are split on carriage return only, so the trailing line feed stays on the
            // next line and is removed by the Trim in getNMEAData.
            serialPort.NewLine = "\r";
            // A read that waits longer than this throws TimeoutException, which getData counts and
            // turns into an empty line.
            serialPort.ReadTimeout = 1000; // 1 second
        }

        public static string[] getPortNames()
        {
            return SerialPort.GetPortNames();
        }

        // overridden methods
        public override bool isOpen()
        {
            return ((serialPort != null) && serialPort.IsOpen);
        }
        public override bool Open()
        {
            try
            {
                serialPort.Open();
                // Stops the finalizer of the underlying stream from running after the port has
                // been closed.
                System.GC.SuppressFinalize(serialPort.BaseStream);
                return serialPort.IsOpen;
            }
            catch
            {
                // don't care why it didn't work
                return false;
            }
        }
        /// <summary>
        /// Sets serialPort to null, so after Close isOpen returns false and the dispatcher loop
        /// ends; Open, DiscardBuffer and getData must not be called again on this instance.
        /// </summary>
        public override void Close()
        {
            if (serialPort != null)
            {
                try
                {
                    serialPort.Close();
                    
                    // make it null so it doesn't try to close it twice
                    serialPort = null;
                }
                catch
                {
                    Console.Error.WriteLine("Error closing serial port!?");
                }
                finally
                {
                    throwAwaySerialPort();
                }
            }
        }


        public override int Timeouts()
        {
            return timeouts;
        }

        public void throwAwaySerialPort()
        {
            try
            {
                serialPort = null;
            }
            catch
            {
                System.Console.Error.WriteLine("doh! Could not discard serialPort object!?");
            }

        }

        public override void DiscardBuffer()
        {
            timeouts = 0;
            // Throws if the port is already closed, because serialPort is null by then.
            serialPort.DiscardInBuffer();
            serialPort.ReadExisting(); // dispose of left over crap
        }
        /// <summary>
        /// Never throws for timeouts or port failures; each returns an empty string, which
        /// getNMEAData drops.
        /// </summary>
        protected override string getData()
        {
            try
            {
                return serialPort.ReadLine();
                
            }
            catch (TimeoutException)
            {
                timeouts++;
                // Short pause after a timeout so the read loop does not spin on a silent port.
                System.Threading.Thread.Sleep(100);
                return "";
            }
            catch (System.InvalidOperationException)
            {
                // we've had problems with the serial port when repetedly starting and stopping
                // we can't see the problems while debugging, incase the port isn't properly closed
                // so we have to catch the exception
                Close();
                return "";
            }
            catch (System.IO.IOException)
            {
                // serial port was unplugged

                Close();
                return "";

            }


        }
    }
}
