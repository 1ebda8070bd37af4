// The services' test app: the purchases screen (C8).
using UnityEngine;

public static partial class Scenes
{
	static void BuildIAPScene() { Make("IAPScene"); }
}
