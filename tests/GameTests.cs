/*
 * Runs xUnit checks of the game scripts through the stub frame loop. The constructor reruns
 * Example.Layout, so each case starts from the same fresh scene. Run presses one name and steps
 * frames. Aim turns a world offset into cursor pixels, and Steer re-aims every frame until the
 * missile is gone.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, as the scene and input are shared.
public class GameTests {
	public GameTests () { Example.Layout (); }

	/// <summary>
	/// The press counts for the first frame only, because Frame clears Input.pressed at its end.
	/// </summary>
	static void Run (int frames, string press = null) {
		if (press != null) Input.pressed.Add (press);
		for (int i = 0; i < frames; i++) Scene.Frame ();
	}

	static void Aim (float x, float y) {
		// Inverts ScreenToWorldPoint, so x and y are offsets from the camera. At size 5 that is 60
		// pixels per unit, so Aim (0, 100) gives (400, 6300).
		float s = 300 / Camera.main.orthographicSize;
		Input.mousePosition = new Vector3 (400 + x * s, 300 + y * s, 0);
	}

	// By the cursor alone, until the missile is gone.
	static void Steer (float x, float y) {
		// Aims at the target less 0.6 of the velocity to lead against drift. For example, target
		// (3, 0) at velocity (0, 4) aims at (3, -2.4). The loop stops after 500 frames.
		for (int i = 0; i < 500 && GameObject.Find ("Missile") is GameObject m; i++) {
			Vector2 v = m.GetComponent<Rigidbody2D> ().velocity;
			Aim (x - v.x * 0.6f, y - v.y * 0.6f);
			Run (1);
		}
	}

	[Fact]
	public void Fire1LaunchesOneMissileFromHome () {
		Run (1, "Fire1");
		Assert.Equal (3.5f, GameObject.Find ("Missile").transform.position.y);
		Run (1, "Fire1");
		Assert.Single (Scene.objects.FindAll (g => g.tag == "Missile"));
	}

	[Fact]
	public void MissileBoostsAlongItsHeadingThenFollowsTheCursor () {
		GameObject.Find ("Home").transform.localEulerAngles = new Vector3 (0, 0, 90);
		Run (2, "Fire1");
		Rigidbody2D t_body = GameObject.Find ("Missile").GetComponent<Rigidbody2D> ();
		// With Home turned 90 degrees, the test expects the launch speed 4 along -x.
		Assert.Equal (-4, t_body.velocity.x, 3);
		Assert.False (t_body.collider2D.enabled);
		Aim (0, 100);
		Run (45);
		Assert.True (t_body.collider2D.enabled);
		Run (100);
		Assert.Equal (5, t_body.velocity.y);
	}

	[Fact]
	public void CameraZoomsOutWithTheMissileHeight () {
		Run (1, "Fire1");
		Aim (0, 100);
		Run (20);
		Assert.Equal (5 + 0.5f * GameObject.Find ("Missile").transform.position.y, Camera.main.orthographicSize, 3);
		Run (100);
		Assert.Equal (10, Camera.main.orthographicSize);
	}

	[Fact]
	public void MissileExplodesOnTheEarthAndAnotherCanLaunch () {
		Run (1, "Fire1");
		Steer (3, 0);
		// Radii 3 and 0.2 make contact start below 3.2 from the centre. At top speed 5 a frame
		// moves 0.1, hence 3.1 to 3.2.
		Assert.InRange (Vector3.Distance (GameObject.Find ("Explosion").transform.position, new Vector3 ()), 3.1f, 3.2f);
		Run (1, "Fire1");
		Assert.Equal (3.5f, GameObject.Find ("Missile").transform.position.y);
	}

	[Fact]
	public void MissileRemovesTheCountryItHits () {
		Run (1, "Fire1");
		Steer (0, 3.5f);
		Assert.Null (GameObject.Find ("Home"));
		Run (1, "Fire1");
		Assert.Null (GameObject.Find ("Missile"));
		// This body has no Missile script. It moves 5 × 0.02 × 30 = 3 units from -5 to -2 and
		// passes through Enemy at -3.5, which must survive.
		GameObject t_rock = new GameObject ("Rock");
		t_rock.transform.position = new Vector3 (-5, 0, 0);
		t_rock.AddComponent<Rigidbody2D> ().velocity.x = 5;
		t_rock.AddComponent<Collider2D> ().radius = 0.2f;
		Scene.objects.Add (t_rock);
		Run (30);
		Assert.NotNull (GameObject.Find ("Enemy"));
	}

	[Fact]
	public void EarthTurnsEachFrame () {
		Run (4);
		// A speed of 0.5 degrees over 4 frames gives 2.
		Assert.Equal (2, GameObject.Find ("Earth").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void InfoPrintsTheControlsAndEscapeQuits () {
		StringWriter t_out = new StringWriter ();
		Console.SetOut (t_out);
		Run (1);
		Assert.Contains ("Press Esc to quit", t_out.ToString ());
		Assert.False (Application.quit);
		// This matches KeyCode.Escape, which GetKeyDown compares by its name.
		Run (1, "Escape");
		Assert.True (Application.quit);
	}

	[Fact]
	public void LabelStandsUprightOnlyWhenFixed () {
		Transform t_label = GameObject.Find ("Label").transform;
		Run (1);
		// Layout put the label at 30 degrees, so one fixed frame must bring it back to 0.
		Assert.Equal (0, t_label.eulerAngles.z, 3);
		t_label.localEulerAngles = new Vector3 (0, 0, 30);
		t_label.GetComponent<Text> ().m_fixRotation = false;
		Run (1);
		Assert.Equal (30, t_label.eulerAngles.z, 3);
	}
}
