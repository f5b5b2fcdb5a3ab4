/*
 * Replays NMEA lines from a text file as a GPSSource, optionally sleeping LineDelay milliseconds
 * before each read to pace it like a live receiver.
 */
using GPSLib;
using System.IO;
using System.Threading;

namespace GPSLib
{
    public class GPSSourceFile : GPSSource
    {
        private string fileName;
        private StreamReader sr;
        private int LineDelay;


        public GPSSourceFile(string _fileName, int _LineDelay)
        {
            this.fileName = _fileName;
            this.LineDelay = _LineDelay;
            
        }
        public override bool isOpen()
        {
            // The reader is assigned only in Open, so Open must come first; reporting closed at
            // end of file ends the dispatcher loop after the last line.
            if (!this.sr.EndOfStream)
                return true;

            return false;
        }

        public override void Close()
        {
            this.sr.Close();
        }

        public override bool Open()
        {
            // Always returns true; a missing file surfaces as an exception from File.OpenText.
            this.sr = File.OpenText(fileName);
            return true;
        }

        public override int Timeouts()
        {
            // File reads never time out, so the count stays zero.
            return 0;
        }

        public override void DiscardBuffer()
        {
            // we're not using any internal buffers
        }

        protected override string getData()
        {
            // optional delay between sentences for testing
            if (LineDelay > 0)
                Thread.Sleep(LineDelay);

            
            return sr.ReadLine();
        
        }
    }


    
}
