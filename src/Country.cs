using UnityEngine;

public class Country : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// A missile hitting a country explodes and the country is removed in the same contact.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision){
		if (collision.gameObject.tag == "Missile") {
			collision.gameObject.GetComponent<Missile>().Destruct();
			Destroy(gameObject);
		}
	}
}
