/*
 * Base for every menu and HUD screen; subclasses build their layout by overriding Start.
 */
using UnityEngine;

[System.Serializable]
public class Page : FContainer
{
	public Page ()
	{
	}
	
	public override void Start ()
	{
	}
}
