// The services' test app: the ads screen (C7).
using UnityEngine;

public static partial class Scenes
{
	static void BuildAdsScene() { Make("AdsScene"); }
}
