/*
 * Drives one traffic car on the three-lane road. Awake gives it a random lane, speed factor,
 * acceleration and turn interval, then steps its start point forward until raycasts find free
 * space. Each Update runs a small state machine: it matches the speed of a car ahead, tries a lane
 * change left then right, speeds up while a car is alongside on the right and slows back
 * afterwards, and then calls move. The static enemyTurning lets only one car change lanes at a
 * time.
 */
using UnityEngine;
using System;

using Object = UnityEngine.Object;

[Serializable]
public class Enemy : MonoBehaviour {
	[Serializable]
	public enum EnemyStateEnum {
		normal,
		slowing_down,
		accelerating,
		turning_left,
		turning_right
	}
	
	public static float minSpeed = 50f;
	public static float maxSpeed = 80f;
	public static double speedUpStep = 20;
	
	public static bool enemyTurning = false;
	
	public float Speed {
		get {
			// Each car's own speedFactor interpolates between the shared limits; with limits of 80
			// and 130 and a factor of 0.5, the speed is 105.
			return minSpeed + speedFactor * (maxSpeed - minSpeed);
		}
	}
	
	public double SideSpeed {
		get {
			// At a speed of 105 this gives 2.625 units per second of sideways movement during a
			// lane change.
			return Speed * 0.025; // Enemy.Speed * (4.5/180)
		}
	}
	
	/// <summary>
	/// Velocity applied by move each frame: z is the forward speed, and x is nonzero only while
	/// changing lanes.
	/// </summary>
	public Vector3 translateDirection;
	
	public float last_turn_at = 0;
	
	public Bounds bounds;
	
	protected float acceleration;
	protected float deAcceleration;
	
	protected Transform player;
	
	/// <summary>
	/// Bit masks for layers 9 and 8; the turn checks combine them, so the player's car also blocks
	/// a lane change.
	/// </summary>
	protected int enemiesLayerMask = 1 << 9;
	protected int playerLayerMask = 1 << 8;
	
	/// <summary>
	/// Index into Brain.rails. It changes when a turn starts, so during a turn it already names the
	/// target lane.
	/// </summary>
	protected int _pos;
	protected float _speedFactor = 0;
	protected EnemyStateEnum _state;
	
	protected float rails_width;
	protected float collider_width;
	protected float min_turn_frecuency;
	
	/// <summary>
	/// Longest car length, used as a ray length.
	/// </summary>
	protected int largestEnemy = 36;
	
	public void Awake () {
		state = EnemyStateEnum.normal;
		player = Player.Instance.transform;
		bounds = GetComponentInChildren<Collider>().bounds;
		
		speedFactor = UnityEngine.Random.Range(0.3f, 0.8f);
		Pos = UnityEngine.Random.Range(0, 3);
		
		min_turn_frecuency = UnityEngine.Random.Range(5f, 10f);
		
		translateDirection.z = Speed;
		
		acceleration = UnityEngine.Random.Range(40f, 60f);
		// Braking after an overtake is half as strong as the acceleration, for example 50 then 25.
		deAcceleration = acceleration * 0.5f;
		
		// Get position to place enemy
		float rail_x = Brain.rails[Pos];
		float rail_y = 0f;
		Vector3 pos = new Vector3(rail_x, rail_y, player.position.z + UnityEngine.Random.Range(150f, 300f));
		// Moves the spot forward 10 units at a time until no enemy collider covers or crowds it.
		while (!canPlaceEnemy(pos))
		{
			pos.z = pos.z + 10;
		}
		transform.position = pos;
		
		// With the rails shown, the lane spacing is 7.5, giving a collider_width of 2.25 that
		// offsets the two look-ahead rays.
		rails_width = Brain.rails[1] - Brain.rails[0];
		collider_width = (float)(rails_width * 0.3);
	}
	
	public bool canPlaceEnemy (Vector3 point) {
		return (!isInsideEnemy(point) && enoughSpaceToPosition(point));
	}
	public bool isInsideEnemy (Vector3 point) {
		// Two rays, each half the longest car length (18), meet at point from both sides at height
		// 1, so any enemy collider spanning point is hit.
		float boundsLeng = largestEnemy * 0.5f;
		
		Vector3 betweenFoundPoint = point + Vector3.up - new Vector3(0,0,boundsLeng);
		Vector3 betweenFoundPointWithDistance = point + Vector3.up + new Vector3(0,0,boundsLeng);
		
		if (Physics.Raycast(betweenFoundPoint, transform.forward, boundsLeng, enemiesLayerMask) || Physics.Raycast(betweenFoundPointWithDistance, -transform.forward, boundsLeng, enemiesLayerMask))
		{
			return true;
		}
		
		return false;
	}
	public bool enoughSpaceToPosition (Vector3 point) {
		point = point + Vector3.up;
		
		// Rays go forward and back from the spot over twice this car's half length; a hit means
		// another car is too close.
		if (Physics.Raycast(point, transform.forward, bounds.extents.z * 2, enemiesLayerMask) // left point
		    || Physics.Raycast(point, -transform.forward, bounds.extents.z * 2, enemiesLayerMask)) // right point
		{
			return false;
		}
		
		return true;
	}
	
	#region Private
	public bool can_turn {
		get {
			// enemyTurning is static, so while any car is mid-turn, no other car starts a turn.
			return (!enemyTurning && (Time.time - last_turn_at > min_turn_frecuency));
		}
	}
	
	public bool is_turning {
		get {
			return (state == EnemyStateEnum.turning_left || state == EnemyStateEnum.turning_right);
		}
	}
	
	public bool is_enemy_ahead {
		get {
			return (enemy_ahead != null);
		}
	}
	
	#endregion
	
	public void Update () {
		if (Game.State != StateEnum.Play && Game.State != StateEnum.End) return;
		
		if (state == EnemyStateEnum.normal) {
			translateDirection.z = Speed;
		}
		
		// Slowing down follows an acceleration phase. Once speed falls below the cruising Speed,
		// the car moves right if it can, or else returns to normal.
		if (state == EnemyStateEnum.slowing_down) {
			translateDirection.z -= deAcceleration * Time.deltaTime;
			
			if (translateDirection.z < Speed) {
				if (can_turn && can_turn_right) {
					last_turn_at = Time.time;
					state = EnemyStateEnum.turning_right;
					enemyTurning = true;
					translateDirection.x = (float)SideSpeed;
					Pos++;
				} else {
					state = EnemyStateEnum.normal;
				}
			}
		}
		
		if (state == EnemyStateEnum.accelerating) {
			translateDirection.z += acceleration * Time.deltaTime;
			
			if (translateDirection.z > maxSpeed) {
				translateDirection.z = maxSpeed;
			}
		}
		
		if (state == EnemyStateEnum.turning_left) {
			// A left turn ends once x has passed the target rail, and x is then snapped onto it.
			// For example, a target of -1 with x = -1.2 gives 0.2 > 0, so the car snaps.
			if (Brain.rails[Pos] - transform.position.x > 0) {
				float rail_x = Brain.rails[Pos];
				
				Vector3 pos = transform.position;
				pos.x = rail_x;
				transform.position = pos;
				
				translateDirection.x = 0;
				
				state = EnemyStateEnum.normal;
	            enemyTurning = false;
			}
		}
		
		if (state == EnemyStateEnum.turning_right) {
			if (Brain.rails[Pos] - transform.position.x < 0) {
				float rail_x = Brain.rails[Pos];
				
				Vector3 pos = transform.position;
				pos.x = rail_x;
				transform.position = pos;
				
				translateDirection.x = 0;
				
				state = EnemyStateEnum.normal;
	            enemyTurning = false;
			}
		}
		
		Enemy leader;
		
		// A turning car matches the speed of whatever is ahead in its target lane, not in its
		// current one.
		if (is_turning) {
			if (null != (leader = enemy_ahead_turning)) {
				translateDirection.z = leader.translateDirection.z;
			}
		} else {
			
			// A car alongside on the right makes this car speed up; once that lane clears, the
			// accelerating state gives way to slowing_down.
			if (is_car_right) {
				state = EnemyStateEnum.accelerating;
			} else if (state == EnemyStateEnum.accelerating) {
				state = EnemyStateEnum.slowing_down;
			}
			
			// With a car ahead in its lane, this car copies that car's speed so it does not close
			// in, then tries a left turn first and a right turn second.
			if (null != (leader = enemy_ahead)) {
				translateDirection.z = leader.translateDirection.z;
				
				if (can_turn) {
					if (can_turn_left) {
						last_turn_at = Time.time;
						state = EnemyStateEnum.turning_left;
						enemyTurning = true;
						translateDirection.x = (float)-SideSpeed;
						Pos--;
					} else {
						if (can_turn_right) {
							last_turn_at = Time.time;
							state = EnemyStateEnum.turning_right;
							enemyTurning = true;
							translateDirection.x = (float)SideSpeed;
							Pos++;
						}
					}
				}
			}
		}
		
		move();
	}
	
	#region Getters/Setters
	public int Pos {
		get {
			return _pos;
		}
		set {
			_pos = value;
		}
	}
	
	public float speedFactor {
		get {
			return _speedFactor;
		}
		set {
			_speedFactor = value;
		}
	}
	
	public EnemyStateEnum state {
		get {
			return _state;
		}
		set {
			_state = value;
		}
	}
	#endregion
	
	public bool is_car_right
	{
		get {
			if (Pos == 2) return false;
			
			// The origin is one car length ahead and one lane to the right. The first ray reaches
			// back 36 plus three car lengths, and the second covers the same length forward from
			// 36 further back.
			Vector3 betweenFoundPointWithDistance = transform.position + transform.forward * bounds.size.z + Vector3.up + transform.right * rails_width;
			
			if (Physics.Raycast(betweenFoundPointWithDistance, -transform.forward, largestEnemy + bounds.size.z * 3, enemiesLayerMask)) {
				return true;
			} else if (Physics.Raycast(betweenFoundPointWithDistance - transform.forward * largestEnemy, transform.forward, largestEnemy + bounds.size.z * 3, enemiesLayerMask)) {
				return true;
			}
			
			return false;
		}
	}
	
	public Enemy enemy_ahead {
		get {
			// Two parallel rays, offset half of collider_width to each side of the car's centre,
			// look ahead seven car lengths; the right ray is cast only if the left one misses.
			Vector3 betweenFoundPoint = transform.position + Vector3.up - transform.right * collider_width * 0.5F;
			Vector3 betweenFoundPointWithDistance = transform.position + Vector3.up + transform.right * collider_width * 0.5F;
			RaycastHit hitInfo;
			
			Physics.Raycast(betweenFoundPoint, transform.forward, out hitInfo, bounds.size.z * 7, enemiesLayerMask);
			
			if (hitInfo.collider)
			{
				// The hit collider belongs to a child object, so the Enemy component is read from
				// the collider's parent.
				return hitInfo.collider.transform.parent.GetComponent<Enemy>();
			} else {
				Physics.Raycast(betweenFoundPointWithDistance, transform.forward, out hitInfo, bounds.size.z * 7, enemiesLayerMask);
				
				if (hitInfo.collider)
				{
					return hitInfo.collider.transform.parent.GetComponent<Enemy>();
				} else {
					return null;
				}
			}
		}
	}
	
	public Enemy enemy_ahead_turning {
		get {
			Vector3 betweenFoundPoint = transform.position + Vector3.up;
			// The rays start on the target rail rather than at the car's current x, so they look
			// down the lane being entered.
			betweenFoundPoint.x = Brain.rails[Pos];
			
			Vector3 betweenFoundPointWithDistance = betweenFoundPoint - transform.right * collider_width * 0.5F;
			RaycastHit hitInfo;
			
			Physics.Raycast(betweenFoundPointWithDistance, transform.forward, out hitInfo, bounds.size.z * 7, enemiesLayerMask);
			
			if (hitInfo.collider)
			{
				return hitInfo.collider.transform.parent.GetComponent<Enemy>();
			} else {
				betweenFoundPointWithDistance = betweenFoundPoint + transform.right * collider_width * 0.5F;
				
				Physics.Raycast(betweenFoundPointWithDistance, transform.forward, out hitInfo, bounds.size.z * 7, enemiesLayerMask);
				
				if (hitInfo.collider)
				{
					return hitInfo.collider.transform.parent.GetComponent<Enemy>();
				} else {
					return null;
				}
			}
		}
	}
	
	#region Detect turn possibilities
	public bool can_turn_left
	{
		get {
			if (Pos == 0) return false;
			
			// Gets point between the rails ahead
			Vector3 betweenFoundPoint = transform.position + transform.forward * bounds.size.z + Vector3.up - transform.right * rails_width;
			
			// The same 36-unit stretch of the neighbouring lane, ending one car length ahead, is
			// cast in both directions, because a ray that starts inside a collider does not report
			// that collider.
			if (Physics.Raycast(betweenFoundPoint, -transform.forward, largestEnemy, enemiesLayerMask | playerLayerMask)) {
				return false;
			}
			
			if (Physics.Raycast(betweenFoundPoint - transform.forward * largestEnemy, transform.forward, largestEnemy, enemiesLayerMask | playerLayerMask)) {
				return false;
			}
			
			return true;
		}
	}
	
	public bool can_turn_right
	{
		get
		{
			if (Pos == 2) return false;
			
			// Gets point between the rails ahead
			Vector3 betweenFoundPoint = transform.position + transform.forward * bounds.size.z + Vector3.up + transform.right * rails_width;
			
			if (Physics.Raycast(betweenFoundPoint, -transform.forward, largestEnemy, enemiesLayerMask | playerLayerMask)) {
				return false;
			}
			
			if (Physics.Raycast(betweenFoundPoint - transform.forward * largestEnemy, transform.forward, largestEnemy, enemiesLayerMask | playerLayerMask)) {
				return false;
			}
			
			return true;
		}
	}
	
	#endregion
	
	public void move ()
	{
		transform.Translate(translateDirection * Time.deltaTime);
	}
	
	public void OnDestroy ()
	{
		// Clears the shared turn flag if this car is removed mid-turn, so other cars can still
		// change lanes.
		if (is_turning) {
			enemyTurning = false;
		}
	}
}
