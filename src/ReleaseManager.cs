/*
 * Chooses each new marble's color and power-up from the level that applies to the current round.
 * The constructor reads the level lists from DataManager. SetMode picks the first classic or timed
 * level and must run before Next or RandomizeMarble. Next counts rounds and walks the list
 * forward. ScoreCalculator sets infinityMode after a shuffle combo and clears it when the round
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReleaseManager{
	/**********************FIELDS**********************/
	public bool infinityMode;
	
	private int currentRound;
	
	/// <summary>
	/// These fields are static, so every instance shares the lists taken by the most recent
	/// constructor.
	/// </summary>
	private static LinkedList<Level> classicLevels;
	private static LinkedList<Level> timedLevels;

	private LinkedListNode<Level> levelNode;
	
	private int maxJump;
	private bool releasedShuffle; //ensures there isn't multiple shuffles in sequence
	/***********************INIT***********************/
	public ReleaseManager(int jump){
		maxJump = jump;
		classicLevels = DataManager.GetClassicLevels();
		timedLevels = DataManager.GetTimedLevels();
    }
    
    public void Init(){
        currentRound = 0;
	}
	
	public void SetMode(bool isClassic){
		if(isClassic){
			levelNode = classicLevels.First;
		}else{
			levelNode = timedLevels.First;
		}
	}
	
	/*********************METHODS**********************/
	public void Next(){
        currentRound++;
		// Advances at most one level per call, once the round reaches the next level's marbles
		// value; with levels at 0, 10 and 25, the second level starts at round 10.
		if(levelNode.Next != null && currentRound >= levelNode.Next.Value.marbles){
			levelNode = levelNode.Next;
		}
    }
    
    public int RandomJump(){
		// Range with ints excludes the upper bound, so the result runs from 1 to maxJump.
		return Random.Range(0,maxJump)+1;
	}
	
    public void RandomizeMarble(Marble marble, int i){
		if(GameManager.instance.tutorial.active){
			GameManager.instance.tutorial.TutorialMarble(currentRound, marble, i);
			return;
		}
		int id, powerId;
		Level level = levelNode.Value;
		// A shufflePlace of 0 throws DivideByZeroException after round 0. At a qualifying round,
		// consecutive calls alternate between a shuffle marble and a rolled one.
		if(currentRound>0&&currentRound%level.shufflePlace==0&&!releasedShuffle){
            id = -1;
            powerId = Marble.PWR_SHUFFLE;
            releasedShuffle = true;
        }else{
            releasedShuffle = false;
            float roll = Random.Range(0f,1f);
            // The thresholds stack: with emptyProb 0.2, infinitePwrProb 0.1 and variablePwrProb
            // 0.05, a roll above 0.35 gives a jump marble, above 0.3 a variable one, above 0.2 an
            // infinite one, and anything else a plain one.
            if(roll > level.emptyProb+level.infinitePwrProb+level.variablePwrProb){
                id = Random.Range(0, level.colors);
                if(infinityMode){
                    powerId = Marble.PWR_INFINITE;
                }else{
                    powerId = RandomJump();
                }
            }else if(roll > level.emptyProb+level.infinitePwrProb){
                powerId = Marble.PWR_VARIABLE;
                id = -1;
            }else if(roll > level.emptyProb){
                id = Random.Range(0, level.colors);
                powerId = Marble.PWR_INFINITE;
            }else{
                id = Random.Range(0, level.colors);
                if(infinityMode){
                    powerId = Marble.PWR_INFINITE;
                }else{
                    powerId = 0;
                }
            }
        }
        marble.Init(id, powerId, i);
    }
}
