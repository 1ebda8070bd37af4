/*
 * An event-bus message typed InterstitialWillShow, carrying the point of promotion, interstitial
 * kind, promotion identifier and an interstitialShown flag, all set directly by the sender.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
    public class InterstitialWillShowEventer : IEventer
    {
        public POPs pop;
        public InterstitialType type;
        public string promotionIdentifier;
        public bool interstitialShown;

        public EventerType Type
        {
            get
            {
                return EventerType.InterstitialWillShow;
            }
        }
    }
}
