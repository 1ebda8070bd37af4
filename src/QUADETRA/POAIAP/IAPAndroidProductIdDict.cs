/*
 * Gives each purchasable product, named by an IAPProductEnum value, the store product id string
 * used on Android. The ids sit in one static table that is built once, when the class is first
 * touched, and is then shared by every caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QUADETRA.POAIAP {
    public class IAPAndroidProductIdDict {
        /// <summary>
        /// Reading this table with the indexer throws KeyNotFoundException for an enum value that
        /// has no entry, so each new product needs a line here. A repeated key makes the
        /// initializer's Add throw, which shows up as a TypeInitializationException on first
        /// access.
        /// </summary>
        public static Dictionary<IAPProductEnum, string> ProductEnumToProductId = new Dictionary<IAPProductEnum, string>() {
		/*Basic*/{IAPProductEnum.EndlessPlays, "en_endlessplays"},
		/*Basic*/{IAPProductEnum.GetAll, "en_getall"},
		/*Basic*/{IAPProductEnum.OrbDoubler, "en_orbdoubler"},
		/*Basic*/{IAPProductEnum.OrbDoublerAndEndlessPlays, "en_orbdoublerandendlessplays"},
		/*Basic*/{IAPProductEnum.OrbDoublerAndTimeMode, "en_orbdoublerandtimemode"},
		/*Basic*/{IAPProductEnum.Orbs10000, "en_orbs10000"},
		/*Basic*/{IAPProductEnum.Orbs3000, "en_orbs3000"},
		/*Basic*/{IAPProductEnum.Orbs500, "en_orbs500"},
		/*Basic*/{IAPProductEnum.Orbs6000, "en_orbs6000"},
		/*Basic*/{IAPProductEnum.RefillPlays, "en_refillplays"},
		/*Basic*/{IAPProductEnum.RemoveAds, "en_removeads"},
		/*Basic*/{IAPProductEnum.TimeMode, "en_timemode"},
		/*Basic*/{IAPProductEnum.TimeModeAndEndlessPlays, "en_timemodeandendlessplays"},
		/*Advanced*/{IAPProductEnum.FiveColorCrush, "en_fivecolorcrush"},
		/*Advanced*/{IAPProductEnum.InfinitePowerups, "en_infinitepowerups"},
		/*Advanced*/{IAPProductEnum.InfinitePowerupsAndLives, "en_infinitepowerupsandlives"},
		/*Advanced*/{IAPProductEnum.InfinitePowerupsAndTime, "en_infinitepowerupsandtime"},
		/*Advanced*/{IAPProductEnum.SevenMarbleBlaster, "en_sevenmarbleblaster"},
		/*Advanced*/{IAPProductEnum.ThreeAddMoves, "en_threeaddmoves"},
		};
    }
}
