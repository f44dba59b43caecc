// Stand-in for Futile, the 2D scene graph that draws the menus, with only the members that the game
// calls. Nothing is drawn: the stage keeps its nodes, touches reach them, and the atlases give the
// element names and sizes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FutileParams {
	public Vector2 origin;
	internal List<float[]> resolutionLevels = new List<float[]>();

	public FutileParams (bool supportsLandscapeLeft, bool supportsLandscapeRight, bool supportsPortrait, bool supportsPortraitUpsideDown) {
	}

	public void AddResolutionLevel (float maxLength, float displayScale, float resourceScale, string resourceSuffix) {
		resolutionLevels.Add(new float[] { maxLength, displayScale });
	}
}

/// <summary>
/// The screen in points. originX and originY are the share of it that lies left of and below 0,0.
/// </summary>
public class FScreen {
	public float width;
	public float height;
	public float originX;
	public float originY;
	public float displayScale = 1;
}

public class Futile : MonoBehaviour {
	public static Futile instance;
	public static FScreen screen;
	public static FStage stage;
	public static FAtlasManager atlasManager;

	public void Awake () {
		instance = this;
	}

	/// <summary>
	/// Takes the first resolution level whose maxLength covers the screen, or else the last one.
	/// </summary>
	public void Init (FutileParams futileParams) {
		float[] level = null;
		foreach (float[] resolutionLevel in futileParams.resolutionLevels) {
			level = resolutionLevel;
			if (resolutionLevel[0] >= Math.Max(Screen.width, Screen.height)) break;
		}
		screen = new FScreen();
		screen.displayScale = level[1];
		screen.width = Screen.width / screen.displayScale;
		screen.height = Screen.height / screen.displayScale;
		screen.originX = futileParams.origin.x;
		screen.originY = futileParams.origin.y;
		stage = new FStage();
		atlasManager = new FAtlasManager();
	}

	/// <summary>
	/// Offers each touch that began this frame to the touchable nodes on stage, topmost first, until
	/// one takes it. Then runs the update listeners of the nodes on stage.
	/// </summary>
	public void Update () {
		if (stage == null) return;
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Began) continue;
			FTouch fTouch = new FTouch();
			fTouch.position = new Vector2(touch.position.x / screen.displayScale - screen.originX * screen.width,
				touch.position.y / screen.displayScale - screen.originY * screen.height);
			List<FNode> nodes = stage.Nodes();
			for (int i = nodes.Count - 1; i >= 0; i--) {
				FSingleTouchableInterface touchable = nodes[i] as FSingleTouchableInterface;
				if (nodes[i].isSingleTouchable && nodes[i].isOnStage && touchable.HandleSingleTouchBegan(fTouch)) break;
			}
		}
		foreach (FNode node in stage.Nodes()) {
			if (node.isOnStage && node.updateHandler != null) node.updateHandler();
		}
	}
}

public class FAtlasElement {
	public string name;
	public float width;
	public float height;
}

/// <summary>
/// An atlas is a text file in Resources, a line for each element: its name, width and height.
/// </summary>
public class FAtlasManager {
	protected Dictionary<string, FAtlasElement> _elements = new Dictionary<string, FAtlasElement>();
	protected Dictionary<string, FAtlasElement> _fonts = new Dictionary<string, FAtlasElement>();

	public void LoadAtlas (string atlasPath) {
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", atlasPath + ".txt"))) {
			string[] fields = line.Split(' ');
			FAtlasElement element = new FAtlasElement();
			element.name = fields[0];
			element.width = float.Parse(fields[1]);
			element.height = float.Parse(fields[2]);
			_elements[element.name] = element;
		}
	}

	/// <summary>
	/// The placeholder fonts have no glyphs, so only their element is looked up.
	/// </summary>
	public void LoadFont (string name, string elementName, string configPath, float offsetX, float offsetY) {
		_fonts[name] = GetElementWithName(elementName);
	}

	public FAtlasElement GetElementWithName (string elementName) {
		if (!_elements.ContainsKey(elementName)) throw new KeyNotFoundException("Couldn't find element named " + elementName);
		return _elements[elementName];
	}

	internal FAtlasElement GetFontWithName (string fontName) {
		if (!_fonts.ContainsKey(fontName)) throw new KeyNotFoundException("Couldn't find font named " + fontName);
		return _fonts[fontName];
	}
}

/// <summary>
/// Holds the AudioSources on its gameObject. Nothing is heard.
/// </summary>
public class FSoundManager {
	public static GameObject gameObject;
	public static bool isMuted;
	protected static AudioSource _soundSource;

	public static void Init () {
		if (gameObject) return;
		gameObject = new GameObject("FSoundManager");
		_soundSource = gameObject.AddComponent<AudioSource>();
	}

	public static void PlaySound (string resourceName) {
		if (isMuted) return;
		Init();
		AudioClip clip = new AudioClip();
		clip.name = resourceName;
		_soundSource.PlayOneShot(clip);
	}
}
