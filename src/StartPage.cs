/*
 * Shows the title screen with start, exit and rate buttons. Adding it to the stage sets the None
 * state, in which Player lets its bike coast down instead of driving it.
 */
using UnityEngine;

[System.Serializable]
public class StartPage : Page
{
	protected FSprite bg;
	protected FButton startButton;
	protected FButton exitButton;
	protected FButton rateButton;

	public StartPage () 
	{
		bg = new FSprite ("main/bg");
		startButton = new FButton ("main/start-btn", "main/start-btn", "click");
		exitButton = new FButton ("main/exit-btn", "main/exit-btn", "click");
		rateButton = new FButton ("main/rate-btn", "main/rate-btn", "click");

		ListenForUpdate(HandleUpdate);	
	}

	public override void Start ()
	{
		AddChild (bg);

		startButton.SetPosition (0, 222) ;
		startButton.SignalPress += HandleStartButtonPress ;
		AddChild (startButton);

		exitButton.SetPosition (0, 76) ;
		exitButton.SignalPress += HandleExitButtonPress ;
		AddChild (exitButton);

		rateButton.SetPosition (0, -80) ;
		rateButton.SignalPress += HandleRateButtonPress ;
		AddChild (rateButton);
	}

	public void HandleStartButtonPress (FButton button)
	{
		// Brain is reset before the run starts, as on the other pages that start play.
		Brain.Instance.Reset ();
		Game.instance.GoToPage (PageEnum.InGamePage);
	}

	public void HandleExitButtonPress (FButton button)
	{
		// The ad layer is told of the exit before the application quits.
		BxAds.OnExit ();
		Application.Quit ();
	}

	public void HandleRateButtonPress (FButton button)
	{
	}

	public void HandleUpdate ()
	{
	}

	#region FNode overrides
	public override void HandleAddedToStage ()
	{
		base.HandleAddedToStage ();
		
		Game.State = StateEnum.None;
	}
	#endregion
}
