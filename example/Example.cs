// Does the engine's part for the scripts: lays out the scene, feeds input, prints the state.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds a fixed scene and drives it from standard input, one line at a time. Layout first empties
/// the shared scene list, the pressed set and the quit flag, so it can run again, as the tests do
/// before each case. It then places the camera, Earth, two countries with circle colliders, target,
/// info and label. It builds the missile prefab outside Scene.objects, so the prefab itself takes
/// part in no frame, and gives it, Home and the camera to Control. In Main each word of a line is
/// "mouse X Y" in pixels, a frame count (the last wins, default 1) or a pressed name. Frame clears
/// input, so "Fire1 3" presses Fire1 only in the first of three frames. Afterwards every object's
/// position, angle, any velocity and the camera size are printed.
/// </summary>
public static class Example {
	static GameObject Add (string name, float x, float y, float angle) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0);
		g.transform.localEulerAngles = new Vector3 (0, 0, angle);
		Scene.objects.Add (g);
		return g;
	}

	public static void Layout () {
		Scene.objects.Clear ();
		Input.pressed.Clear ();
		Application.quit = false;
		Camera.main = Add ("Main Camera", 0, 0, 0).AddComponent<Camera> ();
		Camera.main.transform.position.z = -10;
		Camera.main.orthographicSize = 5;
		GameObject t_earth = Add ("Earth", 0, 0, 0), t_home = Add ("Home", 0, 3.5f, 0);
		t_earth.AddComponent<Earth> ().m_rotationSpeed = 0.5f;
		t_earth.AddComponent<Collider2D> ().radius = 3;
		foreach (GameObject c in new[] { t_home, Add ("Enemy", -3.5f, 0, 90) }) {
			c.AddComponent<Country> ();
			c.AddComponent<Collider2D> ().radius = 0.5f;
		}
		Add ("Target", 4, 4, 0).AddComponent<Target> ();
		Add ("Info", 0, 0, 0).AddComponent<Info> ();
		Add ("Label", 0, 0, 30).AddComponent<Text> ().m_fixRotation = true;
		// Prefabs, out of the scene; the explosion is blank for the missing art.
		GameObject t_missile = new GameObject ("Missile") { tag = "Missile" };
		t_missile.AddComponent<Rigidbody2D> ();
		t_missile.AddComponent<Collider2D> ().radius = 0.2f;
		Missile t_script = t_missile.AddComponent<Missile> ();
		t_script.m_speed = 4;
		t_script.m_maxSpeed = 5;
		t_script.explosion = new GameObject ("Explosion");
		Control t_control = Add ("Control", 0, 0, 0).AddComponent<Control> ();
		t_control.missile = t_missile;
		t_control.country = t_home;
		t_control.m_camera = Camera.main;
	}

	public static void Main () {
		Layout ();
		string t_line;
		while (!Application.quit && (t_line = Console.ReadLine ()) != null) {
			string[] w = t_line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			int t_frames = 1;
			for (int i = 0; i < w.Length; i++)
				if (w[i] == "mouse") Input.mousePosition = new Vector3 (int.Parse (w[++i]), int.Parse (w[++i]), 0);
				else if (int.TryParse (w[i], out int n)) t_frames = n;
				else Input.pressed.Add (w[i]);
			for (int i = 0; i < t_frames && !Application.quit; i++) Scene.Frame ();
			Console.WriteLine (string.Join (" | ", Scene.objects.Select (g => $"{g.name} {g.transform.position.x:F2} {g.transform.position.y:F2} {g.transform.eulerAngles.z:F1}"
				+ (g.GetComponent<Rigidbody2D> () is Rigidbody2D r ? $" v {r.velocity.x:F2} {r.velocity.y:F2}" : ""))) + $" | size {Camera.main.orthographicSize:F2}");
		}
	}
}
