using UnityEngine;
using UnityEngine.UI;

public class SpecialComboText : MonoBehaviour
{
	public void ShowComboEffect(Text scoreText) { } // placeholder: issue [round]
}
