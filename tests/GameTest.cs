using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program anew: the scene that example/ builds, after its first frame, with
/// clear prefs and a seeded Random. The game's state is static, so tests run one at a time.
/// </summary>
public abstract class GameTest {
	protected GameTest () {
		Engine.Reset();
		Prefs.Clear();
		FSoundManager.isMuted = false;
		CameraController.CurrentCamera = 1;
		Enemy.enemyTurning = false;
		Input.acceleration = new Vector3();
		UnityEngine.Random.InitState(1);
		Scene.Build();
		Host.Frame();
	}

	protected static Transform Bike {
		get { return Player.Instance.transform; }
	}

	protected static void Tap (string element) {
		Host.Tap(Host.Buttons()[element]);
	}

	protected static void Wait (int frames) {
		Host.Run("wait " + frames);
	}

	/// <summary>
	/// Starts a run from the start page with this much traffic.
	/// </summary>
	protected static void Ride (int maxEnemies, int maxCoins) {
		Brain.Instance.maxEnemies = maxEnemies;
		Brain.Instance.maxCoins = maxCoins;
		Tap("main/start-btn");
	}

	protected static Enemy[] Cars () {
		return Object.FindObjectsOfType<Enemy>();
	}

	/// <summary>
	/// Puts a car in a lane, this far ahead of the bike, at a fraction of the speed range.
	/// </summary>
	protected static void Place (Enemy car, int lane, float ahead, float speedFactor) {
		car.Pos = lane;
		car.speedFactor = speedFactor;
		car.transform.position = new Vector3(Brain.rails[lane], 0, Bike.position.z + ahead);
	}

	/// <summary>
	/// Reads the sources that AudioManager keeps to itself.
	/// </summary>
	protected class Sounds : AudioManager {
		public static AudioSource motor {
			get { return motorSoundSource; }
		}

		public static AudioSource fx {
			get { return fxSoundSource; }
		}
	}
}
