using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;
using QUADETRA;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRAUtils;

public class GameManager : MonoBehaviour
{
    // Marble numbers
    public int scoreMultiplyer = 10;
    public int maxJump = 8;

    // Color markers
    public Color[] marbleColors;
    public Color[] marbleColorblind;

    public const string COLORBLIND_SETTING_KEY = "colorblind_on";

    // Marble objects
    public static GameManager instance;
    public static bool animated = false;
    public static bool restart = true;
    Marble[] marbles;
    public Marble[] innerRing;
    public SmallMarble[] outerRing;

    public BestScoreAnimation bestScoreAnimation;
    public SpecialComboText specialCombo;

    public GameObject[] hideOnSelect;
    public Text scoreText;
    public BestScore bestScoreText;
    public NewAchievement newAchievement;
    public TimerHandler timer;

    public ScoreCalculator score;

    // Bools to check if the game is in selection mode
    public bool selectionModeNumbers = false;
    public bool selectionModeMarble = false;
    public bool selectionModeColor = false;
    public bool copyMode = false;
    bool shuffleMode = false;

    bool colorblindMode = false;

    // Indicater which marble is chosen
    int chosenMarble = -1;

    public Sprite[] powerUpSprites;

    public BumpEffect bumpEffectPrefab;
    public ScoreEffect scoreEffectPrefab;
    public Canvas UICanvas;

    public ReleaseManager release;

    // Time to do animations in seconds
    float animationTime;

    public GameObject timeFreeze;
    public bool zeroTouches = true;

    public GameObject restartDialog;
    public TutorialManager tutorial;

    public GameOverPopup gameOver;

	void Awake ()
	{
		instance = this;
		// Scene objects that depend on the loader are built only once the loading sequence has
		// run.
		if(LoadingSequance.Initialized)//been loaded from main (make sure we init things that depend on scenes that havn't loaded)
		{
			score = new ScoreCalculator(scoreText, bestScoreText, bestScoreAnimation, specialCombo, scoreMultiplyer);
			release = new ReleaseManager(maxJump);
			animationTime = Animations.animationTime;
	
			marbles = new Marble[innerRing.Length];
			for (int i = 0; i < innerRing.Length; i++) {
				marbles[i] = innerRing[i];
			}
			// Loads the saved setting into the field. GetColor reads it later.
			GetColorblindState(); // Doesn't need to set the result, just needs to be called once 
		}
	}

	// Set up the beginning of the game
	public void Init () {
        gameOver.Hide();
        restartDialog.SetActive(false);
        bestScoreAnimation.confetti.Disable();

		GyroRotate.Init();

		if (restart) {
			// Pause before showing new game, i.e., when user presses retry after losing
			if(!tutorial.active)
				AdsManager.Instance.ShowInterstitial(POPs.G);

			score.Init();
			zeroTouches = true;

			// Stops pending coroutines and Invoke calls from the last round, so a late
			// CheckForSequences cannot act on the new board.
			StopAllCoroutines();
			CancelInvoke();
			for(int i = 0; i < innerRing.Length; i++){
				// Puts back the original orb objects, because removals and shuffles reorder the
				// array.
				innerRing[i] = marbles[i];
				innerRing[i].StopAllCoroutines();
			}

			restart = false;

			ReleaseChoice();
			PowerupManager.instance.Cancel();
			release.SetMode(GameSceneManager.IsClassicMode());

			tutorial.Init();
			if(tutorial.active || GameSceneManager.IsClassicMode())
				timer.Disable();
			else timer.Enable();

			release.Init();
			PowerupManager.instance.Init();
		
			// Set the positions of the marbles with the beginning opacity
			// and fading
			innerRing[0].transform.position = Vector2.zero;
			Animations.MoveElastic(innerRing[0], Animations.GetCirclePosition(0, innerRing.Length), animationTime, () => {
				innerRing[0].PlayBlinkAnimation();
				if(!GameSceneManager.IsClassicMode() && !tutorial.active && zeroTouches)
					timeFreeze.SetActive(true);
			});

			for(int i = 1; i < innerRing.Length; i++){
				innerRing[i].transform.position = Vector2.zero;
				Animations.MoveElastic(innerRing[i], Animations.GetCirclePosition(i, innerRing.Length), animationTime, 
						   			   innerRing[i].PlayBlinkAnimation);
			}
		
			animated = false;

			// Single touch keeps two taps from choosing two orbs at once.
			Input.multiTouchEnabled = false;

			for(int i = 0; i < innerRing.Length; i++){
				release.RandomizeMarble(innerRing[i], i);
				// While filling, only the two previous slots are checked, so no three-in-a-row
				// forms going forward. The last slot is checked again below against the wrap to
				// indices 0 and 1.
				while(i > 1 && innerRing[i].Same(innerRing[i - 1], innerRing[i - 2])){
					release.RandomizeMarble(innerRing[i], i);
				}

				outerRing[i].Init(i);
				outerRing[i].gameObject.SetActive(false);
			}
		
			// A new roll for the last orb can still match slots 0 and 1, so it is rolled until no
			// sequence touches it.
			while(havingSequanceAt(innerRing.Length - 1)){
				release.RandomizeMarble(innerRing[innerRing.Length - 1], innerRing.Length - 1);
			}

			if(tutorial.active){
				tutorial.TutorialNext();
			}
		}
	}

	bool havingSequanceAt(int i){
		// True if index i sits in the middle, at the start, or at the end of three matching orbs.
		// Indices wrap both ways, so i = 0 also checks the last two slots.
		return innerRing[i].Same(innerRing[(i + 1) % innerRing.Length], innerRing[(innerRing.Length + i - 1) % innerRing.Length]) ||
				innerRing[i].Same(innerRing[(i + 1) % innerRing.Length], innerRing[(i + 2) % innerRing.Length]) ||
				innerRing[i].Same(innerRing[(innerRing.Length + i - 1) % innerRing.Length], 
								  innerRing[(innerRing.Length + i - 2) % innerRing.Length]);
	}

	void Shuffle(Marble shuffle){
		score.AddSequance(1, 0);
		score.SubScore();
		score.FinishRound();

		animated = true;
		Marble m = innerRing[0];
		innerRing[0] = shuffle;
		innerRing[shuffle.logic.place] = m;
		shuffle.logic.place = 0;

		// Index 0 holds the shuffle orb and is excluded. Fifty random swaps mix slots 1 to the
		// end, and a swap with a == b is harmless.
		for(int i = 0; i < 50; i++){
			int a = Random.Range(1, innerRing.Length);
			int b = Random.Range(1, innerRing.Length);
			m = innerRing[a];
			innerRing[a] = innerRing[b];
			innerRing[b] = m;
		}

		Animations.ResizeIn(shuffle, animationTime / 2f, () => {this.InsertMarbleAt(0, shuffle);});
		// The flag is set before the shuffle animations start, so a check follows once the orbs
		// land.
		innerRing[1].checkForSequence = true;
		for(int i = 1; i < innerRing.Length; i++){
			innerRing[i].logic.place = i;
			innerRing[i].PlayShuffledAnimation(animationTime);
		}
	}

	//push an effect of a marble thats chosen and all its targets
	public void Jump (int place, int jump, Color color)
	{
		if(selectionModeNumbers){
			MusicManagerHelper.PlaySound(MusicManager.instance.powerupActivated);

			// Change the numbers of unreleased marbles
			bool deleteIt = false;
			// Orbs with jump 0 are the unreleased ones. They get new numbers, and the powerup is
			// used up only if at least one changed.
			foreach(Marble m in instance.innerRing){
				if(m.logic.jump == 0){
					deleteIt = true;
					m.Init(m.logic.color, instance.release.RandomJump(), m.logic.place);
					m.PlayBlinkAnimation();
				}
			}

			if(deleteIt)
				PowerupManager.instance.Finish();
			else PowerupManager.instance.Cancel();

			chosenMarble = place;
			ReleaseChoice();
			selectionModeNumbers = false;
		} else if(selectionModeMarble) {
			PowerupManager.instance.Finish();
			selectionModeMarble = false;
			RemoveMarble(place);
		} else if(selectionModeColor) {
			PowerupManager.instance.Finish();
			selectionModeColor = false;
			RemoveColor(place);
		} else if(copyMode) {
			// Tapping another copy orb sets the chosen orb pulsing instead of copying.
			if (jump == Marble.PWR_VARIABLE)
				innerRing[chosenMarble].prepareToRelease = true;
			else {
				MusicManagerHelper.PlaySound(MusicManager.instance.powerupActivated);

				innerRing[place].ReleaseChoice();
				innerRing[chosenMarble].ReleaseChoice();
				innerRing[chosenMarble].Copy(innerRing[place], ()=>CheckForSequences());
				ReleaseChoice();
			}
		} else if(shuffleMode && chosenMarble == place){
			MusicManagerHelper.PlaySound(MusicManager.instance.powerupActivated);

			Marble sh = innerRing[chosenMarble];
			innerRing[chosenMarble].ReleaseChoice();
			ReleaseChoice();
			Shuffle(sh);
		} else if(place != chosenMarble) {
		// When the player presses on a different marble, it cancels the release selection, 
		// sets the pressed marble as chosen, animates it to be bigger and draws circles 
		// around potential release sites
			ReleaseChoice();
			chosenMarble = place;
			foreach(int target in innerRing[place].GetTargets()){
				outerRing[target].background.color = color;
				outerRing[target].gameObject.SetActive(true);
			}

			// Negative jump values mark special orbs: -3 shuffles and -2 copies.
			if (jump == Marble.PWR_SHUFFLE){ // Orb to shuffle
				// Show the proper message
				shuffleMode = true;
				PowerupManager.instance.hint.enabled = true;
				PowerupManager.instance.hint.text = "Tap again to shuffle.";
			} else if (jump == Marble.PWR_VARIABLE) { // Orb to copy
				// Show the proper message
				copyMode = true;
				PowerupManager.instance.hint.enabled = true;
				PowerupManager.instance.hint.text = "Select an orb to copy.";
			}
		} else {
		// If the marble is already chosen, set it to start pulsating
			innerRing[chosenMarble].prepareToRelease = true;
		}
	}

	// Animates the small marbles between 2 given indices by one step
	public void PlaceChosen(int target, float time){
		// Clockwise distance from the chosen orb to the target. Example with 12 orbs, chosen 10
		// and target 2: (12 + 2 - 10) % 12 = 4, which is under 6, so the orbs after the chosen one
		// move back by one. Otherwise the orbs on the other side move forward.
		int distance = (innerRing.Length + target - chosenMarble) % innerRing.Length;
		if(distance < innerRing.Length / 2){
			PlaceRingPart((chosenMarble + 1) % innerRing.Length, distance, -1, time);
		}else{
			PlaceRingPart((chosenMarble - 1) % innerRing.Length, innerRing.Length - distance - 1, 1, time);
		}
	}

	// Sets marbles between 2 given indecies to their current positions
	public void FixChosen(int target){
		int head, step;
		int distance = (innerRing.Length + target - chosenMarble) % innerRing.Length;
		// This split must match PlaceChosen and MoveChosen, or orbs snap to slots other than the
		// ones they were animated toward.
		if(distance < innerRing.Length / 2){
			head = (chosenMarble + 1) % innerRing.Length;
			step = 1;
		}else{
			head = (chosenMarble - 1) % innerRing.Length;
			distance = innerRing.Length - distance - 1;
			step = -1;
		}

		for(int i = 0; i < distance; i++){
			innerRing[(innerRing.Length + head + step * i) % innerRing.Length].transform.localPosition = Animations.GetCirclePosition((innerRing.Length + head + step * i) % innerRing.Length, innerRing.Length);
		}
	}

	// Animate moving a marble and all marbles between a target index
	public void MoveChosen(int target, int movement = 1, float speed = 1)
	{
		if (tutorial.active) {
			for(int i = 0; i < innerRing.Length; i++) {
				if (innerRing[i] != null)
					innerRing[i].disabled = true;
			}
		}

		animated = true;
		innerRing[chosenMarble].ReleaseChoice();
		innerRing[chosenMarble].Jumped();

		Marble tempMarble = innerRing[chosenMarble];
		int distance = (innerRing.Length + target - chosenMarble) % innerRing.Length;
		if(distance < innerRing.Length / 2){
			// The short side shifts back one slot and the jumper lands on the target. On the long
			// side the shift goes the other way, so the jumper lands one slot past the target.
			MoveRingPart((chosenMarble + 1) % innerRing.Length, distance, -1, speed);
			PlaceMarble(tempMarble, target, movement, speed);
		}else{
			MoveRingPart((chosenMarble - 1) % innerRing.Length, innerRing.Length - distance - 1, 1, speed);
			PlaceMarble(tempMarble, (target + 1) % innerRing.Length, movement, speed);
		}

		for(int i = 0; i < outerRing.Length; i++){
			outerRing[i].gameObject.SetActive(false);
		}
		chosenMarble = -1;

		// Delay to check for sequences until the animations are complete
		orbMoved = true;

		// The delay equals the move animation time, so matches are checked only after every orb
		// has arrived.
		Invoke("CheckForSequences", animationTime / speed);
	}

	void PlaceRingPart(int head, int length, int steps, float time){
		int step = 1;
		// step runs opposite to the shift direction. This walks away from the gap, so each orb
		// moves into a slot that was already freed.
		if(steps > 0)
			step = -1;

		for(int i = 0; i < length; i++){
			Animations.PlaceInCircle(innerRing[(innerRing.Length + head + step * i) % innerRing.Length],
						  			 Animations.GetCirclePosition((innerRing.Length + head + step * i) % innerRing.Length, innerRing.Length),
						  			 Animations.GetCirclePosition((innerRing.Length + head + steps + step * i) % innerRing.Length, innerRing.Length),
						  			 time);
		}
	}

	void MoveRingPart(int head, int length, int steps, float speed){
		int step = 1;
		if(steps > 0)
			step = -1;

		for(int i = 0; i < length; i++){
			PlaceMarble(innerRing[(innerRing.Length + head + step * i) % innerRing.Length], (innerRing.Length + head + steps + step * i) % innerRing.Length, 0, speed);
		}
	}

	void PlaceMarble(Marble marble, int to, int movement, float speed){
		if(movement == 1){
			Animations.MoveNearCenter(marble, Animations.GetCirclePosition(to, innerRing.Length), animationTime / speed, null);
		} else if (movement == 2){							
			Animations.MoveLinear(marble, Animations.GetCirclePosition(to, innerRing.Length), animationTime / speed, null);
		}else{ // Default movementCase
			Animations.MoveInCircle(marble, Animations.GetCirclePosition(to, innerRing.Length), animationTime / speed, null);
		}
		// The array slot and logic.place are updated at once, even though the animation is still
		// running.
		innerRing[to] = marble;
		innerRing[to].logic.place = to;
	}

	// Inserts specified marble at the given location
	public void InsertMarbleAt(int i, Marble marble, System.Action callback = null){
		release.Next();
		innerRing[i] = marble;
		innerRing[i].transform.localScale = Vector2.one;
		release.RandomizeMarble(innerRing[i], i);
		
		Animations.MoveFromTop(innerRing[i], Animations.GetCirclePosition(i, innerRing.Length), animationTime / 4f, callback);
	}
	
	// Given a stack (removed) of marbles to remove, a stack (reuse) of marbles to reuse and the
	// rest of the marbles in ring order, this function removes the proper marbles, forwards the
	// rest to close up from index 0 and waits for both animations; then a new sequence continues
	// with a recursive call, else new marbles are inserted in the empty slots at the end
	IEnumerator RemoveMarbles(Stack<Marble> removed, Stack<Marble> reuse, List<Marble> marbles, int round)
	{
		foreach(Marble m in removed){
			score.AddColor(m.logic.color);
			m.PlayRemovalAnimation();
		}
		score.SubScore();
		for(int i = 0; i < innerRing.Length; i++){
			if(i < marbles.Count)
				PlaceMarble(marbles[i], i, 0, 1);
			else innerRing[i] = null;
		}
		// The removed marbles are reused only after their removal animation has ended.
		yield return new WaitForSeconds(animationTime);
		marbles.Clear();
		Stack<Marble> nextRemoved = new Stack<Marble>();
		// Priority order: shuffle orbs (-3), then copy orbs (-2), then plain runs. Only one kind
		// is resolved per pass, and the recursive call handles whatever remains.
		bool foundSequences = FoundSpecialSequences(Marble.PWR_SHUFFLE, nextRemoved, reuse);
		if (!foundSequences) {
			foundSequences = FoundSpecialSequences(Marble.PWR_VARIABLE, nextRemoved, reuse);
		}
		if(!foundSequences)
			foundSequences = FoundSequences(nextRemoved, reuse, marbles, new SortedList<int, Marble>(new DuplicateKeyComparer<int>()));

		// Each pass removes orbs and checks again before any refill. Only when nothing more
		// matches are the empty slots refilled.
		if(foundSequences)
			StartCoroutine(RemoveMarbles(nextRemoved, reuse, marbles, round + 1));
		else{
			System.Action callback = CheckForSequences;
			for(int i = 0; i < innerRing.Length; i++){
				if(innerRing[i] == null){
					// Only the first inserted orb gets the callback, so CheckForSequences runs
					// once per refill, not once per new orb.
					InsertMarbleAt(i, reuse.Pop(), callback);
					callback = null;
				}
			}
		}
		yield break;
	}

	// Removes a single marble and inserts new ones on the fly
	void RemoveMarble(int marble){
		List<Marble> marbles = new List<Marble>();
		Stack<Marble> reuse = new Stack<Marble>();

		reuse.Push(innerRing[marble]);
		innerRing[marble].logic.place = -1;
		for(int i = 0; i < innerRing.Length; i++){
			if(i != marble){
				marbles.Add(innerRing[i]);
			} 
		}

		innerRing[marble].removalScore = score.AddSequance(reuse.Count, 1);
		score.FinishRound();

		// The same stack serves as both removed and reuse, so removed orbs are later reused as the
		// new ones.
		StartCoroutine(RemoveMarbles(reuse, reuse, marbles, 0));
	}


	// Removes all marbles with the same color and inserts new ones on the fly
	void RemoveColor(int marble){
		List<Marble> marbles = new List<Marble>();
		Stack<Marble> reuse = new Stack<Marble>();

		for(int i = 0; i < innerRing.Length; i++){
			if(innerRing[i].logic.color == innerRing[marble].logic.color){
				innerRing[i].logic.place = -1;
				reuse.Push(innerRing[i]);
			} else {
				marbles.Add(innerRing[i]);
			}
		}

		// Negative colours are special orbs. Removing them earns an achievement.
		if(innerRing[marble].logic.color < 0){
			AchievementManager.Get(AchievementManager.ActionEvents.PowerupRemoval).Achieve();
		}
		innerRing[marble].removalScore = score.AddSequance(reuse.Count, 1);
		score.FinishRound();

		StartCoroutine(RemoveMarbles(reuse, reuse, marbles, 0));
	}

	// Finds sequences of 3 or more marbles of the same color, including one wrapping
	// around the start of the ring, and removes them
	bool orbMoved = false;
	public void CheckForSequences(){
		bool sequenceExists = false;
		List<Marble> marbles = new List<Marble>();
		Stack<Marble> removed = new Stack<Marble>();

		sequenceExists = FoundSpecialSequences(Marble.PWR_SHUFFLE, removed);
		if (!sequenceExists) {
			sequenceExists = FoundSpecialSequences(Marble.PWR_VARIABLE, removed);
		}
		if(!sequenceExists){
			int st = 0, en = innerRing.Length - 1;
			SortedList<int, Marble> sequances = new SortedList<int, Marble>(new DuplicateKeyComparer<int>());

			// Check for the special case on the shift
			if(havingSequanceAt(0)){
				innerRing[0].logic.place = -1;
				removed.Push(innerRing[0]);
				// st stops one short of the end and en stops above st, so one orb can never be
				// counted by both loops.
				for(st = 1; st < innerRing.Length - 1 && innerRing[0].Same(innerRing[st]); st++){
					innerRing[st].logic.place = -1;
					removed.Push(innerRing[st]);
				}
				for(en = innerRing.Length - 1; en > st && innerRing[0].Same(innerRing[en]); en--){
					innerRing[en].logic.place = -1;
					removed.Push(innerRing[en]);
				}

				// Length of the run that wraps past index 0. st is the first index after the
				// forward run and en is the last index before the backward run. Example with 12
				// orbs: st = 3 and en = 9 mark indices 0, 1, 2, 10 and 11, so the key is 12 + 3 -
				// 9 - 1 = 5.
				sequances.Add(innerRing.Length + st - en - 1, innerRing[0]);
				sequenceExists = true;
			}

			// Go around the ring to find and mark sequences
			sequenceExists |= FoundSequences(removed, null, marbles, sequances);
		}

		// The empty-jump sound plays only when this check came from a move that cleared nothing,
		// not after a refill.
		if (!sequenceExists && orbMoved) {
			MusicManagerHelper.PlaySound(MusicManager.instance.emptyJump);
		}
		orbMoved = false;
		// Cleared first so EndGame below can run, then set again if removals are about to start.
		animated = false;
		if(sequenceExists){
			animated = true;
			StartCoroutine(RemoveMarbles(removed, removed, marbles, 0));
		}else if(Marble.isFinished(innerRing)){
			FlurryAnalytics.logEvent("Game Over: Automatic");
			EndGame();
		}else if(tutorial.active){
			tutorial.TutorialNext();
		}else{
			score.FinishRound();
		}
	}

	// Finds sequences marked with a specific powerup
	bool FoundSpecialSequences(int powerup, Stack<Marble> removed, Stack<Marble> reuse = null){
		for(int i = 0; i < innerRing.Length; i++){
			// place >= 0 skips orbs already marked for removal in this pass.
			if(i < innerRing.Length && innerRing[i] != null && innerRing[i].logic.place >= 0 && innerRing[i].logic.jump == powerup && innerRing[i].Same(innerRing[(i + 1) % innerRing.Length], innerRing[(i + 2) % innerRing.Length]))
			{
				int j = 3;
				// Counts extra matching orbs after the first three to set the run length. This
				// count does not wrap past the end.
				for(int k = i + 3; k < innerRing.Length; k++){
					if(innerRing[i].Same(innerRing[k])){
						j++;
					}else break;
				}

				// A special run clears every orb still on the ring, not only the matching ones.
				for(int k = 0; k < innerRing.Length; k++){
					if(innerRing[k] != null && innerRing[k].logic.place != -1){
						innerRing[k].logic.place = -1;
						removed.Push(innerRing[k]);
						if(reuse != null)
							reuse.Push(innerRing[k]);
					}
				}

				// The score is attached to the orb in the middle slot, so its effect appears
				// centred.
				innerRing[innerRing.Length / 2].removalScore = score.AddSequance(j, powerup);
				
				return true;
			}
		}
		return false;
	}

	// Checks the whole innerRing for a sequence of 3 marbles of the same color and adds all
	// of them to the removed stack
	bool FoundSequences(Stack<Marble> removed, Stack<Marble> reuse, List<Marble> marbles, SortedList<int, Marble> sequances){
		bool sequenceExists = false;
		for(int i = 0; i < innerRing.Length; i++){
			if(i < innerRing.Length && innerRing[i] != null && innerRing[i].logic.place >= 0 && innerRing[i].Same(innerRing[(i + 1) % innerRing.Length], innerRing[(i + 2) % innerRing.Length]))
			{
				sequenceExists = true;
				// The run is collected up to the end of the array only. A run crossing index 0 was
				// already taken by the wrap check in CheckForSequences.
				int j = i; // j and i - are the size of the sequence
				for(; j < innerRing.Length; j++){
					if(innerRing[i].Same(innerRing[j])){
						innerRing[j].logic.place = -1;
						removed.Push(innerRing[j]);
						if(reuse != null)
							reuse.Push(innerRing[j]);
					}else break;
				}

				// The key is the run length. Scores are added afterwards in ascending length
				// order.
				sequances.Add(j - i, innerRing[i+1]);
			} else if(i < innerRing.Length && innerRing[i] != null && innerRing[i].logic.place >= 0) {
				marbles.Add(innerRing[i]);
			}
		}
		foreach(KeyValuePair<int, Marble> kvp in sequances){
			kvp.Value.removalScore = score.AddSequance(kvp.Key);
		}
		return sequenceExists;
	}

	public bool EndGame()
	{
		// Refuses to end while orbs are animating and returns false, so callers can try again
		// later.
		if(!animated){
			restart = true;

			if(tutorial.active){
				tutorial.TutorialEnd();
			} else {
				ReleaseChoice();
				PowerupManager.instance.Hide ();
				GameSceneManager.ShowGameOver();

				for (int i = 0; i < innerRing.Length; i++) {
					innerRing[i].disabled = true;
					innerRing[i].gray.enabled = true;
				}
			}
			return true;
		}


		return false;
	}

	// Resets the chosen index
	public void ReleaseChoice(){
		// Orbs are snapped back to their slots only when one was chosen. Modes and the hint are
		// reset either way.
		if(chosenMarble >= 0){
			innerRing[chosenMarble].ReleaseChoice();
			for(int i = 0; i < innerRing.Length; i++){
				innerRing[i].transform.localPosition = Animations.GetCirclePosition(i, innerRing.Length);
			}
			for(int i = 0; i < outerRing.Length; i++){
				outerRing[i].gameObject.SetActive(false);
			}
			chosenMarble = -1;
		}
		copyMode = false;
		shuffleMode = false;
		if(! tutorial.active)
			PowerupManager.instance.hint.enabled = false;
	}

	// Retrieves the data from ExtendedPlayerPrefs and sets the field to it
	public static bool GetColorblindState() {
		if (instance != null) {
			instance.colorblindMode = ExtendedPlayerPrefs.GetBool(COLORBLIND_SETTING_KEY);
			return instance.colorblindMode;
		} else Debug.LogWarning("GetColorblindState() Called before Awake()");
		return false;
	}

	// Toggle the colorblind mode, update the settings and recolor the marbles
	public static bool ToggleColorblindMode() {
		instance.colorblindMode = !instance.colorblindMode;
		ExtendedPlayerPrefs.SetBool(COLORBLIND_SETTING_KEY, instance.colorblindMode);
		instance.ResetColors();
		return instance.colorblindMode;
	}

	// Iterate through the array, set the color to the corresponding method
	public void ResetColors() {
		for (int i = 0; i < innerRing.Length; i++) {
			// Special orbs with negative colours keep their own look.
			if (innerRing[i] != null && innerRing[i].logic.color >= 0) {
				innerRing[i].background.color = GetColor(innerRing[i].logic.color);
			}
		}
	}

	// Returns the color from the color index with respect for the colorblind mode
	public static Color GetColor(int color) {
		// The index must be valid in both palettes.
		return instance.colorblindMode ? instance.marbleColorblind[color] : instance.marbleColors[color];
	}

	public static Color GetRandomColor() {
		// The range comes from the normal palette, so the colour-blind palette must be at least as
		// long.
		return GetColor(Random.Range(0, instance.marbleColors.Length));
	}

	// Comparer for the SortedLists to avoid exceptions for getting the same key
	public class DuplicateKeyComparer<TKey>: IComparer<TKey> where TKey : System.IComparable{
		public DuplicateKeyComparer() { }
		/// <summary>
		/// Never returns 0, so equal keys are kept as separate entries and are never merged or
		/// rejected. Entries come out in ascending key order, with equal keys in insertion order.
		/// </summary>
		public int Compare(TKey x, TKey y){
			int result = x.CompareTo(y);
			if(result == 0)
				return 1; // Handles equality just as greater
			else return result;
		}
	} 
}
