/*
 * Callback contract: one update per parsed sentence, then one close.
 */
namespace GPSLib
{
    public interface GPSDataObserver
    {
        void GPSSourceUpdate(NMEAData data);
        void GPSSourceClosed();
    }
}
