/*
 * Exposes the cockpit's version as two static strings: a build number and a separate patch tag.
 */
using UnityEngine;
namespace QUADETRA.QUADETRACockpit
{
    public class CockpitVersion
    {
        public CockpitVersion()
        {
        }

        public static string Build
        {
            get
            {
                // This is a fixed literal, so changing the build number means editing this line.
                return "1.0.4";
            }
        }

        public static string Patch
        {
            get
            {
                return "p2";
            }
        }
    }
}
