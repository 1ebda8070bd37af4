using UnityEngine;

/// <summary>
/// Button moved by arrows to select active menu
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class MenuChoiceButton : MonoBehaviour {
	public Sprite pressed;			//Animation set when selected
	public Sprite released;  		//When unselected
	public int menu;				//Menu to select on press

	/// <summary>
	/// Only changes the menu; the arrow sprites are swapped inside MenuManager.SetMenu.
	/// </summary>
	void OnMouseDown(){
		MenuManager.SetMenu (menu);

        MusicManagerHelper.PlaySound(MusicManager.instance.buttonClick);
    }

	public void Release(){
		GetComponent<SpriteRenderer> ().sprite = released;
	}

	public void Press(){
		GetComponent<SpriteRenderer>().sprite = pressed;
	}
}
