/*
 * Runs the in-play HUD. Each frame it copies speed, money and score into labels and counts toward
 * the next speed-up. After every 30 seconds of counting it pops a "SPEEDING UP" label with an
 * elastic tween. The player's speed band is raised through Player.Instance.SpeedUp only when that
 * tween ends. Adding the page to the stage sets the Play state, which is what lets Player drive
 * the bike.
 */
using UnityEngine;

[System.Serializable]
public class InGamePage : Page, FSingleTouchableInterface
{
	#region Members
	protected int _frameCount;
	protected FLabel scoreLabel;
	protected FLabel moneyLabel;
	protected FLabel speedingUpLabel;
	protected FSprite speedometer;
	protected FLabel speedLabel;
	protected FButton pauseButton;
	
	/// <summary>
	/// Seconds counted since the last speed-up; it is reset to zero each time it passes 30.
	/// </summary>
	protected float _timerToLevelChange;
	#endregion
	
	public InGamePage () 
	{
		scoreLabel = new FLabel("american_small", "");
		moneyLabel = new FLabel ("american_small", "");
		speedingUpLabel = new FLabel ("american", "");
		speedometer = new FSprite ("ingame/speedometer");
		speedLabel = new FLabel("american_small", "");
		pauseButton = new FButton ("ingame/pause-btn");

		this.EnableSingleTouch();
		ListenForUpdate(HandleUpdate);
	}
	
	public override void Start () 
	{
		// Score is anchored at its top-left corner and money at its top-right, so both grow inward
		// from the screen edges as digits are added.
		scoreLabel.SetPosition(-210, 380);
		scoreLabel.anchorX = 0;
		scoreLabel.anchorY = 1;
		AddChild(scoreLabel);

		moneyLabel.SetPosition(210, 380);
		moneyLabel.anchorX = 1;
		moneyLabel.anchorY = 1;
		AddChild(moneyLabel);

		speedometer.SetPosition (0, -376);
		AddChild (speedometer);

		speedLabel.SetPosition (0, -370);
		AddChild (speedLabel);

		AddChild (speedingUpLabel);

		pauseButton.SetPosition (-198, -362) ;
		pauseButton.SignalPress += HandlePauseButtonPress;	
		AddChild (pauseButton);
	}

	public void HandlePauseButtonPress (FButton button)
	{
		Game.instance.GoToPage (PageEnum.PausePage);
	}

	public void HandleUpdate ()
	{
		// The "000" format pads to three digits, so a speed of 45 reads "045".
		speedLabel.text = Player.Speed.ToString("000");
		moneyLabel.text = Game.Money.ToString ("$ 0");
		scoreLabel.text = Game.Score.ToString("0");

		SpeedUpTimer ();
	}

	public override bool HandleSingleTouchBegan (FTouch touch)
	{
		// Returning false leaves the touch unclaimed; acceleration is read from Input.touchCount
		// in Player instead.
		return false;
	}

	public void SpeedUpTimer ()
	{
		_timerToLevelChange += Time.deltaTime;
		// The label starts at scale 0 and grows to 1 over 2.5 seconds. The speed raise therefore
		// lands about 32.5 seconds after the previous one.
		if (_timerToLevelChange > 30.0f){
			_timerToLevelChange = 0;
			speedingUpLabel.scale = 0.0f;
			speedingUpLabel.text = "SPEEDING UP";
			
			Go.to(speedingUpLabel, 2.5f,
			      new TweenConfig()
			      .floatProp("scale", 1.0f)
			      .setEaseType(EaseType.ElasticOut)
			      .onComplete(HandleSpeedUpComplete));
		}
	}

	public void HandleSpeedUpComplete (AbstractTween tween)
	{
		speedingUpLabel.text = "";
		// Clearing the text hides the label before the next cycle sets it again.
		Player.Instance.SpeedUp ();
	}

	#region FNode overrides
	public override void HandleAddedToStage ()
	{
		base.HandleAddedToStage ();

		Game.State = StateEnum.Play;
		BxAds.EnterGame ();
	}

	public override void HandleRemovedFromStage ()
	{
		base.HandleRemovedFromStage ();
	}
	#endregion
}
