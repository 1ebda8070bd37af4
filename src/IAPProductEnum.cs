/// <summary>
/// Every shop item (product ids in IAPAndroidProductIdDict, kinds in IAPProductTypeDict).
/// </summary>
public enum IAPProductEnum
{
	EndlessPlays,
	GetAll,
	OrbDoubler,
	OrbDoublerAndEndlessPlays,
	OrbDoublerAndTimeMode,
	Orbs10000,
	Orbs3000,
	Orbs500,
	Orbs6000,
	RefillPlays,
	RemoveAds,
	TimeMode,
	TimeModeAndEndlessPlays,
	FiveColorCrush,
	InfinitePowerups,
	InfinitePowerupsAndLives,
	InfinitePowerupsAndTime,
	SevenMarbleBlaster,
	ThreeAddMoves
}
