using System.Collections.Generic;
using UnityEngine;

public class ReleaseManager{
	/**********************FIELDS**********************/
	public bool infinityMode;
	
	private int currentRound;
	
	private static LinkedList<Level> classicLevelsManager;
	private static LinkedList<Level> timedLevelsManager;

	private LinkedListNode<Level> levelNode;
	
	private int maxJump;
	private bool releasedShuffle; //ensures there isn't multiple shuffles in sequence
	/***********************INIT***********************/
	public ReleaseManager(int jump){
		maxJump = jump;
		classicLevelsManager = DataManager.GetClassicLevels();
		timedLevelsManager = DataManager.GetTimedLevels();
    }
    
    public void Init(){
        currentRound = 0;
	}
	
	public void SetMode(bool isClassic){
		if(isClassic){
			levelNode = classicLevelsManager.First;
		}else{
			levelNode = timedLevelsManager.First;
		}
	}
	
	/*********************METHODS**********************/
	public void Next(){
        currentRound++;
		// Moves forward at most one level per round. For example, if the next level has marbles
		// 20, the switch happens when currentRound reaches 20.
		if(levelNode.Next != null && currentRound >= levelNode.Next.Value.marbles){
			levelNode = levelNode.Next;
		}
    }
    
    public int RandomJump(){
		// Gives a value from 1 to maxJump inclusive, because the int Random.Range excludes its
		// upper bound.
		return Random.Range(0,maxJump)+1;
	}
	
    public void RandomizeMarble(Marble marble, int i){
		if(GameManager.instance.tutorial.active){
			GameManager.instance.tutorial.TutorialMarble(currentRound, marble, i);
			return;
		}
		int id, powerId;
		Level nextLevel = levelNode.Value;
		// Every shufflePlace rounds a shuffle marble (id -1, powerId -3) is released, but never
		// twice in a row. A shufflePlace of 0 would throw a divide-by-zero error here.
		if(currentRound>0&&currentRound%nextLevel.shufflePlace==0&&!releasedShuffle){
            id = -1;
            powerId = -3;
            releasedShuffle = true;
        }else{
            releasedShuffle = false;
            // One roll is split into bands, from the top down: plain marble above the sum of the
            // three probabilities, then variable power, then infinite power, then empty.
            float roll = Random.Range(0f,1f);
            if(roll > nextLevel.emptyProb+nextLevel.infinitePwrProb+nextLevel.variablePwrProb){
                id = Random.Range(0, nextLevel.colors);
                if(infinityMode){
                    powerId = -1;
                }else{
                    powerId = RandomJump();
                }
            }else if(roll > nextLevel.emptyProb+nextLevel.infinitePwrProb){
                // The variable-power marble has no colour id.
                powerId = -2;
                id = -1;
            }else if(roll > nextLevel.emptyProb){
                id = Random.Range(0, nextLevel.colors);
                powerId = -1;
            }else{
                id = Random.Range(0, nextLevel.colors);
                if(infinityMode){
                    powerId = -1;
                }else{
                    powerId = 0;
                }
            }
        }
        marble.Init(id, powerId, i);
    }
}
