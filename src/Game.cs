/*
 * Singleton that starts the Futile 2D UI, loads its atlases and fonts, and swaps the current Page
 * on request. It also exposes the game state and persistent values as static properties backed by
 * Prefs: score, best score, money, and owned and selected motorbikes.
 */
using System;
using UnityEngine;

[Serializable]
public class Game : MonoBehaviour {
	public static Game instance;
	
	public bool enableAds;

    public PageEnum startPage = PageEnum.None;

	public Vector2 devPosition;

	protected PageEnum pageType = PageEnum.None;
	protected Page page;
	
	protected FStage stage;

	public void Start () {
		BxAds.enabled = enableAds;
		instance = this;
	
		// One resolution level at scale 1; an origin of (0.5, 0.5) puts stage coordinates at the
		// screen centre.
		FutileParams futileParams = new FutileParams(false, false, true, false);
		futileParams.AddResolutionLevel(800,1f, 1f,"");
		futileParams.origin = new Vector2(0.5f, 0.5f);
		
		Futile.instance.Init(futileParams);
		Futile.atlasManager.LoadAtlas("Atlases/Alpha");
		Futile.atlasManager.LoadAtlas("Atlases/Bg");
		Futile.atlasManager.LoadFont("american", "american", "Atlases/american", 0, 0);
		Futile.atlasManager.LoadFont("american_small", "american_small", "Atlases/american_small", 0, 0);
		stage = Futile.stage;
		stage.layer = 11;

		GoToPage(startPage);
	}
	
	public void Update () {
	}

	public void Reset ()
	{
		Score = 0;
	}

	#region Public
		
		public void GoToPage(PageEnum pt) {
			// Asking for the current page does nothing. Since pageType starts at None, a startPage
			// of None opens no page.
			if (pageType == pt) return;
			
			pageType = pt;
			if (page != null) stage.RemoveChild(page);
			// The enum member's name must match a Page type that Type.GetType can find and that
			// has a parameterless constructor. The old page is removed from the stage before the
			// new one is added and started.
			page = (Page) Activator.CreateInstance(System.Type.GetType(pageType.ToString()));
			stage.AddChild(page);
			page.Start();
		}

	#endregion

	#region Getters/Setters
		protected static StateEnum _state;
		public static StateEnum State {
			get {
				return _state;
			}
			set {
				_state = value;
			}
		}
		
		public static int Score {
			get {
				return Prefs.Get("score", 0);
			}
			set {
				Prefs.Set("score", value);
			}
		}

		public static int BestScore {
			get {
				return Prefs.Get("best_score", 0);
			}
			set {
				Prefs.Set("best_score", value);
				// Best score, money and the moto settings flush Prefs right after each write.
				Prefs.Flush();
			}
		}

		public static int Money {
			get {
				return Prefs.Get("money", 0);
			}
			set {
				Prefs.Set("money", value);
				Prefs.Flush();
			}
		}

		public static bool GetMotoAvailable(MotoEnum moto) {
			// The Harley is always owned. Other bikes read a key made of has_moto_ plus the enum
			// name, which defaults to false.
			if (moto == MotoEnum.Harley) return true;

			return Prefs.Get("has_moto_" + moto, false);
		}

		public static void SetMotoAvailable(MotoEnum moto) {
			Prefs.Set("has_moto_" + moto, true);
			Prefs.Flush();
		}

		public static int SelectedMoto {
			get {
				return Prefs.Get("selected_moto", 0);
			}
			set {
				Prefs.Set ("selected_moto", value);
				Prefs.Flush ();
			}
		}

	#endregion
}
