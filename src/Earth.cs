/*
 * Spins about z by m_rotationSpeed degrees every frame and calls Destruct on any Missile-tagged
 * object that collides with it.
 */
using UnityEngine;

public class Earth : MonoBehaviour {

	// Initialization
	void Start () {
	
	}

	//Collision
	void OnCollisionEnter2D(Collision2D collision){
		if (collision.gameObject.tag == "Missile") {
						collision.gameObject.GetComponent<Missile> ().Destruct ();
				}
	}

	//Rotation
	public float m_rotationSpeed;
	void Update () {
		transform.Rotate(0, 0, m_rotationSpeed);
	}
}
