using UnityEngine;

public class Missile : MonoBehaviour {
	public float m_speed;
	public float m_maxSpeed;
	public GameObject explosion;

	// Phase management 
	private delegate void Phase();

	// Position management
	private Vector3 m_target;
	private Vector3 m_origin;
	private Vector2 m_normal;
	private bool m_alive;
	private Phase m_phase;
	
	// Initialization
	void Start () {
		// Collider stays off until Phase2, so the missile cannot hit its own country at launch.
		rigidbody2D.collider2D.enabled = false;
		// A GameObject named Target must exist in the scene, or Find returns null and Start
		// throws.
		GameObject t_target = GameObject.Find ("Target").gameObject;
		m_target = t_target.transform.position;
		m_alive = true;
		m_phase = Phase1;
		m_origin = transform.position;
	}

	// Logic checking (check alive)
	public bool IsAlive(){
		return m_alive;
	}

	
	void Update () {
		// Phase change
		Vector3 t_position = transform.position;
		float t_distanceFromOrigin = Vector3.Distance(t_position, m_origin);
		// Past 3 units from the launch point the missile switches to mouse steering; it never
		// returns to Phase1.
		if (t_distanceFromOrigin > 3.0f) {
						m_phase = Phase2;
				}

		// Call Phases
		m_phase ();
	}

	//Collision
	void OnCollisionEnter2D(Collision2D collision){
		// Only the first contact normal is kept; Destruct relies on this running before the
		// collider that calls it.
		m_normal = collision.contacts [0].normal;
	}
	public void Destruct(){
		Vector3 t_position = transform.position;

		//Rotation of explosion by normal
		// Turned about z to face along the normal.
		Vector3 t_eulerAngles = new Vector3 (0, 0, -1 * Mathf.Atan2 (m_normal.x, m_normal.y) * Mathf.Rad2Deg);
		Quaternion t_quaternion = new Quaternion ();
		t_quaternion.eulerAngles = t_eulerAngles;

		//Destruction
		Instantiate (explosion, t_position, t_quaternion);
		// Control destroys the object once this turns false.
		m_alive = false;
	}

	// Phase 1
	void Phase1(){
		Vector3 t_eulerAngles = transform.eulerAngles;
		Vector2 t_rigidvelocity = rigidbody2D.velocity;
		// Forward the Rotation angle
		t_rigidvelocity.y = m_speed * Mathf.Cos (-1 * t_eulerAngles.z * Mathf.Deg2Rad);	
		t_rigidvelocity.x = m_speed * Mathf.Sin (-1 * t_eulerAngles.z * Mathf.Deg2Rad);
		 
		rigidbody2D.velocity = t_rigidvelocity;
	}


	// Phase 2
	void Phase2(){
		rigidbody2D.collider2D.enabled = true; 
		
		// Get Mouse Position
		m_target = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		
		// Calculate direction vector for velocity control
		Vector3 t_position = transform.position;
		Vector2 t_rigidvelocity = rigidbody2D.velocity;
		
		// Rotation based on direction to target
		Vector3 t_direction = m_target - t_position;
		
		// Angle measured from the y axis: x component first, then y component
		float t_rotation = Mathf.Atan2(t_direction.x, t_direction.y);
		
		// Steering adds acceleration toward the cursor each second instead of setting velocity
		// outright.
		t_rigidvelocity.x = t_rigidvelocity.x + m_speed * Time.deltaTime * Mathf.Sin(t_rotation);
		t_rigidvelocity.y = t_rigidvelocity.y + m_speed * Time.deltaTime * Mathf.Cos(t_rotation);
		
		// velocity clamping
		t_rigidvelocity.x = Mathf.Clamp(t_rigidvelocity.x, -1 * m_maxSpeed, m_maxSpeed );
		t_rigidvelocity.y = Mathf.Clamp(t_rigidvelocity.y, -1 * m_maxSpeed, m_maxSpeed );
		
		// Sprite faces the cursor, using the same sign convention as Phase1.
		transform.localEulerAngles = new Vector3(0, 0, -1 * t_rotation * Mathf.Rad2Deg);
		rigidbody2D.velocity = t_rigidvelocity;
	}
}
