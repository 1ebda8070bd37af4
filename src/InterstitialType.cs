/// <summary>
/// The interstitial kinds: none, or a cross-promotion.
/// </summary>
public enum InterstitialType
{
	None,
	CrossPromotion
}
