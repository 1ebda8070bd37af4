/*
 * An event-bus message typed InterstitialDismissed, carrying the point of promotion, interstitial
 * kind and promotion identifier, which the sender fills in directly.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
    public class InterstitialDismissedEventer : IEventer
    {
        public POPs pop;
        public InterstitialType type;
        public string promotionIdentifier;

        public EventerType Type
        {
            get
            {
                return EventerType.InterstitialDismissed;
            }
        }
    }
}
