/*
 * Declares three location-awareness settings as an enum with implicit integer values.
 */
using UnityEngine;

public enum MoPubLocationAwareness
{
	/// <summary>
	/// Being first, TRUNCATED takes the default underlying value zero.
	/// </summary>
	TRUNCATED,
	DISABLED,
	NORMAL
}
