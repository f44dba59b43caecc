/*
 * Keeps a camera rig level with the player and eases the active camera's pitch as speed changes.
 * Only the camera numbered by the static CurrentCamera is enabled, and SwitchCamera flips between
 * 1 and 2 through the Instance set in Start. LateUpdate runs after objects have moved, then copies
 * the player's z and a scaled x and adjusts the pitch.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraController : MonoBehaviour {
	public Camera Camera1;
	public Camera Camera2;
	public GameObject player;
	public float CameraMoveIndex = 0.6f;
	
	public float minRotation1;
	public float maxRotation1;
	
	public float minRotation2;
	public float maxRotation2;
	
	public float rotationDamping = 0.4f;

	public static CameraController Instance;

	protected static int _currentCamera = 1;
	public static int CurrentCamera {
		get {
			return _currentCamera;
		}
		
		set {
			_currentCamera = value;
		}
	}
	
	public static void SwitchCamera()
	{
		if (CurrentCamera == 1) {
			CurrentCamera = 2;
		} else {
			CurrentCamera = 1;	
		}
		
		Instance.EnableCameras();
	}
	
	public void EnableCameras()
	{
		Camera1.enabled = (CurrentCamera == 1);
		Camera2.enabled = (CurrentCamera == 2);
	}
	
	public void Start ()
	{
		Instance = this;
		EnableCameras();
	}
	
	public void LateUpdate()
	{
		Vector3 pos = transform.position;
		// With CameraMoveIndex 0.6, a player at x = 10 puts the rig at x = 6, so the camera
		// follows only part of the sideways movement; y is left unchanged.
		pos.x = player.transform.position.x * CameraMoveIndex;
		pos.z = player.transform.position.z;
		transform.position = pos;
		
		if (CurrentCamera == 1)
		{
			var currRot = Camera1.transform.rotation.eulerAngles.x;
    		// Player.SpeedFactor picks the target pitch between the min and max angles. Each frame
    		// moves rotationDamping * deltaTime of the remaining way, for example 0.4 * 0.02 =
    		// 0.008.
    		var curDesireRot = Mathf.Lerp(minRotation1, maxRotation1, Player.SpeedFactor);
		    var nRot = Mathf.Lerp(currRot, curDesireRot, rotationDamping * Time.deltaTime);
			
			var q = Camera1.transform.rotation;
		    var euler = q.eulerAngles;
		    euler.x = nRot;
		    q.eulerAngles = euler;
		    Camera1.transform.rotation = q;
		} else {
			var currRot = Camera2.transform.rotation.eulerAngles.x;
    		var curDesireRot = Mathf.Lerp(minRotation2, maxRotation2, Player.SpeedFactor);
		    var nRot = Mathf.Lerp(currRot, curDesireRot, rotationDamping * Time.deltaTime);
			
			var q = Camera2.transform.rotation;
		    var euler = q.eulerAngles;
		    euler.x = nRot;
		    q.eulerAngles = euler;
		    Camera2.transform.rotation = q;
		}
	}
}
