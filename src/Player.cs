/*
 * Steers and moves the rider along the road. Start publishes the static Instance and spawns the
 * bike chosen in Game.SelectedMoto. Each Update, unless paused, speeds up while any finger touches
 * the screen and slows otherwise, adds distance to the score, turns by tilt, moves forward and
 * keeps the rider on the road. LateUpdate reads the tilt for the next frame. Hitting the roadside
 * or an enemy crashes the bike once and opens the game-over page.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{

	[System.NonSerialized]
	public static Player Instance;

	//Referencia
	public Moto[] motos ;
	public Vector3 startPosition = new Vector3(0,1,0);

	// Acelerometro
	public double minAccelerometerX = -0.30;
	public double maxAccelerometerX = 0.30;
	public float xSmoothSpeed = 5;

	// Control de Colision
	protected bool _has_hit;

	//Propiedades
	public float yawAxisAmount = 5;
	public float rollAxisAmount = 5;

	//Referencias
	protected Moto moto;

	//Propiedades internas
	protected float xAxis;
	
	#region Static
	public static int Speed {
		get {
			// The checked cast throws OverflowException if the speed is outside the int range, and
			// the fraction is dropped, so 99.9 reads 99.
			return checked((int)Player.Instance.moto.Speed);
		}
	}

	public static float SpeedFactor {
		get { return Instance.moto.SpeedFactor; }
	}
	#endregion
	
	public void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep ;
		Instance = this;

		Reset ();
	}

	/// <summary>
	/// MarketPage also calls this before a run. It destroys any remaining bike, spawns a fresh one,
	/// and clears the crash guard and tilt.
	/// </summary>
	public void Reset ()
	{
		transform.position = startPosition ;

		if (moto)
			Destroy (moto.gameObject);
		
		moto = (Moto)Instantiate(motos[Game.SelectedMoto], transform.position, transform.rotation);
		moto.transform.parent = this.transform;

		_has_hit = false;

		xAxis = 0;
	}

	public void Update () 
	{
		// Pause stops everything, speed and steering included.
		if (Game.State == StateEnum.Pause)
			return;

		if (!moto)
			return;

		if (Game.State == StateEnum.Play){
			if (Accelerating ()){
				moto.SpeedUp ();
			}else{
				moto.SlowDown ();
			}

			// The int cast drops each frame's fraction: 100 per second over 0.016 s adds 1, not
			// 1.6.
			Game.Score += (int)(moto.Speed * Time.deltaTime);
		}
		else
		{
			moto.Fall ();
		}

		// Yaw is set, not added: tilt clamped to 0.30 times 5 gives at most 1.5 degrees of
		// heading.
		float yawAxis = xAxis * yawAxisAmount;
		Quaternion q = transform.rotation;
		Vector3 q_e = q.eulerAngles;
		q_e.y = yawAxis;
		q.eulerAngles = q_e;
		transform.rotation = q;
		transform.Translate (new Vector3(0, 0, moto.Speed * Time.deltaTime));

		// The bike body leans against the sign of the tilt, using its own scale.
		float rollAxis = -xAxis * rollAxisAmount;
		Quaternion r = moto.gameObject.transform.rotation;
		Vector3 r_e = r.eulerAngles;
		r_e.z = rollAxis;
		r.eulerAngles = r_e;
		moto.gameObject.transform.rotation = r;


		ConstrainToRoad ();
	}

	public void LateUpdate ()
	{
		GetXAxis ();
	}

	public void GetXAxis ()
	{
		float tmp_xAxis = Input.acceleration.x;
		tmp_xAxis = Mathf.Clamp(tmp_xAxis, (float)minAccelerometerX, (float)maxAccelerometerX);
		// Each frame moves a fraction of the way toward the new reading; with 5 and a 0.02 s frame
		// that is 10 percent.
		xAxis = Mathf.Lerp(xAxis, tmp_xAxis, xSmoothSpeed * Time.deltaTime);
	}

	public bool Accelerating ()
	{
		return (Input.touchCount > 0);
	}

	public void SpeedUp ()
	{
		// Capped at 5 stages. With the default step of 20, the bike's range goes from 50–150 to at
		// most 150–250, and the shared Enemy limits rise alongside.
		if (moto.SpeedUpStage < 5){
			moto.SpeedUpStage+= 1;

			moto.minSpeed = (float)(moto.minSpeed + moto.speedUpStep);
			moto.maxSpeed = (float)(moto.maxSpeed + moto.speedUpStep);

			Enemy.minSpeed = (float)(Enemy.minSpeed + Enemy.speedUpStep);
			Enemy.maxSpeed = (float)(Enemy.maxSpeed + Enemy.speedUpStep);
		}
	}

	public void ConstrainToRoad ()
	{
		Vector3 pos = transform.position;
		// The road spans x from -11 to 9, and touching either edge also straightens the heading.
		if (pos.x < -11){
			pos.x = -11;
			transform.rotation = Quaternion.identity;
		}
		if (pos.x > 9){
			pos.x = 9;
			transform.rotation = Quaternion.identity;
		}
			
		transform.position = pos;
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Banquina" || other.tag == "Enemigo")
		{	
			// The trigger and collision paths share this flag, so a crash is handled only once.
			if (!_has_hit){
				_has_hit = true;
				moto.Crash ();

				Game.instance.GoToPage(PageEnum.GameOverPage);
			}
		}
	}

	public void OnCollisionEnter (Collision collision)
	{
		if (collision.collider.tag == "Enemigo" && !_has_hit)
		{	
			_has_hit = true;
			moto.Crash ();

				Game.instance.GoToPage(PageEnum.GameOverPage);
		}
	}
}
