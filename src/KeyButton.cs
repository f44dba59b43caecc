/*
 * An FButton pressed with a keyboard key. The constructor registers HandleUpdate for per-frame
 * updates. A key-down swaps in the down sprite and optional colour, plays the click sound if one
 * is named, and raises SignalKeyDown; a key-up restores the up look and raises SignalKeyUp.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyButton : FButton {		
	protected KeyCode keyCode;
	
	public KeyButton(KeyCode keyCode, string upElementName, string downElementName, string clickSoundName) : base(upElementName, downElementName, clickSoundName)
    {
        this.keyCode = keyCode;
        this.ListenForUpdate(this.HandleUpdate);
    }
	
	 public event ButtonSignalDelegate SignalKeyUp;
	 
	 public event ButtonSignalDelegate SignalKeyDown;
	
	public override void HandleUpdate() {
		
        if(Input.GetKeyDown(keyCode))
        {
            this._sprite.element = this._downElement;
			if (_shouldUseCustomColors) _sprite.color = _downColor;
            if(!String.IsNullOrEmpty(_clickSoundName)) FSoundManager.PlaySound(_clickSoundName);

            if(SignalKeyDown != null) SignalKeyDown(this);
        }
        
        // Both edges are checked separately, so a press and a release in the same frame fire the
        // down handler, then the up handler.
        if(Input.GetKeyUp(keyCode))
        {
            this._sprite.element = this._upElement;
            if(this._shouldUseCustomColors) this._sprite.color = this._upColor;

            if(SignalKeyUp != null) SignalKeyUp(this);
        }
    }
}
