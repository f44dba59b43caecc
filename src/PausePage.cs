/*
 * Shows the pause menu over the stopped run. Adding it to the stage sets the Pause state, which
 * makes Player.Update return at once, and tells the ad layer that play was left. Camera and sound
 * each have two buttons at one position. RefreshSelection shows the button matching
 * CameraController.CurrentCamera and FSoundManager.isMuted, and reruns after every toggle. Resume
 * returns to the in-game page, whose stage handler restores Play; leave goes to the market.
 */
using UnityEngine;

[System.Serializable]
public class PausePage : Page
{
	protected FSprite bg;
	protected FButton cam1Button;
	protected FButton cam2Button;
	protected FButton leaveButton;
	protected FButton resumeButton;
	protected FButton soundOffButton;
	protected FButton soundOnButton;


	public PausePage () 
	{
		bg = new FSprite ("common/grey-bg");
		cam1Button = new FButton ("pause/cam1-btn", "pause/cam1-btn", "click");
		cam2Button = new FButton ("pause/cam2-btn", "pause/cam2-btn", "click");
		leaveButton = new FButton ("pause/leave-btn", "pause/leave-btn", "click");
		resumeButton = new FButton ("pause/resume-btn", "pause/resume-btn", "click");
		soundOffButton = new FButton ("pause/sound-off-btn", "pause/sound-off-btn", "click");
		soundOnButton = new FButton ("pause/sound-on-btn", "pause/sound-on-btn", "click");

		ListenForUpdate(HandleUpdate);	
	}

	public override void Start ()
	{
		bg.width = Futile.screen.width;
		bg.height = Futile.screen.height;
		AddChild (bg);

		// The two camera buttons share this spot, and the two sound buttons share the spot at 90;
		// RefreshSelection adds one of each pair.
		cam1Button.SetPosition (0, 232) ;
		cam1Button.SignalPress += HandleCam1ButtonPress ;

		cam2Button.SetPosition (0, 232) ;
		cam2Button.SignalPress += HandleCam2ButtonPress ;

		soundOffButton.SetPosition (0, 90) ;
		soundOffButton.SignalPress += HandleSoundOffButtonPress ;

		soundOnButton.SetPosition (0, 90) ;
		soundOnButton.SignalPress += HandleSoundOnButtonPress ;

		leaveButton.SetPosition (0, -54) ;
		leaveButton.SignalPress += HandleLeaveButtonPress ;
		AddChild (leaveButton);

		resumeButton.SetPosition (0, -196) ;
		resumeButton.SignalPress += HandleResumeButtonPress ;
		AddChild (resumeButton);

		RefreshSelection ();
	}

	/// <summary>
	/// Both camera buttons do the same thing: they switch the camera and redraw.
	/// </summary>
	public void HandleCam1ButtonPress (FButton button)
	{
		SwitchCamera ();
	}

	public void HandleCam2ButtonPress (FButton button)
	{
		SwitchCamera ();
	}

	public void HandleSoundOffButtonPress (FButton button)
	{
		ToggleSound ();
	}

	public void HandleSoundOnButtonPress (FButton button)
	{
		ToggleSound ();
	}

	public void HandleLeaveButtonPress (FButton button)
	{
		Game.instance.GoToPage (PageEnum.MarketPage);
	}

	public void HandleResumeButtonPress (FButton button)
	{
		Game.instance.GoToPage (PageEnum.InGamePage);
	}

	public void SwitchCamera ()
	{
		CameraController.SwitchCamera ();
		RefreshSelection ();
	}

	public void ToggleSound ()
	{
		// Flips the global mute flag, then RefreshSelection swaps which sound button is visible.
		FSoundManager.isMuted = !FSoundManager.isMuted;
		RefreshSelection ();
	}

	public void RefreshSelection ()
	{
		// Camera 1 shows cam1Button and any other value shows cam2Button; the other button is
		// first taken off if it is on screen.
		if (CameraController.CurrentCamera == 1) {
			if (cam2Button.container != null){
				cam2Button.RemoveFromContainer();
			}
			
			AddChild(cam1Button);
		} else {
			if (cam1Button.container != null) {
				cam1Button.RemoveFromContainer();
			}
			
			AddChild(cam2Button);
		}

		// Muted shows the sound-off button, and unmuted shows the sound-on one.
		if (FSoundManager.isMuted) {
			if (soundOnButton.container != null){
				soundOnButton.RemoveFromContainer();
			}
			
			AddChild(soundOffButton);
		} else {
			if (soundOffButton.container != null) {
				soundOffButton.RemoveFromContainer();
			}
			
			AddChild(soundOnButton);
		}
	}

	public void HandleUpdate ()
	{
	}

	public override void HandleAddedToStage ()
	{
		base.HandleAddedToStage();

		Game.State = StateEnum.Pause;
		BxAds.ExitGame ();
	}
}
