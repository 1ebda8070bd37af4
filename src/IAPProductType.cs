/// <summary>
/// The kinds a shop product can be: consumable or non-consumable.
/// </summary>
public enum IAPProductType
{
	Consumable,
	NonConsumable
}
