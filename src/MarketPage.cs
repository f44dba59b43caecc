/*
 * Runs the bike shop between runs. Start respawns the player's bike, builds a fixed list of four
 * priced bikes and shows the one stored in Game.SelectedMoto. The previous and next buttons cycle
 * through that list, and RefreshSelection redraws the background, price, money and two action
 * slots. The left slot shows buy, can't-buy or already-bought, and the right slot shows start or
 * can't-start, chosen from ownership and current money. Buying deducts the price and marks the
 * bike owned; starting stores the choice and enters a run.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MarketPage : Page
{

	#region Members
	protected FSprite bg;
	/// <summary>
	/// The array is indexed by the MotoEnum value cast to int, so its order must match that enum,
	/// with Harley at index 0.
	/// </summary>
	protected MarketItem[] items;

	protected KeyButton backButton;
	protected FLabel moneyLabel;
	protected FButton previousButton;
	protected FButton nextButton;
	protected FLabel priceLabel;
	protected FButton buyButton;
	protected FButton cantBuyButton;
	protected FButton alreadyBoughtButton;
	protected FButton startButton;
	protected FButton cantStartButton;

	/// <summary>
	/// Index of the bike being viewed; it only becomes the played bike when Start is pressed.
	/// </summary>
	protected MotoEnum selectedMoto;
	#endregion

	public MarketPage () 
	{
		backButton = new KeyButton(KeyCode.Escape, "market/back-btn", "market/back-btn", "click");
		moneyLabel = new FLabel ("american", "");
		previousButton = new FButton ("market/previous-btn", "market/previous-btn", "click");
		nextButton = new FButton ("market/next-btn", "market/next-btn", "click");
		priceLabel = new FLabel ("american", "");
		buyButton = new FButton ("market/buy-btn", "market/buy-btn", "buy");
		cantBuyButton = new FButton ("market/cant-buy-btn", "market/cant-buy-btn", "unavailable");
		alreadyBoughtButton = new FButton ("market/already-bought-btn", "market/already-bought-btn", "unavailable");
		startButton = new FButton ("market/start-btn", "market/start-btn", "click");
		cantStartButton = new FButton ("market/cant-start-btn", "market/cant-start-btn", "unavailable");

		ListenForUpdate(HandleUpdate);	
	}

	public override void Start ()
	{
		// Player.Reset spawns a fresh bike from the stored selection, so a bike exists again after
		// a crash destroyed the last one.
		UnityEngine.Object.FindObjectOfType<Player> ().Reset();

		items = new MarketItem[]{
			new MarketItem("market/harley", 0),
			new MarketItem("market/cross", 2199),
			new MarketItem("market/police", 5600),
			new MarketItem("market/ninja", 10780)
		};

		// The background is created from the field's current value; RefreshSelection at the end of
		// Start swaps in the image of the stored selection.
		bg = new FSprite (items[ (int)selectedMoto ].element);
		AddChild (bg);

		backButton.SetPosition (-220, 260) ;
		backButton.SignalPress += HandleBackButtonPress ;
		// The back button also fires on the Escape key, which Unity maps to the Android back key.
		backButton.SignalKeyDown += HandleBackButtonPress ;
		backButton.anchorX = 0 ;
		AddChild (backButton);

		moneyLabel.SetPosition (220, 260);
		moneyLabel.anchorX = 1;
		AddChild (moneyLabel);

		previousButton.SetPosition (-192, -106) ;
		previousButton.SignalPress += HandlePreviousButtonPress ;
		AddChild (previousButton);

		nextButton.SetPosition (192, -106) ;
		nextButton.SignalPress += HandleNextButtonPress ;
		AddChild (nextButton);

		priceLabel.SetPosition (0, -226) ;
		priceLabel.scale = 0.8f ;
		AddChild (priceLabel);

		// The buy, can't-buy and already-bought buttons share one spot, and the two start buttons
		// share another. None are added here: MayBuy and MayStart add exactly one from each group.
		buyButton.SetPosition (-120, -320) ;
		buyButton.SignalPress += HandleBuyButtonPress ;

		cantBuyButton.SetPosition (-120, -320) ;
		alreadyBoughtButton.SetPosition (-120, -320) ;

		startButton.SetPosition (120, -320) ;
		startButton.SignalPress += HandleStartButtonPress ;
		cantStartButton.SetPosition (120, -320) ;

		// This must run before RefreshSelection so the first view matches the saved choice.
		selectedMoto = (MotoEnum)Game.SelectedMoto ;
		RefreshSelection ();
	}

	public void HandleStartButtonPress (FButton button)
	{
		// Only here does the viewed bike become the one Player.Reset will spawn.
		Game.SelectedMoto = (int)selectedMoto ;
		Brain.Instance.Reset ();
		Game.instance.GoToPage (PageEnum.InGamePage);
	}


	public void HandleBackButtonPress (FButton button)
	{
		Game.instance.GoToPage (PageEnum.StartPage);
	}

	public void HandleBuyButtonPress (FButton button)
	{
		// Money and ownership are checked again inside the handler. Example: with 3000 and the
		// cross unowned, 2199 is taken, leaving 801, and the left slot turns to already-bought.
		if (Game.Money >= items[(int)selectedMoto].price && !Game.GetMotoAvailable (selectedMoto)) {
			Game.Money -= items [(int)selectedMoto].price;
			Game.SetMotoAvailable (selectedMoto);
			RefreshSelection ();
		}
	}

	public void HandlePreviousButtonPress (FButton button)
	{
		// Wraps from the first bike to the last: from index 0 it goes to items.Length - 1, which
		// is 3.
		selectedMoto = (int)selectedMoto <= 0 ? (MotoEnum)(items.Length - 1) : (MotoEnum)((int)selectedMoto - 1);
		RefreshSelection ();
	}

	public void HandleNextButtonPress (FButton button)
	{
		// Wraps from index 3 back to Harley at 0.
		selectedMoto = (int)selectedMoto >= 3 ? MotoEnum.Harley : (MotoEnum)((int)selectedMoto + 1);
		RefreshSelection ();
	}

	public void RefreshSelection ()
	{
		bg.element = items [(int)selectedMoto].element;
		priceLabel.text = items [(int)selectedMoto].price.ToString ("$ 0");
		moneyLabel.text = Game.Money.ToString ("$ 0");

		// An owned bike can be started but not bought again. An unowned bike can't be started, and
		// shows the buy button only if money covers the price.
		if (Game.GetMotoAvailable (selectedMoto)) {
			MayBuy (false, true);
			MayStart (true);
		} else {
			MayStart(false);
			if (Game.Money < items[(int)selectedMoto].price)
				MayBuy (false, false);
			else
				MayBuy (true, false);
		}
	}

	/// <summary>
	/// have overrides can, so an owned bike shows already-bought whatever the money. Every add and
	/// remove is guarded by a container check, so repeating the same call leaves the display
	/// unchanged.
	/// </summary>
	public void MayBuy (bool can, bool have)
	{
		if (have) {
			if (buyButton.container != null)
				RemoveChild (buyButton);
			if (cantBuyButton.container != null)
				RemoveChild (cantBuyButton);
			if (alreadyBoughtButton.container == null)
				AddChild (alreadyBoughtButton);
		} else {

			if (alreadyBoughtButton.container != null)
				RemoveChild (alreadyBoughtButton) ;

			if (can){
				if (cantBuyButton.container != null)
					RemoveChild (cantBuyButton);
				if (buyButton.container == null)
					AddChild (buyButton);

			}else{
				if (buyButton.container != null)
					RemoveChild (buyButton);
				if (cantBuyButton.container == null)
					AddChild (cantBuyButton);
			}
		}
	}

	/// <summary>
	/// The same guarded swap as MayBuy, for the right-hand slot.
	/// </summary>
	public void MayStart (bool can)
	{
		if (can) {
			if (cantStartButton.container != null)
				RemoveChild (cantStartButton);
			if (startButton.container == null)
				AddChild (startButton);
			
		} else {
			if (startButton.container != null)
				RemoveChild (startButton);
			if (cantStartButton.container == null)
				AddChild (cantStartButton);
		}
	}

	public void HandleUpdate ()
	{
	}
}
