using UnityEngine;

public class Info : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	
		print ("Press Esc to quit \nPress Fire1 to launch missile \nUse mouse cursor to control missile");
		Debug.Log ("Press Esc to quit \nPress Fire1 to launch missile \nUse mouse cursor to control missile");
		// Shows the console so the controls printed above stay visible.
		Debug.developerConsoleVisible = true;
	}
	
	// Update is called once per frame
	void Update () {	
		// Application.Quit has no effect in the editor.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
