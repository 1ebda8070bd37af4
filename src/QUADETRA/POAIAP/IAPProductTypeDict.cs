/*
 * Records whether each IAPProductEnum value is bought as Consumable or NonConsumable, in a static
 * table built on first use. Its 19 keys are the same enum values that the Android and iOS id
 * tables list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QUADETRA.POAIAP {
    public class IAPProductTypeDict {
        /// <summary>
        /// Of the 19 entries, 8 are Consumable: the four orb packs, RefillPlays, FiveColorCrush,
        /// SevenMarbleBlaster and ThreeAddMoves. The other 11 are NonConsumable; for example,
        /// Orbs500 maps to Consumable, while RemoveAds and GetAll map to NonConsumable. The indexer
        /// throws for a missing key, and a repeated key makes type initialization fail.
        /// </summary>
        public static Dictionary<IAPProductEnum, IAPProductType> ProductEnumToProductType = new Dictionary<IAPProductEnum, IAPProductType>() {
			/*Basic*/ { IAPProductEnum.EndlessPlays , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.GetAll , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.OrbDoubler , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.OrbDoublerAndEndlessPlays , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.OrbDoublerAndTimeMode , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.Orbs10000 , IAPProductType.Consumable},
			/*Basic*/ { IAPProductEnum.Orbs3000 , IAPProductType.Consumable},
			/*Basic*/ { IAPProductEnum.Orbs500 , IAPProductType.Consumable},
			/*Basic*/ { IAPProductEnum.Orbs6000 , IAPProductType.Consumable},
			/*Basic*/ { IAPProductEnum.RefillPlays , IAPProductType.Consumable},
			/*Basic*/ { IAPProductEnum.RemoveAds , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.TimeMode , IAPProductType.NonConsumable},
			/*Basic*/ { IAPProductEnum.TimeModeAndEndlessPlays , IAPProductType.NonConsumable},
			/*Advanced*/ { IAPProductEnum.FiveColorCrush , IAPProductType.Consumable},
			/*Advanced*/ { IAPProductEnum.InfinitePowerups , IAPProductType.NonConsumable},
			/*Advanced*/ { IAPProductEnum.InfinitePowerupsAndLives , IAPProductType.NonConsumable},
			/*Advanced*/ { IAPProductEnum.InfinitePowerupsAndTime , IAPProductType.NonConsumable},
			/*Advanced*/ { IAPProductEnum.SevenMarbleBlaster , IAPProductType.Consumable},
			/*Advanced*/ { IAPProductEnum.ThreeAddMoves , IAPProductType.Consumable},
        };


    }

}
