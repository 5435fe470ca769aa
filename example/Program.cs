// The start: it does the Unity engine's part, building the scene in code and running typed frames.
using System;
using System.Linq;
using UnityEngine;

class Program {
	/// <summary>
	/// The parent is set before localPosition, so x, y and z end up relative to the parent; the
	/// parent setter keeps the world position, so the other order would leave them as world
	/// coordinates.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static BoxCollider Box(GameObject g, float x, float y, float z) {
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = new Vector3(x, y, z);
		return c;
	}

	static void Main() {
		// Prefabs stay inactive, out of the scene.
		GameObject gib = Make("Gib", 0, 0, 0, null, false), explosion = Make("Explosion", 0, 0, 0, null, false);
		GameObject rocket = Make("Bazooka rocket", 0, 0, 0, null, false), bazooka = Make("Bazooka", 0, 0, 0, null, false);
		gib.AddComponent<Autodelete>();
		explosion.AddComponent<Autodelete>();
		Box(rocket, 0.3f, 0.3f, 0.3f);
		rocket.AddComponent<Rigidbody>().useGravity = false;
		rocket.AddComponent<Rocket>().explosion = explosion;
		Make("Missile", 0, 0, 0, rocket.transform);
		Make("Smoke", 0, 0, 0, rocket.transform).AddComponent<ParticleSystem>();
		// The launcher's box starts disabled, and physics and raycasts skip disabled colliders;
		// clones copy the flag.
		Box(bazooka, 0.3f, 0.3f, 1).enabled = false;
		Box(Make("Arena floor", 0, -0.5f, 0), 20, 1, 20);

		GameObject cam = Make("Main Camera", 0, 50, 0);
		// Turning 90 degrees about y swings the camera's forward from +z to +x, toward the menu
		// boxes at x = 10.
		cam.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		cam.AddComponent<Camera>();
		AudioSource music = cam.AddComponent<AudioSource>();
		CameraController controller = cam.AddComponent<CameraController>();
		for (int n = 1; n <= 2; n++) {
			// Player1 starts at z = 2 and Player2 at z = -2.
			GameObject p = Make("Player" + n, 0, 0, 6 - 4 * n);
			p.tag = "Player";
			CharacterController body = p.AddComponent<CharacterController>();
			body.center = new Vector3(0, 1, 0);
			body.size = new Vector3(0.8f, 2, 0.8f);
			p.AddComponent<Animator>();
			Player player = p.AddComponent<Player>();
			player.playernum = n;
			player.bazookaPrefab = bazooka;
			player.rocket = rocket;
			// Turned so that the launcher's -x, where rockets fly, points ahead.
			player.hand = Make("Hand" + n, 0.3f, 1.2f, 0.7f, p.transform);
			player.hand.transform.localRotation = Quaternion.Euler(new Vector3(300, 172, 0));
			if (n == 1) controller.player = p;
			else controller.player2 = p;
		}
		foreach (var (name, x, chance) in new[] { ("Crate 1", 0f, 1f), ("Crate 0", -1.2f, 0f) }) {
			Breakable crate = Make(name, x, 1, 4.5f).AddComponent<Breakable>();
			Box(crate.gameObject, 1, 2, 1);
			crate.gameObject.AddComponent<Rigidbody>();
			crate.gibModel = gib;
			crate.breakChance = chance;
		}
		Make("Spinner", 5, 1, -5).AddComponent<Spin>();
		foreach (var (name, x, z) in new[] { ("Stairs 1", -3, 2f), ("Stairs 2", 0, -6f) }) {
			Staircase stairs = Make(name, x, 1, z).AddComponent<Staircase>();
			Box(stairs.gameObject, 2, 2, 2).isTrigger = true;
			stairs.a = Make(name + " a", x, 0, z);
			// Only Stairs 1, at x = -3, gets a b object, and it starts inactive; Stairs 2 has
			// none.
			if (x < 0) stairs.b = Make(name + " b", x, 0, z, null, false);
		}

		// Characters 5-6 of a name tell the buttons; hover versions have no collider.
		Make("CamMenu", 0, 50, 0);
		// Mouse heights reach these boxes through the camera ray: y = 375 gives a ray that rises
		// 75 for every 519.6 ahead, so at x = 10 it is at height about 51.44, inside Menu_start's
		// 51 to 52; y = 300 hits Menu_settings and y = 225 hits Menu_exit.
		Box(controller.start = Make("Menu_start", 10, 51.5f, 0), 0.2f, 1, 4);
		Box(controller.settings = Make("Menu_settings", 10, 50, 0), 0.2f, 1, 4);
		Box(controller.exit = Make("Menu_exit", 10, 48.5f, 0), 0.2f, 1, 4);
		controller.startHover = Make("Menu_start hover", 10, 51.5f, 0, null, false);
		controller.settingsHover = Make("Menu_settings hover", 10, 50, 0, null, false);
		controller.exitHover = Make("Menu_exit hover", 10, 48.5f, 0, null, false);
		controller.menuMusic = new AudioClip { name = "menu" };
		controller.gameMusic = new AudioClip { name = "game" };
		controller.intro = new MovieTexture();

		// Each line is a frame count followed by held inputs: a bare word is held at 1, name=value
		// sets an axis, and mouse=x,y moves the pointer; for example, 10 W runs ten frames with W
		// held.
		for (string line; (line = Console.ReadLine()) != null; ) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A fresh dictionary on each line releases whatever the line doesn't name, and a key
			// named on two lines in a row counts as pressed only on the first, because the
			// previous frame already held it.
			Input.held = new();
			foreach (string[] pair in words.Skip(1).Select(w => w.Split('=', ','))) {
				if (pair[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(pair[1]), float.Parse(pair[2]), 0);
				else Input.held[pair[0]] = pair.Length > 1 ? float.Parse(pair[1]) : 1;
			}
			for (int i = int.Parse(words[0]); i > 0; i--) Engine.Frame();
			Console.WriteLine("t=" + Time.time.ToString("0.00") + " music=" + (music.isPlaying ? music.clip.name : "none") + " cursor=" + (Screen.lockCursor ? "locked" : "free"));
			// Only transforms of active objects are listed, so inactive prefabs and hidden hover
			// buttons stay out of the view.
			foreach (Transform t in GameObject.FindObjectsOfType<Transform>()) Console.WriteLine("  " + t.name + " " + t.position + " " + t.rotation.eulerAngles + (t.particleSystem ? " emitting=" + t.particleSystem.enableEmission : ""));
			foreach (string drawn in GUI.drawn) Console.WriteLine("  GUI " + drawn);
		}
	}
}
