using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// In charge of gameover message, score, high score, share button and "out of lives" issues
/// </summary>
public class GameOverPopup : MonoBehaviour {
	public GameObject livesView;

	public GameObject classicBackground;		//Black background for non "New best"
	public GameObject newBestBackground;
	public GameObject classicTitle;				//Game over title for non "New best"
	public GameObject newBestTitle;
	public Text highScoreText;					//Label telling high score
	public Text scoreText;						//Label for player's score
	public Text refillTitle;			//Refill life title ("Refill lives: FREE" or "Refill lives: $0.99")
	public GameObject replyButton;		//Button to play again, shown when have plays
	public GameObject refillButton;		//Button to refill or play again without ads
	public ShareImageButtonScript shareBestButton;		//Share button when new best
	public ShareImageButtonScript shareButton;			//Down share button
	public GameObject videoButton;						//Button to watch video to play again (shown when out of lives)
	public Texture2D bestClassic;
	public Texture2D bestTimed;
    public SparkleAnimation[] sparkles;

	public Color newBestColor;

	//Called only from gameover
	public void Hide() {
		gameObject.SetActive (false);
        foreach (var sparkle in sparkles)
        {
            sparkle.Hide();
        }
    }

	//Called from gameover and settings when life refilled
	public void HavePlays(bool havePlays, bool freeRefill){
		replyButton.SetActive (havePlays);

		refillButton.SetActive (!havePlays);
		refillTitle.gameObject.SetActive (!havePlays);

		if (freeRefill) {
			refillTitle.text = "Refill lives: FREE";
		} else {
			refillTitle.text = "Refill lives: $0.99";
		}
	}

	/// <summary>
	/// Order matters here: the normal view is set up first because the share button depends on
	/// videoButton being decided already, and HavePlays runs last so the refill state always
	/// matches the current lives.
	/// </summary>
	public void Show(bool best, bool havePlays, bool freeRefill, bool video, int score, int bestScore){
        if (livesView != null)
        {
            livesView.SetActive(GameSceneManager.IsClassicMode());
        }

		classicBackground.SetActive (!best);
		classicTitle.SetActive(!best);
		highScoreText.gameObject.SetActive (!best);
		highScoreText.text = "HIGH SCORE: " + bestScore;

		// The video offer appears only in classic mode and never on a new best; when it shows, the
		// lower share button is hidden in its place.
		videoButton.SetActive (!best && video && GameSceneManager.IsClassicMode());

		if (!best) {
            foreach (var sparkle in sparkles)
            {
                sparkle.Hide();
            }

			// Reads activeSelf of videoButton just set above, so the line above it must stay
			// first.
			shareButton.gameObject.SetActive(!videoButton.activeSelf);

			if (!videoButton.activeSelf){
				if (GameSceneManager.IsClassicMode()) {
					shareButton.shareText = "My score in Classic Mode is " + bestScore + "!\n#Enso by Brightleaf Studio";
					shareButton.shareImage = bestClassic;
				} else {
					shareButton.shareText = "My score in Timed Mode is " + bestScore + "!\n#Enso by Brightleaf Studio";
					shareButton.shareImage = bestTimed;
				}
            }
		}

		newBestBackground.SetActive (best);
		newBestTitle.SetActive(best);
		shareBestButton.gameObject.SetActive (best);

		// Both share buttons post bestScore, not score, so a run that is not a new best still
		// shares the stored high score.
		if (best) {
			shareButton.gameObject.SetActive(false);
			if (GameSceneManager.IsClassicMode()) {
				shareBestButton.shareText = "My score in Classic Mode is " + bestScore + "!\n#Enso by Brightleaf Studio";
				shareBestButton.shareImage = bestClassic;
			} else {
				shareBestButton.shareText = "My score in Timed Mode is " + bestScore + "!\n#Enso by Brightleaf Studio";
				shareBestButton.shareImage = bestTimed;
			}

			foreach (var sparkle in sparkles) {
				sparkle.Show ();
			}
		}

		scoreText.text = score.ToString();

		// On a new best only the score label is recoloured, since the high score label is hidden
		// then.
		if (best) {
			scoreText.color = newBestColor;
		} else {
			highScoreText.color = GameModeSelect.GetColor();
			scoreText.color = GameModeSelect.GetColor();
		}

		HavePlays (havePlays, freeRefill);

		gameObject.SetActive (true);
	}
}
