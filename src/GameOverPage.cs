/*
 * Builds the game-over screen shown after a crash, with a grey backdrop, the run's money and
 * score, and two buttons. Adding it to the stage sets the End state and reports the loss to the ad
 * layer. Its buttons lead either to the market or straight into a new run.
 */
using UnityEngine;

[System.Serializable]
public class GameOverPage : Page
{
	protected FSprite bg;
	protected FSprite money;
	protected FLabel moneyLabel;
	protected FSprite scores;
	protected FLabel scoreLabel;
	protected FButton exitButton;
	protected FButton tryAgainButton;

	public GameOverPage () 
	{
		bg = new FSprite ("common/grey-bg");

		money = new FSprite ("gameover/money");
		moneyLabel = new FLabel ("american", "");
		scores = new FSprite ("gameover/scores");
		scoreLabel = new FLabel ("american", "");

		exitButton = new FButton ("gameover/exit-btn");
		tryAgainButton = new FButton ("gameover/try-again-btn");
	}

	public override void Start ()
	{
		// The backdrop is stretched to the screen size so it covers the scene behind it.
		bg.width = Futile.screen.width;
		bg.height = Futile.screen.height;
		AddChild (bg);

		money.SetPosition (0, 50) ;
		AddChild (money);

		moneyLabel.SetPosition (0, 0);
		AddChild (moneyLabel);

		scores.SetPosition (0, 200) ;
		AddChild (scores);

		scoreLabel.anchorX = 0.5f;
		scoreLabel.SetPosition (0, 150);
		AddChild (scoreLabel);

		exitButton.SetPosition (0, -170) ;
		exitButton.SignalPress += HandleExitButtonPress ;
		AddChild (exitButton);

		tryAgainButton.SetPosition (0, -60) ;
		tryAgainButton.SignalPress += HandleTryAgainButtonPress ;
		AddChild (tryAgainButton);

		// The "$ 0" format gives a dollar sign, a space and the value with no decimals, so 1234
		// shows as "$ 1234".
		moneyLabel.text = Game.Money.ToString("$ 0");
		scoreLabel.text = Game.Score.ToString();
	}

	public void HandleExitButtonPress (FButton button)
	{
		Game.instance.GoToPage (PageEnum.MarketPage);
	}

	public void HandleTryAgainButtonPress (FButton button)
	{
		// Brain is reset before the page switch so the new run starts from a clean state.
		Brain.Instance.Reset ();
		Game.instance.GoToPage (PageEnum.InGamePage);
	}

	public override void HandleAddedToStage ()
	{
		base.HandleAddedToStage ();

		// In the End state Player.Update calls Fall, so the bike coasts down to zero behind this
		// screen.
		Game.State = StateEnum.End;
		BxAds.ExitGame ();
		BxAds.OnLose ();
	}
}
