/*
 * Spawns and culls coins and enemy cars around the player car while the game is in Play state.
 * Live objects are kept in two static lists and parented under holder objects made in Start. Each
 * Update first culls, then adds at most one coin and one enemy. Reset restarts Game, Player and
 * Road, copies the inspector speed limits into Enemy's statics, and destroys everything spawned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Brain : MonoBehaviour {
	public List<GameObject> EnemiesCars;
	public GameObject Coin;
    public AudioClip pickUpSound;
	
	public GameObject PlayerCar;
	public int maxEnemies = 10;
	public int maxCoins = 10;
	public float enemyMinSpeed = 80f;
	public float enemyMaxSpeed = 130f;
	public double enemySpeedUpStep = 20;
	
	protected static List<GameObject> _enemies = new List<GameObject>();
	protected static List<GameObject> _coins = new List<GameObject>();
	
	protected GameObject coinsHolder;
	protected GameObject enemiesHolder;
	
	public static Brain Instance;
	
	public void Start () {
		Instance = this;
		coinsHolder = new GameObject("coinsHolder");
		enemiesHolder = new GameObject("enemiesHolder");
	}
	
	/// <summary>
	/// X positions of the three lanes; Enemy indexes them with its Pos value from 0 to 2.
	/// </summary>
	public static float[] rails = new float[3] { -8.5f, -1f, 6.5f };
	
	public void Reset () {
		Game.instance.Reset();
		Player.Instance.Reset();
		Road.Instance.Reset();
		
		// Enemy.Speed reads these statics on every call, so the new limits also apply to cars
		// already on the road.
		Enemy.minSpeed = enemyMinSpeed;
		Enemy.maxSpeed = enemyMaxSpeed;
		Enemy.speedUpStep = enemySpeedUpStep;
		
		RemoveEnemies();
		RemoveCoins();
	}
	
	public static void RemoveEnemies () {
		foreach (GameObject enemy in _enemies) {
			UnityEngine.Object.Destroy(enemy);
		}
		_enemies.Clear();
	}
	
	public static void RemoveCoins () {
		foreach (GameObject coin in _coins) {
			UnityEngine.Object.Destroy(coin);
		}
		_coins.Clear();
	}
	
	public static void RemoveCoin (GameObject coin) {
		_coins.Remove(coin);
		UnityEngine.Object.Destroy(coin);
        // Instance is set in Start, so this needs a started Brain in the scene.
        AudioManager.PlayOneShot(Instance.pickUpSound);
	}
	
	public void Update () {
		if (Game.State == StateEnum.Play) {
			RemoveCoinsBehind();
			GenerateCoins();
			
			RemoveEnemiesBehind();
			RemoveEnemiesFarAway();
			GenerateEnemies();
		}
	}
	
	public void GenerateCoins () {
		if (_coins.Count < maxCoins) {
			
			// Coins are not snapped to a lane: x is uniform across the whole span from -8.5 to
			// 6.5.
			float rail_x = UnityEngine.Random.Range(rails[0], rails[2]);
			float rail_y = 1.0f;
			Vector3 pos = new Vector3(rail_x, rail_y, PlayerCar.transform.position.z + UnityEngine.Random.Range(100f, 300f));
		
			GameObject coin = (GameObject)UnityEngine.Object.Instantiate(Coin, pos, Quaternion.identity);
			coin.transform.parent = coinsHolder.transform;
			_coins.Add(coin);
		}
	}
	
	public void RemoveCoinsBehind () {
		foreach (GameObject coin in Boo.Lang.Builtins.reversed(_coins)) {
			if (coin.transform.position.z < PlayerCar.transform.position.z - 50) {
				_coins.Remove(coin);
				UnityEngine.Object.Destroy(coin);
			}
		}
	}
	
	public void GenerateEnemies () {
		if (_enemies.Count < maxEnemies) {
			
			// Integer Range excludes its upper bound, so carId is a valid index from 0 to Count -
			// 1.
			int carId = UnityEngine.Random.Range(0, EnemiesCars.Count);
			GameObject car = EnemiesCars[carId];
			
			// No position is passed here; Enemy.Awake picks a lane and a free spot ahead of the
			// player itself.
			GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(car);
			enemy.transform.parent = enemiesHolder.transform;
			
			_enemies.Add(enemy);
		}
	}
	
	public void RemoveEnemiesBehind () {
		foreach (GameObject enemy in Boo.Lang.Builtins.reversed(_enemies)) {
			if (enemy.transform.position.z < PlayerCar.transform.position.z - 50)
			{
				_enemies.Remove(enemy);
				UnityEngine.Object.Destroy(enemy);
			}
		}
	}
	
	public void RemoveEnemiesFarAway () {
		foreach (GameObject enemy in Boo.Lang.Builtins.reversed(_enemies)) {
			// Enemies are culled once more than 600 units ahead of the player, as well as more
			// than 50 units behind.
			if (enemy.transform.position.z > PlayerCar.transform.position.z + 600)
			{
				_enemies.Remove(enemy);
				UnityEngine.Object.Destroy(enemy);
			}
		}
	}
}
