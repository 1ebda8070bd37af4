/*
 * An event-bus message with no payload whose type is always BannerClicked.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
    public class BannerClickedEventer : IEventer
    {
        public EventerType Type
        {
            get
            {
                return EventerType.BannerClicked;
            }
        }
    }
}
