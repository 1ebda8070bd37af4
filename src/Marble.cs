/*
 * Drives one marble on the ring: its look, its animations and the press-and-drag input that picks
 * where it jumps. Init copies color, jump and place into a MarbleLogic and sets the number label
 * or powerup icon. The Play* methods start Animator states or DOTween tweens, and the *Ended
 * methods reset the layers those states used. OnMouseDown selects the marble and records a press
 * point. Update turns mouse movement into a drag toward outer-ring slots, and OnMouseUp either
 * hands the nearest slot to GameManager.MoveChosen or tweens the marble home. MarbleLogic holds
 * the same data without Unity objects, so isFinished can simulate jumps on cloned arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[RequireComponent (typeof (Animator))]
public class Marble : MonoBehaviour 
{
	/// <summary>
	/// Negative jump values mark powerups; Init indexes powerUpSprites with -jump-1, so -1, -2 and
	/// -3 select sprites 0, 1 and 2.
	/// </summary>
	public const int
		PWR_INFINITE = -1,
		PWR_VARIABLE = -2,
		PWR_SHUFFLE = -3;

	/// <summary>
	/// Init and Copy overwrite it; GetTargets, Same and the drag code read place and jump from it.
	/// </summary>
	public MarbleLogic logic = new MarbleLogic();
	public Text numberObject;
	public SpriteRenderer 
		shadow,
		brightSpot, 
		background, 
		selected, 
		animationLayer, 
		powerupImage,
		gray;

	/// <summary>
	/// While true, OnMouseDown ignores presses; Init sets it from whether the tutorial is active.
	/// </summary>
	public bool disabled = true;
	public bool animating;
	public int removalScore;

	/// <summary>
	/// Set by PlayCopyAnimation and consumed once by BlinkAnimationEnded, which then asks
	/// GameManager to check for sequences.
	/// </summary>
	public bool checkForSequence;
	/// <summary>
	/// Chooses the branch in DestroyAnimationEnded: true leaves the marble hidden and starts the
	/// tutorial welcome, false restores it parked above the board.
	/// </summary>
	public bool completeRemove;

	/// <summary>
	/// Wiggle coroutines started when the marble is selected; ReleaseChoice clears the list.
	/// </summary>
	public List<Coroutine> choiceCoroutines = new List<Coroutine>();

	private bool dragging;
	/// <summary>
	/// World point of the press; Vector2.zero doubles as "no press pending" in Update and
	/// OnMouseUp.
	/// </summary>
	private Vector2 draggingStart = Vector2.zero;

	/// <summary>
	/// Makes OnMouseUp run the drop/return path even without a drag, e.g. variable powerup in copy
	/// mode or a drag the tutorial refused.
	/// </summary>
	public bool prepareToRelease;
	/// <summary>
	/// Outer-ring slot currently highlighted as the drop target, or -1 when none is.
	/// </summary>
	private int lastLocation = -1;

	/// <summary>
	/// Endless yoyo color tween on lastLocation's background.
	/// </summary>
	Tweener blink;

	static TweenCallback animationEndedCallback; 
	static TweenCallback destroyAnimationEndedCallback;

	public static int AMOUNT = 20;

	/// <summary>
	/// A marble starts disabled and grayed while the tutorial is active. jump &gt; 0 shows the
	/// number, jump &lt; 0 shows a powerup sprite, and jump 0 shows neither. callback is never
	/// invoked here; it only makes a non-null call play the copy animation. Example: jump -2 shows
	/// powerUpSprites[1].
	/// </summary>
	public void Init (int color, int jump, int place, Action callback = null)
	{
		if (!GameManager.instance.tutorial.active) {
			disabled = false;
			gray.enabled = false;
		} else {
			disabled = true;
			gray.enabled = true;
		}

		// The flash layer starts fully transparent, so only the animations make it visible.
		animationLayer.material.color = new Color (1f, 1f, 1f, 0f);
		background.enabled = true;
		
		logic.Init(color, jump, place);

		selected.enabled = false;
		// Negative colors have no palette entry and are drawn black.
		if (logic.color < 0)
		{
			background.color = Color.black;
		}
		else
		{
			background.color = GameManager.GetColor(color);
		}

		if (jump > 0)
		{
			numberObject.enabled = true;
			numberObject.text = jump.ToString();
		}
		else
		{
			numberObject.enabled = false;
		}

		if (jump < 0)
		{
			powerupImage.sprite = GameManager.instance.powerUpSprites[-jump-1];
			powerupImage.enabled = true;
		}
		else
		{
			powerupImage.enabled = false;
		}

		if (callback != null)
		{
			PlayCopyAnimation();
		}
	}

	/// <summary>
	/// The score popup waits 0.3 s, and only when removalScore is positive. The layer flashes to
	/// white in 0.1 s, then every part is hidden and one of DestroyMarble0 to DestroyMarble3 plays,
	/// since integer Random.Range excludes its upper bound.
	/// </summary>
	public void PlayRemovalAnimation () {
		if (removalScore > 0)
		{
			Invoke("ScoreEffect", .3f);
		}

		GameManager.animated = true;
		animating = true;
		animationLayer.material.DOColor (Color.white, .1f).OnComplete (() => {
			powerupImage.enabled = false;
			numberObject.enabled = false;
			selected.enabled = false;
			shadow.enabled = false;
			brightSpot.enabled = false;
			background.enabled = false;
			gameObject.GetComponent<Animator> ().Play ("DestroyMarble" + Random.Range(0,4));
		});
	}

	/// <summary>
	/// checkForSequence defers the sequence check until BlinkAnimationEnded runs.
	/// </summary>
	public void PlayCopyAnimation()
	{
		checkForSequence = true;
		animating = true;
		animationLayer.material.color = Color.white;
		gameObject.GetComponent<Animator> ().Play ("CopyMarble");
	}

	public void PlayBlinkAnimation()
	{
		animationLayer.material.color = new Color (1f, 1f, 1f, 1f);
		gameObject.GetComponent<Animator> ().Play ("lightSwipeB");
	}

	public void PlayHintAnimation()
	{
		animationLayer.material.color = new Color (1f, 1f, 1f, 1f);
		gameObject.GetComponent<Animator> ().Play ("lightSwipeA");
	}

	/// <summary>
	/// The scale tween plays twice at time/2 each, so it lasts as long as the move;
	/// PlayBlinkAnimation is handed to MoveNearCenter as its callback.
	/// </summary>
	public void PlayShuffledAnimation(float time)
	{
		GameManager.animated = true;
		transform.DOScale (UnityEngine.Random.Range (0.3f, 1f), time / 2f).SetLoops (2, LoopType.Restart);
		Animations.MoveNearCenter (this, Animations.GetCirclePosition (logic.place, GameManager.instance.innerRing.Length), time, PlayBlinkAnimation);
	}

	public void BlinkAnimationEnded()
	{
		if (checkForSequence)
		{
			checkForSequence = false;
			GameManager.instance.CheckForSequences ();
		}
		animationLayer.material.color = new Color (1f, 1f, 1f, 0f);
	}

	public void HintAnimationEnded()
	{
		animationLayer.material.color = new Color (1f, 1f, 1f, 0f);
	}

	/// <summary>
	/// Called by name through Invoke in PlayRemovalAnimation. It spawns the popup on the UI canvas
	/// with this marble's color, the score and the score text's position, then zeroes removalScore
	/// so the score is shown once.
	/// </summary>
	void ScoreEffect ()
	{
		ScoreEffect effect =  Instantiate (GameManager.instance.scoreEffectPrefab, transform.position, Quaternion.identity);
		effect.transform.SetParent (GameManager.instance.UICanvas.transform);
		effect.Init (background.color, removalScore, GameManager.instance.scoreText.transform.position);
		removalScore = 0;
	}

	public void DestroyAnimationEnded () {
		if (completeRemove)
		{
			animating = false;
			animationLayer.enabled = false;
			completeRemove = false;
			GameManager.instance.tutorial.WelcomeAnimation ();
		}
		else
		{
			animationLayer.material.color = new Color (1f, 1f, 1f, 0f);
			background.enabled = true;
			// Parks the restored marble off-board at y 1500 with its label and icon matching its
			// jump.
			transform.localPosition = new Vector2 (0, 1500f);
			animating = false;
			powerupImage.enabled = logic.jump < 0;
			numberObject.enabled = logic.jump > 0;
			selected.enabled = false;
			shadow.enabled = true;
			brightSpot.enabled = true;
		}
	}

	/// <summary>
	/// For a colorless marble (color &lt; 0), each other marble must match both color and jump. For
	/// a colored marble, only color must match and the other's jump must be at least PWR_INFINITE,
	/// so variable and shuffle powerups never match. A null entry fails the test, and no arguments
	/// returns true.
	/// </summary>
	public bool Same(params Marble[] marbles)
	{
		if (logic.color < 0)
		{
			for (int i = 0; i < marbles.Length; i++) 
			{
				if (marbles [i] == null || logic.color != marbles[i].logic.color || logic.jump != marbles[i].logic.jump) {
					return false;
				}
			}
		} 
		else
		{
			for (int i = 0; i < marbles.Length; i++) 
			{
				if (marbles [i] == null || logic.color != marbles[i].logic.color || marbles [i].logic.jump < PWR_INFINITE) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// A spent marble has jump 0, which isFinished and GetTargets treat as "no move left".
	/// </summary>
	public void Jumped ()
	{
		logic.jump = 0;
		numberObject.enabled = false;
		powerupImage.enabled = false;
	}

	public void Copy (Marble marble, Action callback)
	{
		// Keeps this marble's own place and takes the other's color and jump; a non-null callback
		// triggers the copy animation.
		this.Init (marble.logic.color, marble.logic.jump, logic.place, callback);
	}

	/// <summary>
	/// True when every given marble has jump 0; an empty call returns true.
	/// </summary>
	public static bool isFinished (params Marble [] marbles)
	{
		for (int i = 0; i < marbles.Length; i++) 
		{
			if (marbles [i].logic.jump != 0) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns a unit direction, not a position. Ranking slots by distance from localPosition p to
	/// unit u still orders them by angle, since |p−u|² = |p|² − 2p·u + 1.
	/// </summary>
	private Vector2 OuterPosition (int i)
	{
		return GameManager.instance.outerRing [i].transform.localPosition.normalized;
	}

	/// <summary>
	/// Keeps the two nearest targets, and a new best pushes the old best into second place.
	/// Example: distances 5, 2, 3 give [t0, 0], then [t1, t0], then [t1, t2]. Entries not filled
	/// stay 0, so with no targets both are slot 0.
	/// </summary>
	public int[] GetTwoLocationByDistance()
	{
		int[] locations = new int[2];
		float dist = Mathf.Infinity;
		float second = Mathf.Infinity;
		int[] targets = GetTargets();
		for(int i = 0; i < targets.Length; i++)
		{
			Vector2 point = OuterPosition(targets[i]);
			float d = Vector2.Distance(point, transform.localPosition);
			if (d < dist)
			{
				second = dist;
				locations[1] = locations[0];
				dist = d;
				locations[0] = targets[i];
			}
			else if (d < second)
			{
				second = d;
				locations[1] = targets[i];
			}
		}
		return locations;
	}

	/// <summary>
	/// A positive jump gives two slots: place+jump forward and place−jump−1 backward, both modulo
	/// the outer ring length. Example: length 10, place 8, jump 3 gives 1 and 4. PWR_INFINITE gives
	/// every slot except place and place−1, which is length−2 entries. Any other jump gives none.
	/// </summary>
	public int[] GetTargets ()
	{
		int[] targets;
		if (logic.jump > 0)
		{
			targets = new int[2];
			targets [0] = (logic.place + logic.jump) % GameManager.instance.outerRing.Length;
			targets [1] = (logic.place + GameManager.instance.outerRing.Length - logic.jump - 1) % GameManager.instance.outerRing.Length;
		}
		else if (logic.jump == PWR_INFINITE)
		{
			targets = new int[GameManager.instance.outerRing.Length - 2];
			int j = 0;
			for (int i = 0; i < GameManager.instance.outerRing.Length; i++) 
			{
				if (logic.place != i && logic.place != (i + 1) % GameManager.instance.outerRing.Length)
				{
					targets [j] = i;
					j++;
				}
			}
		}
		else
		{
			targets = new int[0];
		}
		return targets;
	}

	/// <summary>
	/// Ignored while disabled or while GameManager.animated is set. A variable powerup wiggles
	/// every other inner marble as a choice, or just arms the release in copy mode. A second press
	/// on a selected marble with jump ≥ −1 records a drag start and stops wiggling. A first press
	/// on an unspent marble hides hideOnSelect, then wiggles for shuffle or records a drag start.
	/// Every press that passes the animated check reaches GameManager.Jump.
	/// </summary>
	void OnMouseDown ()
	{
		if (! disabled)
		{
			prepareToRelease = false;
			if (!GameManager.animated) {
				if (!GameManager.instance.selectionModeColor && !GameManager.instance.selectionModeMarble ) {
					if (logic.jump == PWR_VARIABLE) {
						if (!GameManager.instance.copyMode) {
							selected.enabled = true;
							for (int i = 0; i < GameManager.instance.innerRing.Length; i++) {
								if (i != logic.place) {
									choiceCoroutines.Add (Animations.Wiggle (GameManager.instance.innerRing [i], 7, .1f));
								}
							}
						} else {
							prepareToRelease = true;
						}
					} else {

						if (logic.jump >= PWR_INFINITE && selected.enabled) {
							Animations.wiggle = false;
							draggingStart = Camera.main.ScreenToWorldPoint (Input.mousePosition);
						}

						if (logic.jump != 0 && !selected.enabled) {
							for (int i = 0; i < GameManager.instance.hideOnSelect.Length; i++) {
								GameManager.instance.hideOnSelect [i].SetActive (false); 
							}

							selected.enabled = true;
							if (logic.jump == PWR_SHUFFLE) {
								choiceCoroutines.Add (Animations.Wiggle (this, 7, .1f));
							} else {
								draggingStart = Camera.main.ScreenToWorldPoint (Input.mousePosition);
							}
						}
					}
				}
				GameManager.instance.Jump(logic.place, logic.jump, background.color);
			}
		}
	}

	/// <summary>
	/// Gives about 1 at target a, 0 halfway and −1 at the competitor, measured against both b and
	/// home; Min keeps the closer competitor. Example: distA 1 and distB 3 give 3/4·2−1 = 0.5.
	/// </summary>
	float LocationEase (Vector2 a, Vector2 b, Vector2 home)
	{

		Vector2 current = transform.localPosition.normalized;
		float distA = Vector2.Distance (current, a.normalized);
		float distB = Vector2.Distance (current, b.normalized);
		float distC = Vector2.Distance (current, home.normalized);
		float resultA = (distB / (distB + distA)) * 2 - 1;
		float resultB = (distC / (distC + distA)) * 2 - 1;
		return Mathf.Min (resultA, resultB);
	}

	void OnMouseUp ()
	{
		if (dragging || prepareToRelease)
		{
			if (blink != null)
			{
				blink.Kill ();
				// As in Update: killing the yoyo tween leaves the target partly white.
				GameManager.instance.outerRing [lastLocation].background.color = background.color;
				blink = null;
				lastLocation = -1;
			}
			dragging = false;
			// Normalized like OuterPosition, so the comparisons below are by direction.
			Vector2 home = Animations.GetCirclePosition(logic.place, GameManager.instance.outerRing.Length).normalized;
			int[] targets = GetTwoLocationByDistance();
			// A drop is accepted only when the marble points nearer its best slot than home and
			// the tutorial allows that slot.
			if (Vector2.Distance (transform.localPosition, OuterPosition (targets [0])) < Vector2.Distance (transform.localPosition, home) 
				&& GameManager.instance.tutorial.TutorialValidate(targets[0])) 
			{
				GameManager.instance.tutorial.TutorialSuccess ();
				// The ease is scaled by 10 with a floor of 2. Example: 0.5 becomes 5, and 0.1
				// becomes 1, which is then raised to 2.
				float t = LocationEase (OuterPosition (targets [0]), OuterPosition (targets [1]), home);
				t *= 10;
				if (t < 2) {
					t = 2;
				}

                GameManager.instance.outerRing [targets [0]].transform.localScale = Vector2.one;
				GameManager.instance.MoveChosen (targets [0], 2, t);


			}
			else 
			{
				// Being nearer the slot but refused by the tutorial counts as a tutorial failure.
				if (Vector2.Distance (transform.localPosition, OuterPosition (targets [0])) < Vector2.Distance (transform.localPosition, home))
				{
					GameManager.instance.tutorial.TutorialFail ();
				} 
				// Distance from center over the drag radius, ×10, floored at 2. A marble at the
				// rim gets t 10 and returns in animationTime/10; one near home returns in at most
				// animationTime/2.
				float t = Vector2.Distance (transform.localPosition, Vector2.zero) / (Animations.RADIUS - background.bounds.size.y);
				t *= 10;
				if (t < 2) {
					t = 2;
				}
				// Blocks input until the return tween completes.
				GameManager.animated = true;
                GameManager.instance.ReleaseChoice();
				transform.DOLocalMove(Animations.GetCirclePosition(logic.place, GameManager.instance.innerRing.Length), Animations.animationTime / t).OnComplete(() => {
					GameManager.animated = false;
				});
			}
		}
		else if (draggingStart != Vector2.zero)
		{
			// A press with no drag snaps back to place and restarts the marble's own wiggle.
			transform.localPosition = Animations.GetCirclePosition(logic.place, GameManager.instance.outerRing.Length);
			draggingStart = Vector2.zero;
			choiceCoroutines.Add (Animations.Wiggle(this, 7f, .1f));
		}
	}

	/// <summary>
	/// While dragging, it highlights the nearest slot, previews the move and follows the mouse
	/// inside radius RADIUS minus the marble's height. While a press is pending, a movement of 10
	/// to 30 units stretches the marble outward; beyond 30 it starts the drag, or if the tutorial
	/// refuses, it abandons the press and arms the release.
	/// </summary>
	void Update () {
		if (dragging) {

			Vector2 home = Animations.GetCirclePosition (logic.place, GameManager.instance.outerRing.Length).normalized;
			int[] targets = GetTwoLocationByDistance ();
			if (Vector2.Distance (transform.localPosition, OuterPosition (targets [0])) < Vector2.Distance (transform.localPosition, home)) {
				float t = LocationEase( OuterPosition (targets [0]), OuterPosition (targets [1]), home);


				// An infinite jump gets no PlaceChosen preview; other jumps preview at ease t.
				if (logic.jump == PWR_INFINITE) {
					
				} else {
					GameManager.instance.PlaceChosen (targets [0], t);
				}

				// On a target change, the old blink is killed and its color restored, the new slot
				// starts blinking, and the old slot is reset through FixChosen and scale 1.
				if (lastLocation != targets [0]) {
					if (blink != null) {
						blink.Kill ();
						GameManager.instance.outerRing [lastLocation].background.color = background.color;
					}

					blink = GameManager.instance.outerRing [targets [0]].background.DOColor (Color.white, .3f).SetLoops (-1, LoopType.Yoyo);

					if (lastLocation >= 0) {
						GameManager.instance.FixChosen (lastLocation);
						GameManager.instance.outerRing [lastLocation].transform.localScale = Vector2.one;
					}

					lastLocation = targets [0];
				}
			} else {
				// Back nearer home: the highlight and preview are cleared.
				if (lastLocation >= 0) {
					if (blink != null) {
						blink.Kill ();
						GameManager.instance.outerRing [lastLocation].background.color = background.color;
						blink = null;
					}
					GameManager.instance.FixChosen (lastLocation);
					GameManager.instance.outerRing[lastLocation].transform.localScale = Vector2.one;
					lastLocation = -1;
				}
			}

			Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

            transform.position = mousePos; 

			// Clamps the marble to the drag radius so it never leaves the ring.
			if (Vector2.Distance (transform.localPosition, Vector2.zero) > Animations.RADIUS - background.bounds.size.y) {
				transform.localPosition = transform.localPosition.normalized * (Animations.RADIUS - background.bounds.size.y);
			}
		}
		else if (draggingStart != Vector2.zero) {

			Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			float d = Vector2.Distance (mousePos, draggingStart);
			if (d > 10) {
				if (d > 30) {
					if (GameManager.instance.tutorial.DraggingValid ()) {
						dragging = true;
						draggingStart = Vector2.zero;
					} else {
						draggingStart = Vector2.zero;
						prepareToRelease = true;
						GameManager.instance.tutorial.TutorialFail ();
					}
				} else {
					Vector2 position = Animations.GetCirclePosition (logic.place, GameManager.instance.outerRing.Length);
					Vector2 longPosition = position.normalized * (Animations.RADIUS - background.bounds.size.y);
					// Example: d 20 gives Lerp factor (20−10)/20 = 0.5, halfway to the rim.
					transform.localPosition = Vector2.Lerp (position, longPosition, (d - 10) / 20);
				}
			}
		}
	}

	/// <summary>
	/// Drops a pending press, tweens a dragged marble home in 0.15 s, shows hideOnSelect again and
	/// clears the selection and wiggle state.
	/// </summary>
	public void ReleaseChoice()
	{
		draggingStart = Vector2.zero;
		if (dragging) {
			dragging = false;
			GameManager.animated = true;
			transform.DOLocalMove (Animations.GetCirclePosition (logic.place, GameManager.instance.innerRing.Length), .15f).OnComplete (() => {
				GameManager.animated = false;
			});
		}
		for (int i = 0; i < GameManager.instance.hideOnSelect.Length; i++) 
		{
			GameManager.instance.hideOnSelect [i].SetActive (true); 
		}
		selected.enabled = false;
		Animations.wiggle = false;
		choiceCoroutines.Clear ();
	}
}

/// <summary>
/// Board data without Unity objects, so isFinished can copy and alter boards freely.
/// </summary>
public class MarbleLogic
{
	public int color;
	public int jump;
	public int place;

	public MarbleLogic ()
	{
	}

	public void Init (int newColor, int newJump, int newPlace)
	{
		color = newColor;
		jump = newJump;
		place = newPlace;
	}

	/// <summary>
	/// Unlike Marble.Same, a colorless marble never matches here and jump is ignored.
	/// </summary>
	public bool Same(params MarbleLogic[] marbles)
	{
		if (color < 0) {
			return false;
		}

		for (int i = 0; i < marbles.Length; i++) {
			if (color != marbles [i].color) {
				return false;
			}
		}
		return true;
	}

	public void Jumped ()
	{
		jump = 0;
	}

	public void Copy (MarbleLogic marble)
	{
		this.Init (marble.color, marble.jump, place);
	}

	/// <summary>
	/// No movable marbles means finished; more than three returns false without simulation. For
	/// each movable marble, it simulates the forward and the backward jump on fresh copies and
	/// fails if either makes a sequence at the origin or the destination. It then recurses on the
	/// same board without that marble. New MarbleLogic entries are written into the shallow clones,
	/// so marbles itself is never changed.
	/// </summary>
	public static bool isFinished (MarbleLogic[] marbles, List<MarbleLogic> movable)
	{
		if (movable.Count == 0) {
			return true;
		} else if (movable.Count > 3) {
			return false;
		} else {

			for (int i = 0; i < movable.Count; i++) {

				// Forward example: length 8, place 2, jump 3 gives copy[2..4] = m[3..5] and the
				// spent mover at 5.
				int nextPosition = (movable [i].place + movable [i].jump) % marbles.Length;


				MarbleLogic[] copy = (MarbleLogic[])marbles.Clone ();

				for (int j = 0; j < movable [i].jump; j++) {
					copy [(movable [i].place + j) % marbles.Length] = new MarbleLogic ();
					copy [(movable [i].place + j) % marbles.Length].Copy (marbles [(movable [i].place + j + 1) % marbles.Length]);
				}
				copy [nextPosition] = new MarbleLogic ();
				copy [nextPosition].Copy (movable [i]); 
				copy [nextPosition].Jumped ();

				if (CheckSequencesAt (copy, movable [i].place) || CheckSequencesAt (copy, nextPosition)) {
					return false;
				}

				// Backward example: length 8, place 2, jump 3 gives destination 7, copy[2],
				// copy[1] and copy[0] = m[1], m[0] and m[7], and the mover at 7.
				nextPosition = (marbles.Length + movable [i].place - movable [i].jump) % marbles.Length;
				copy = (MarbleLogic[])marbles.Clone ();

				for (int j = 0; j < movable[i].jump; j++) {
					copy[(marbles.Length + movable[i].place - j) % marbles.Length] = new MarbleLogic ();
					copy[(marbles.Length + movable[i].place - j) % marbles.Length].Copy (marbles [(marbles.Length + movable[i].place - j - 1) % marbles.Length]);
				}
				copy[nextPosition] = new MarbleLogic();
				copy[nextPosition].Copy (movable[i]);
				copy[nextPosition].Jumped ();

				if (CheckSequencesAt (copy, movable [i].place) || CheckSequencesAt (copy, nextPosition)) {
					return false;
				}

				List<MarbleLogic> next = movable.GetRange(0, movable.Count);
				next.RemoveAt(i);
				if (!isFinished (marbles, next)) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Tests the three wrapped windows of three that contain p. Example: length 8, p 0 checks
	/// (0,1,2), (0,1,7) and (0,7,6).
	/// </summary>
	static bool CheckSequencesAt(MarbleLogic[] marbles, int p)
	{
		return marbles[p].Same (marbles [(p+1) % marbles.Length], marbles[(p+2) % marbles.Length])
			|| marbles[p].Same (marbles [(p+1) % marbles.Length], marbles[(marbles.Length + p-1) % marbles.Length])
			|| marbles[p].Same (marbles [(marbles.Length + p-1) % marbles.Length], marbles[(marbles.Length + p-2) % marbles.Length]);
	}
}
