/*
 * Binds the toggle to MusicManager's sound state and passes ToggleSound's result to ToggleEvent.
 */
using QUADETRA.QUADETRAAudio;
using QUADETRA.QUADETRACockpit;

public class ToggleSoundScript : BaseToggleButtonScript
{
	public override bool GetState(){
		return MusicManager.GetState();
	}
	
	protected override void ButtonClickAction ()
	{
		ToggleEvent(MusicManager.ToggleSound());
	}

}
