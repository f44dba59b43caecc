/*
 * Drives one bike's speed and engine sound, and turns the bike into a physics ragdoll on a crash.
 * Player calls SpeedUp or SlowDown each frame of play and Fall otherwise. Each of these moves
 * Speed by a per-second rate scaled by frame time, then clamps it. Update maps Speed onto engine
 * pitch and plays the motor only in the Play state.
 */
using UnityEngine;

[System.Serializable]
public class Moto : MonoBehaviour
{

	//Referencias 
	public GameObject ragdoll ;

	//AudioClips
	public AudioClip throttleSound;
	public AudioClip gearUpSound;
	public AudioClip crashSound;

	//Propiedades del Movimiento
	public float minSpeed = 50;
	public float maxSpeed = 150;
	public float acceleration = 80;
	public float deAcceleration = 80;
	/// <summary>
	/// Added to both minSpeed and maxSpeed at each of Player's speed-up stages.
	/// </summary>
	public double speedUpStep = 20;
	public double minPitch = 0.8;
	public double maxPitch = 3;


	//Propiedades Internas
	protected int _speedUpStage ;
	protected float _speed;
	protected bool _accelerating;
	/// <summary>
	/// True while the gear-up clip is loaded, so the clip is swapped only when the bike changes
	/// between speeding up and slowing down, not every frame.
	/// </summary>
	protected bool _changed_accel;

	// Use this for initialization
	public void Start () 
	{
		AudioManager.MotorClip(throttleSound);
	}

	public void Crash ()
	{
		AudioManager.EnsurePlayMotor(false);
		AudioManager.PlayOneShot(crashSound);

		// The ragdoll spawns 4 units above the bike. The prefab needs children named moto and
		// pelvis with Rigidbodies, which are thrown forward at 40 and 50 units per second.
		GameObject ragdoll_go = (GameObject)Instantiate(ragdoll, transform.position + Vector3.up * 4, transform.rotation);
		ragdoll_go.transform.Find("moto").GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 40);
		ragdoll_go.transform.Find("pelvis").GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 50);

		// Once the bike is destroyed, Player's moto test is false and Player.Update stops driving
		// it. The ragdoll is removed 5 seconds later.
		Destroy (gameObject);
		Destroy (ragdoll_go, 5);
	}

	public void SpeedUp ()
	{
		if (!_changed_accel){
			_changed_accel = true;
			AudioManager.MotorClip(gearUpSound);  
		}

		// Example: at 80 per second and a 0.02 s frame, speed rises by 1.6 per frame until it
		// reaches maxSpeed.
		Speed = Speed + acceleration * Time.deltaTime;

		if (Speed > maxSpeed)
			Speed = maxSpeed;
	}

	public void SlowDown ()
	{
		if (_changed_accel){
			_changed_accel = false;
			AudioManager.MotorClip(throttleSound);
		}

		Speed = Speed - deAcceleration * Time.deltaTime;

		if (Speed < minSpeed)
			Speed = minSpeed;
	}

	public void Fall ()
	{
		// Unlike SlowDown, this can go below minSpeed, down to a full stop at zero.
		Speed = Speed - deAcceleration * Time.deltaTime;

		if (Speed < 0)
			Speed = 0;
	}

	public void Update ()
	{
		UpdateMotorAudio();

	}

	#region Audio
	public float SpeedFactor {
		// Gives 0 at minSpeed and 1 at maxSpeed; with 50 and 150, a speed of 100 gives 0.5.
		get { return (Speed - minSpeed) / (maxSpeed - minSpeed); }
	}

	public void UpdateMotorAudio(){
		// Mathf.Lerp clamps the factor, so pitch stays between 0.8 and 3; a factor of 0.5 gives
		// 1.9.
		float _pitch = Mathf.Lerp((float)minPitch, (float)maxPitch, SpeedFactor);
		AudioManager.MotorPitch(_pitch);

		bool start = Game.State == StateEnum.Play;
		AudioManager.EnsurePlayMotor(start);
	}
	#endregion

	#region Accessors
	public int SpeedUpStage {
		get { return _speedUpStage; }
		set { _speedUpStage = value; }
	}

	public float Speed {
		get { return _speed; }
		set { _speed = value; }
	}

	public bool Accelerating {
		get { return _accelerating; }
		set { _accelerating = value; }
	}
	#endregion
}
