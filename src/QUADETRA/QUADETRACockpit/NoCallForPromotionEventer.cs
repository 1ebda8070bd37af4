/*
 * An event-bus message typed NoCallForPromotion, naming the point of promotion it concerns.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
    public class NoCallForPromotionEventer : IEventer
    {
        public POPs pop;

        public EventerType Type
        {
            get
            {
                return EventerType.NoCallForPromotion;
            }
        }
    }
}
