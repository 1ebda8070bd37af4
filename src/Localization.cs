/*
 * Exposes the constant string "TEST" through a read-only static property.
 */
using UnityEngine;

public static class Localization {
	
	private const string test= "TEST";
	
	public static string TEST{ 
		get{ return test; }
	}
}
