/*
 * Row type for the level tables, mapped through SQLite4Unity3d. Each row sets the color count, the
 * shuffle interval and the power-up probabilities used from a given round on.
 */
using SQLite4Unity3d;

public class Level
{
	[PrimaryKey]
	public int marbles {get;set;}
	public int colors {get;set;}
	public int shufflePlace {get;set;}
	public float emptyProb {get;set;}
	public float infinitePwrProb {get;set;}
	public float variablePwrProb {get;set;}
	
	public override string ToString ()
	{
		return string.Format ("[Level: marbles={0}, colors={1}, shufflePlace={2}, emptyProb={3}, infinitePwrProb={4}, variablePwrProb={5}]", marbles, colors, shufflePlace, emptyProb, infinitePwrProb, variablePwrProb);
	}
}
