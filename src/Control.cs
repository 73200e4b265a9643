/*
 * Launches one missile at a time from the country's pose on Fire1, widens the orthographic camera
 * with the missile's height, and destroys the missile once it reports dead.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	public GameObject missile;
	public GameObject country;
	private GameObject m_missile;

	//view 
	public Camera m_camera;
	private float m_minSize;
	private float m_maxSize;

	// Use this for initialization
	void Start () {
		m_maxSize = 10.0f;
		m_minSize = 5.0f;
		m_missile = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_missile != null) {
				Vector3 t_position = m_missile.transform.position;
				float tMax = 10.0f;
				// Height 0 gives size 5, |y| of 5 gives 7.5, and |y| of 10 or more caps the size
				// at 10.
				m_camera.orthographicSize = Mathf.Lerp (m_minSize, m_maxSize, Mathf.Clamp (Mathf.Abs (t_position.y), 0, tMax) / tMax);

				if (m_missile.GetComponent<Missile>().IsAlive() == false) {
			Destroy(m_missile.gameObject);
				}
			} else if (country != null) {
			Vector3 c_position = country.transform.position;
			Quaternion c_rotation = country.transform.rotation;

				if(Input.GetButtonDown("Fire1")){
				m_missile = (GameObject)Instantiate(missile, c_position, c_rotation);
				}
		}
			
	}
}
