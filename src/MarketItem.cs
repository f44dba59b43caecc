/*
 * Shop entry that pairs a price with an atlas element looked up by name at construction.
 */
using System;

using UnityEngine;

[Serializable]
public class MarketItem {
	public FAtlasElement element;
	public int price;
	
	public MarketItem (string elementName, int price) {
		element = Futile.atlasManager.GetElementWithName(elementName);
		this.price = price;
	}
}
