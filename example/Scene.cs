// The host's part: builds the scene that the Unity editor held for the game.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scene {
	public static void Build () {
		new GameObject("Futile").AddComponent<Futile>();
		new GameObject("Game").AddComponent<Game>().startPage = PageEnum.StartPage;

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.layer = 8;
		player.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		List<Moto> motos = new List<Moto>();
		foreach (MotoEnum moto in Enum.GetValues(typeof(MotoEnum))) {
			motos.Add(Moto(moto.ToString()));
		}
		player.AddComponent<Player>().motos = motos.ToArray();

		Brain brain = new GameObject("Brain").AddComponent<Brain>();
		brain.EnemiesCars = new List<GameObject> { Car("Car", 8), Car("Truck", 16) };
		brain.Coin = Engine.Template("Coin");
		brain.Coin.AddComponent<Coin>();
		BoxCollider coinBox = brain.Coin.AddComponent<BoxCollider>();
		coinBox.size = new Vector3(2, 2, 2);
		coinBox.isTrigger = true;
		brain.pickUpSound = Clip("pick-up");
		brain.PlayerCar = player;

		// Two kinds of road piece, 100 and 150 long, laid alternately for 2000.
		Road road = new GameObject("Road").AddComponent<Road>();
		road.Medidas = new int[] { 100, 150 };
		road.ObjectsTypes = new GameObject[] { Piece(100), Piece(150) };
		road.Secuencia = new int[] { 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1 };
		road.MainPlayer = player;

		GameObject rig = new GameObject("CameraRig");
		CameraController cameras = rig.AddComponent<CameraController>();
		cameras.player = player;
		cameras.Camera1 = Camera("Camera1", rig, 10);
		cameras.minRotation1 = 10;
		cameras.maxRotation1 = 20;
		cameras.Camera2 = Camera("Camera2", rig, 5);
		cameras.minRotation2 = 5;
		cameras.maxRotation2 = 15;
	}

	static AudioClip Clip (string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject child = Engine.Template(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// A bike, with the ragdoll that its crash throws.
	/// </summary>
	static Moto Moto (string name) {
		Moto moto = Engine.Template(name).AddComponent<Moto>();
		moto.throttleSound = Clip("throttle");
		moto.gearUpSound = Clip("gear-up");
		moto.crashSound = Clip("crash");
		moto.ragdoll = Engine.Template("Ragdoll");
		Child("moto", moto.ragdoll).AddComponent<Rigidbody>();
		Child("pelvis", moto.ragdoll).AddComponent<Rigidbody>();
		return moto;
	}

	/// <summary>
	/// Enemy reads its Enemy from the parent of the box that a ray hits, so the box is on a child.
	/// </summary>
	static GameObject Car (string name, float length) {
		GameObject car = Engine.Template(name);
		car.AddComponent<Enemy>();
		GameObject body = Child("body", car);
		body.tag = "Enemigo";
		body.layer = 9;
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(2.5f, 2, length);
		return car;
	}

	/// <summary>
	/// The shoulders touch the player's box when the player reaches x -11 or 9.
	/// </summary>
	static GameObject Piece (float length) {
		GameObject piece = Engine.Template("Piece" + length);
		foreach (float x in new float[] { -12, 10 }) {
			GameObject shoulder = Child("Banquina", piece);
			shoulder.tag = "Banquina";
			shoulder.transform.position = new Vector3(x, 1, length / 2);
			BoxCollider box = shoulder.AddComponent<BoxCollider>();
			box.size = new Vector3(1, 2, length);
			box.isTrigger = true;
		}
		return piece;
	}

	static Camera Camera (string name, GameObject rig, float pitch) {
		GameObject camera = new GameObject(name);
		camera.transform.parent = rig.transform;
		camera.transform.rotation = Quaternion.Euler(new Vector3(pitch, 0, 0));
		return camera.AddComponent<Camera>();
	}
}
