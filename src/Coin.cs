/*
 * Spinning pickup that counts live instances. When the player's collider enters it during Play,
 * Brain removes it and Money grows by 10.
 */
using UnityEngine;
using System;

[Serializable]
public class Coin : MonoBehaviour {
	public static int instances = 0;
	
	public void Awake () {
		instances++;
	}

	public void Update () {
		transform.Rotate(new Vector3(0, 1, 0));
	}
	
	public void OnTriggerEnter (Collider other) {
		if (Game.State != StateEnum.Play) return;
		
		if (other.tag == "Player") {
			Brain.RemoveCoin(gameObject);
			Game.Money += 10;
		}
	}
	
	public void OnDestroy () {
		instances--;
	}
}
