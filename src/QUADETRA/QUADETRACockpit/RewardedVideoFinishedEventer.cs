/*
 * An event-bus message always typed RewardedVideoFinishedWithReward; receivers read rewardReceived
 * to learn whether a reward was given.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
    public class RewardedVideoFinishedEventer : IEventer
    {
        public bool rewardReceived;

        public EventerType Type
        {
            get
            {
                return EventerType.RewardedVideoFinishedWithReward;
            }
        }
    }
}
