using System;

namespace CyraTo.Common
{
    /// <summary>
    /// What the IAdUnitNotifier events carry: the network and the ad unit index of the On method.
    /// </summary>
    public class EventParamsAd : EventArgs
    {
        public int network;
        public int adUnitIndex;
    }
}
