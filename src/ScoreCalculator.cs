/*
 * Keeps the running score for one game, turns each cleared sequence into points, and at round end
 * records achievements and the stored best score for the mode. Init must run at the start of each
 * game. Within a round, AddSequance puts points into subScores and raises combo. SubScore then
 * moves subScores into score with an animation. FinishRound resets combo and infinityMode and
 * saves the best score. PostAndResetScore posts a positive score to the current mode's leaderboard
 * and zeroes it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAAudio;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRACockpit;

public class ScoreCalculator {
    
    public int score;
    
    /// <summary>
    /// Timed-mode thresholds; each one reached unlocks its achievement when a new timed best is
    /// set.
    /// </summary>
    private const int TIME_ACHIEVEMENT_1 = 2000;
    private const int TIME_ACHIEVEMENT_2 = 3000;
    private const int TIME_ACHIEVEMENT_3 = 5000;

    private const string COLOR_COUNTER = "colorcounter";
    private const string CLASSIC_BEST_SCORE_KEY = "bestscore";
    private const string TIMED_BEST_SCORE_KEY = "bestscoretimed";
    
    private int scoreMultiplyer;
    /// <summary>
    /// Points earned this step but not yet shown or added to score.
    /// </summary>
    private int subScores;
    
    private Text scoreText;
    private BestScore bestScoreText;
    private BestScoreAnimation bestScoreAnimation;
    private SpecialComboText specialCombo;
	private int combo = 0;
	private string bestScoreKey;
	private bool newBest;
	
	private Tweener lastTween;

	/// <summary>
	/// Per-color counts for indexes 0 to 6; AddColor ignores any index outside that range.
	/// </summary>
	private int[] colors = new int[7];
	/// <summary>
	/// Stays true until the first new best of the game, so the best-score animation plays at most
	/// once per Init.
	/// </summary>
	private bool firstTime;
	
	public ScoreCalculator(Text s, BestScore bs, BestScoreAnimation bsa, SpecialComboText sct, int multiplier){
		scoreMultiplyer = multiplier;

		scoreText = s;
        bestScoreText = bs;
		bestScoreAnimation = bsa;
        specialCombo = sct;
    }
	
	public static bool IsNewBest(){
		return GameManager.instance.score.newBest;
	}
	
	public static int GetBestScore(bool timed){
		if(timed){
			return QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt(TIMED_BEST_SCORE_KEY, 0);
		}else{
			return QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt(CLASSIC_BEST_SCORE_KEY, 0);
		}
	}
	
    public void Init(){
		firstTime = true;
		newBest = false;
		if(GameSceneManager.IsClassicMode()){
			bestScoreKey = CLASSIC_BEST_SCORE_KEY;
		}else{
			bestScoreKey = TIMED_BEST_SCORE_KEY;
		}
		bestScoreText.Init(ExtendedPlayerPrefs.GetInt(bestScoreKey, 0));
		bestScoreAnimation.confetti.Disable();
        score = 0;
        subScores = 0;
        combo = 0;
        scoreText.text = "0";
    }
	
    public int AddSequance(int size, int powerup = 0){
		if(GameManager.instance.tutorial.active){
			// Tutorial sequences score nothing and leave combo untouched.
			return 0;
		}
        int score = 0;
        // With multiplier 1, size 3 gives 3, size 4 gives 3+2 = 5 and size 5 gives 3+3+2 = 8. Size
        // 1 gives 1 whatever the multiplier, and size 2 gives 0.
        if(powerup==0){
            if(size==1){
                score = 1;
            }else if(size==3){
                score = 3*scoreMultiplyer;
            }else if(size > 3){
                score = 3*scoreMultiplyer;
                for(int i=size; i>3; i--){
                    score += scoreMultiplyer*(i-2);
                }
            }else{
				
			}
        }else if(powerup == Marble.PWR_VARIABLE){
			AchievementManager.Get(AchievementManager.ActionEvents.TripleVariable).Achieve();
            specialCombo.ShowComboEffect(scoreText);
            // The base is 100 times the multiplier, plus 50 times the multiplier for each marble
            // past three.
            score = 100*scoreMultiplyer;
            for(int i=size; i>3; i--){
                score += 50*scoreMultiplyer;
            }
        }else if(powerup == Marble.PWR_SHUFFLE){
			AchievementManager.Get(AchievementManager.ActionEvents.TripleShuffle).Achieve();
            specialCombo.ShowComboEffect(scoreText);
            score = 200*scoreMultiplyer;
            for(int i=size; i>3; i--){
                score += 50*scoreMultiplyer;
            }
			// After a shuffle combo, regular marbles become infinite ones until FinishRound clears
			// the flag.
			GameManager.instance.release.infinityMode = true;
        }else{
            score = size*scoreMultiplyer;
        }

        combo++;
        // combo counts sequences since the last FinishRound, so the second sequence of a round
        // scores double and the third triple.
        score *= combo;
		if(powerup<=0){
			if(size==5){
				AchievementManager.Get(AchievementManager.ActionEvents.Size5).Achieve();
			}else if(size == 6){
				AchievementManager.Get(AchievementManager.ActionEvents.Size6).Achieve();
			}

		}
        subScores += score;

        // Bonus time grows with size and combo: a size 4 sequence scored as the third of a round
        // adds 6.
        GameManager.instance.timer.AddBonusTime(size+(combo-1));

        return score;
    }
    
    public void SubScore(){
		if(!GameManager.instance.tutorial.active){
	    	Animations.ScoreUp(scoreText, score, score + subScores, 0.24000001f, null);
			// Scale grows by 0.15 per combo and is capped at 2: combo 1 gives 1.35, and combo 6 or
			// more gives 2.
			scoreText.transform.DOScale(Vector2.one*Mathf.Min(1.20f+.15f*combo, 2.0f), 0.6f).SetEase(Ease.OutBack);
	        score += subScores;
	        subScores = 0;
        }
    }
    
    public void FinishRound(){
        // Only combo counts of exactly 3 to 7 unlock an achievement here.
        switch(combo){
		case 3:
			AchievementManager.Get(AchievementManager.ActionEvents.Combo3).Achieve();
			break;
		case 4:
			AchievementManager.Get(AchievementManager.ActionEvents.Combo4).Achieve();
			break;
		case 5:
			AchievementManager.Get(AchievementManager.ActionEvents.Combo5).Achieve();
			break;
		case 6:
			AchievementManager.Get(AchievementManager.ActionEvents.Combo6).Achieve();
			break;
		case 7:
			AchievementManager.Get(AchievementManager.ActionEvents.Combo7).Achieve();
			break;
	}
        combo = 0;
		
		scoreText.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
		
		GameManager.instance.release.infinityMode = false;
		
		if(!GameManager.instance.tutorial.active ){
			SaveAddedColors();
			int lastBest = ExtendedPlayerPrefs.GetInt(bestScoreKey, 0);
			// A classic best updates the three progress achievements. A timed best checks the
			// thresholds in order, so 3500 unlocks Time1 and Time2.
			if(score > lastBest){
				ExtendedPlayerPrefs.SetInt(bestScoreKey, score);
				if(GameSceneManager.IsClassicMode()){
					AchievementManager.Get(AchievementManager.ProgressEvents.HighestScore1).Update(score);
					AchievementManager.Get(AchievementManager.ProgressEvents.HighestScore2).Update(score);
					AchievementManager.Get(AchievementManager.ProgressEvents.HighestScore3).Update(score);
				}else if(score >= TIME_ACHIEVEMENT_1){
					AchievementManager.Get(AchievementManager.ActionEvents.Time1).Achieve();
					if(score >= TIME_ACHIEVEMENT_2){
						AchievementManager.Get(AchievementManager.ActionEvents.Time2).Achieve();
						if(score >= TIME_ACHIEVEMENT_3){
							AchievementManager.Get(AchievementManager.ActionEvents.Time3).Achieve();
						}
					}		
				}
				// The animation is skipped when no earlier best was stored, so the first score
				// ever saved is not shown as a new best.
				if(lastBest > 0 && firstTime){
					bestScoreAnimation.PlayAnimation();
					bestScoreText.Hide();
					newBest = true;
				}
				firstTime = false;
			}
		}
    }

	public void PostAndResetScore(){
		// Zero and negative scores are not posted.
		if(score > 0){
			AndroidLeaderboards mode;
			if(GameSceneManager.IsClassicMode()){
				mode = AndroidLeaderboards.Classic;
			}else{
				mode = AndroidLeaderboards.Timed;
			}
            Singleton<GameServices>.Instance.PostScore(score, mode);
			#pragma warning disable 162
			score = 0;
			#pragma warning restore
		}
	}
	
	public void AddColor(int color){
		if(color>=0&&color<colors.Length){
			colors[color]++;
		}
	}
	
	public void SaveAddedColors(){
		// Only indexes 1, 3, 4, 5 and 6 are reported; the counts at 0 and 2 are cleared without
		// being reported.
		AchievementManager.Get(AchievementManager.ProgressEvents.ColorCounter1).Increase(colors[1]);
		AchievementManager.Get(AchievementManager.ProgressEvents.ColorCounter3).Increase(colors[3]);
		AchievementManager.Get(AchievementManager.ProgressEvents.ColorCounter4).Increase(colors[4]);
		AchievementManager.Get(AchievementManager.ProgressEvents.ColorCounter5).Increase(colors[5]);
		AchievementManager.Get(AchievementManager.ProgressEvents.ColorCounter6).Increase(colors[6]);
		for(int i=0; i<colors.Length; i++){
			colors[i] = 0;
		}
	}
	
}
