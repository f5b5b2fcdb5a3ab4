/*
 * Runs a background thread that pulls parsed sentences from a GPSSource and passes each one to
 * every registered observer, then tells them all the source closed. The constructor only creates
 * the thread; startup starts it and passes the dispatcher itself as the argument, which
 * startProcessing casts back before entering the read loop. The loop runs until stop sets quitting
 * or the source stops reporting open.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace GPSLib
{
    public class GPSDataDispatcher
    {
        private List<GPSDataObserver> observers = new List<GPSDataObserver>();
        public Thread readThread;

        public GPSSource source;

        public bool quitting;

        // constructor
        public GPSDataDispatcher(GPSSource _source)
        {
            this.source = _source;

            // A Thread can be started only once, so a second startup call throws.
            this.readThread = new Thread(new ParameterizedThreadStart(startProcessing));
        }

        // observer
        private void dataRecieved(NMEAData data)
        {
            foreach (var observer in observers)
            {
                observer.GPSSourceUpdate( data );
            }
        }
        private void dataClosed()
        {
            foreach (var observer in observers)
            {
                observer.GPSSourceClosed();
            }
        }
        public void addObserver(GPSDataObserver observer)
        {
            observers.Add(observer);
        }


        // methods


        public void startup()
        {
            readThread.Start(this);
        }
        public void stop()
        {
            // Only sets the flag, which is checked after the current getNMEAData call returns, so
            // a slow read delays the stop.
            quitting = true;
        }
        protected void BlockingReadLine()
        {
            // The source must already be open, otherwise the loop exits at once.
            while (!quitting && this.source.isOpen())
            {
                NMEAData[] data = this.source.getNMEAData();
                foreach (NMEAData nd in data)
                {
                    dataRecieved(nd);
                }
            }
            // Reached both on stop and when the source closes, so observers always get the closed
            // call after the loop.
            dataClosed();
        }

        private static void startProcessing(Object data)
        {
            GPSDataDispatcher obj = (GPSDataDispatcher)data;
            obj.BlockingReadLine();
        }

    }
}
