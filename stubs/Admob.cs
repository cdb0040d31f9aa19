// Stand-in for the AdMob plug-in (namespace admob): no network and no real ads.
// An interstitial is ready once loaded; showing it uses it up and tells the host, which prints a line.
using System;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        public string bannerId, interstitialId;
        public event Action interstitialShown;
        bool interstitialReady;

        public static Admob Instance() => instance ??= new Admob();

        public void initAdmob(string bannerId, string interstitialId)
        {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        /// <summary>
        /// Ready at once here; the real plug-in loads asynchronously.
        /// </summary>
        public void loadInterstitial() => interstitialReady = true;

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            if (interstitialReady)
            {
                interstitialReady = false;
                interstitialShown?.Invoke();
            }
        }
    }
}
