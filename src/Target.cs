using UnityEngine;

public class Target : MonoBehaviour {

	private GameObject m_origin;
	// Use this for initialization
	void Start () {	
		// Nothing here assigns m_origin, so the debug line draws only if it is set elsewhere.
		m_origin = null;
	}
	
	// Update is called once per frame
	void Update () {	
		if (m_origin != null) {
						Debug.DrawLine (transform.position, m_origin.transform.position, Color.red);
				}
	}
}
