/*
 * Loads the classic and timed level tables through Yosh.Instance.SelectTableSync into two static
 * lists, which ReleaseManager later reads. Each Get...ReleaseManager call first replaces its list
 * with a new empty one. It then appends every returned row in order and runs the callback. Until a
 * loader has filled its list, the matching getter returns null.
 */
using System.Collections.Generic;
using QUADETRA.QUADETRAYosh;
using System;

public static class DataManager
{
	/**********************FIELDS**********************/
	private static LinkedList<Level> classicLevels;
	private static LinkedList<Level> timedLevels;
	
	/*********************METHODS**********************/
	public static void GetClassicReleaseManager(Action callback)
	{
		classicLevels = new LinkedList<Level>();
		Yosh.Instance.SelectTableSync<ClassicLevel>((levels => {
			foreach(ClassicLevel l in levels){
				classicLevels.AddLast(l);
			}
			// The callback runs only after all rows are appended, so it can read GetClassicLevels.
			callback.Invoke();
		}));
	}
	
	public static void GetTimedReleaseManager(Action callback)
	{
		timedLevels = new LinkedList<Level>();
		Yosh.Instance.SelectTableSync<TimedLevel>((levels => {
			foreach(TimedLevel l in levels){
				timedLevels.AddLast(l);
			}
			
			callback.Invoke();
		}));
	}
	
	public static LinkedList<Level> GetClassicLevels(){
		return classicLevels;
	}
	
	public static LinkedList<Level> GetTimedLevels(){
		return timedLevels;
	}

}
