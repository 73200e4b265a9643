using UnityEngine;

public class Text : MonoBehaviour {
	public bool m_fixRotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_fixRotation == true) {
						Quaternion t_rotation = transform.rotation;
						// Zeroing only the z part of the quaternion leaves an unnormalised
						// rotation.
						t_rotation.z = 0;
						transform.rotation = t_rotation;
				}
	}
}
