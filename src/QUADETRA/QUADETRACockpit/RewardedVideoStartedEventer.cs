/*
 * An event-bus message typed RewardedVideoStarted, with a started flag for receivers to check.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
    public class RewardedVideoStartedEventer : IEventer
    {
        public bool started;

        public EventerType Type
        {
            get
            {
                return EventerType.RewardedVideoStarted;
            }
        }
    }
}
