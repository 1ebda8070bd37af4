/*
 * Shows an on or off sprite that follows the sibling BaseToggleButtonScript's state, and forwards
 * mouse clicks to it.
 */
using UnityEngine;

[RequireComponent(typeof(BaseToggleButtonScript))]
public class ToggleSettingButton : MonoBehaviour {

	public SpriteRenderer innerButton;
	public Sprite buttonOn;
	public Sprite buttonOff;
	private BaseToggleButtonScript toggleFunction;

	void Awake(){
		toggleFunction = GetComponent<BaseToggleButtonScript>();
		toggleFunction.OnToggleEvent+=UpdateSprite;
	}

	void OnEnable(){
		// Syncs the sprite with the current state on every enable; Awake has already set
		// toggleFunction by this point.
		UpdateSprite(toggleFunction.GetState());
	}
	
	void UpdateSprite(bool toggled){
		if(toggled){
			innerButton.sprite = buttonOn;
		}else{
			innerButton.sprite = buttonOff;
		}
	}
	
	void OnMouseDown(){
		GetComponent<BaseToggleButtonScript>().ButtonClicked();
	}
}
