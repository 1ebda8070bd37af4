// The game's "Main" scene: menu, ring, popups.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMain() { Make("Main"); }
}
