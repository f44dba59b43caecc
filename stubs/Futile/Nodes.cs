// Stand-in for Futile's nodes: the stage tree, sprites, labels and buttons, with only the members that
// the game calls. Positions are in points from the stage's 0,0; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FTouch {
	public Vector2 position;
}

public interface FSingleTouchableInterface {
	bool HandleSingleTouchBegan (FTouch touch);
}

public delegate void ButtonSignalDelegate (FButton button);

public class FNode {
	public float x;
	public float y;
	public float scale { get; set; } = 1;
	public FContainer container { get; internal set; }
	public bool isOnStage { get; private set; }
	internal bool isSingleTouchable;
	internal Action updateHandler;

	public void SetPosition (float x, float y) {
		this.x = x;
		this.y = y;
	}

	public Vector2 LocalToGlobal (Vector2 localVector) {
		for (FNode node = this; node != null; node = node.container) {
			localVector.x += node.x;
			localVector.y += node.y;
		}
		return localVector;
	}

	public void RemoveFromContainer () {
		if (container != null) container.RemoveChild(this);
	}

	public void EnableSingleTouch () {
		isSingleTouchable = true;
	}

	/// <summary>
	/// The handler runs each frame while the node is on stage.
	/// </summary>
	public void ListenForUpdate (Action handler) {
		updateHandler = handler;
	}

	public virtual void HandleAddedToStage () {
		isOnStage = true;
	}

	public virtual void HandleRemovedFromStage () {
		isOnStage = false;
	}
}

public class FContainer : FNode {
	public List<FNode> children = new List<FNode>();

	/// <summary>
	/// A node that is already in a container leaves it first, so it ends on top.
	/// </summary>
	public void AddChild (FNode node) {
		node.RemoveFromContainer();
		children.Add(node);
		node.container = this;
		if (isOnStage) node.HandleAddedToStage();
	}

	public void RemoveChild (FNode node) {
		if (!children.Remove(node)) return;
		node.container = null;
		if (node.isOnStage) node.HandleRemovedFromStage();
	}

	public virtual void Start () {
	}

	public virtual bool HandleSingleTouchBegan (FTouch touch) {
		return false;
	}

	public override void HandleAddedToStage () {
		base.HandleAddedToStage();
		foreach (FNode child in children.ToArray()) {
			child.HandleAddedToStage();
		}
	}

	public override void HandleRemovedFromStage () {
		base.HandleRemovedFromStage();
		foreach (FNode child in children.ToArray()) {
			child.HandleRemovedFromStage();
		}
	}

	/// <summary>
	/// This node and all below it, bottom first.
	/// </summary>
	public List<FNode> Nodes () {
		List<FNode> nodes = new List<FNode>();
		nodes.Add(this);
		foreach (FNode child in children) {
			if (child is FContainer) nodes.AddRange(((FContainer)child).Nodes());
			else nodes.Add(child);
		}
		return nodes;
	}
}

public class FStage : FContainer {
	public int layer;

	public FStage () {
		HandleAddedToStage();
	}
}

public class FSprite : FNode {
	public FAtlasElement element;
	public float width;
	public float height;
	public Color color;

	public FSprite (string elementName) : this(Futile.atlasManager.GetElementWithName(elementName)) {
	}

	public FSprite (FAtlasElement element) {
		this.element = element;
		width = element.width;
		height = element.height;
	}
}

public class FLabel : FNode {
	public string text;
	public float anchorX = 0.5f;
	public float anchorY = 0.5f;

	public FLabel (string fontName, string text) {
		Futile.atlasManager.GetFontWithName(fontName);
		this.text = text;
	}
}

/// <summary>
/// A touch that begins inside its sprite's box presses it. anchorX places the box: 0 puts its left
/// edge at x.
/// </summary>
public class FButton : FContainer, FSingleTouchableInterface {
	protected FSprite _sprite;
	protected FAtlasElement _upElement;
	protected FAtlasElement _downElement;
	protected string _clickSoundName;
	protected bool _shouldUseCustomColors;
	protected Color _upColor;
	protected Color _downColor;
	public float anchorX = 0.5f;

	public event ButtonSignalDelegate SignalPress;

	public FButton (string upElementName) : this(upElementName, upElementName, null) {
	}

	public FButton (string upElementName, string downElementName, string clickSoundName) {
		_upElement = Futile.atlasManager.GetElementWithName(upElementName);
		_downElement = Futile.atlasManager.GetElementWithName(downElementName);
		_clickSoundName = clickSoundName;
		_sprite = new FSprite(_upElement);
		AddChild(_sprite);
		EnableSingleTouch();
	}

	public virtual void HandleUpdate () {
	}

	public override bool HandleSingleTouchBegan (FTouch touch) {
		Vector2 corner = LocalToGlobal(new Vector2(-anchorX * _sprite.width, -_sprite.height / 2));
		if (touch.position.x < corner.x || touch.position.x > corner.x + _sprite.width
			|| touch.position.y < corner.y || touch.position.y > corner.y + _sprite.height) return false;
		_sprite.element = _downElement;
		if (_shouldUseCustomColors) _sprite.color = _downColor;
		if (!String.IsNullOrEmpty(_clickSoundName)) FSoundManager.PlaySound(_clickSoundName);
		if (SignalPress != null) SignalPress(this);
		return true;
	}
}
