/*
 * Shows or hides its game object and reuses two best-score labels to display tutorial progress as
 * a step counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep : MonoBehaviour {

    public Text bestScoreTitle;
    public Text bestScoreText;

    public void Show() {
        gameObject.SetActive(true);
    }

    public void UpdateStep(int step, int max) {
        bestScoreTitle.text = "TUTORIAL";
        // Writes the values unchecked, so step 3 and max 5 display "3/5".
        bestScoreText.text = step + "/" + max;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
