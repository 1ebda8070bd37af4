// Stand-in for the MoPub plugin's banner position enum (global namespace, as in the plugin).
public enum MoPubAdPosition
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}
