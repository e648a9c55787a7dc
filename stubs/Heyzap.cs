// Stand-in for the Heyzap ad SDK (an ad service, not to be had here): a fetched ad is "shown" at
// once, telling the listener "show" then "hide".
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = true;
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            if (!available)
                return;
            available = false;
            if (listener != null)
            {
                listener("show", "");
                listener("hide", "");
            }
        }
    }
}
