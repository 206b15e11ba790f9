/*
 * Builds the objects of one scene, chosen by its number, for Engine, which calls Build when it
 * boots and again whenever a script loads a level. Add makes a tagged, placed and optionally
 * parented GameObject, and every other helper starts from it. Level builds the player, camera,
 * canvas UI, enemies, robber, hostage, car and target, then fills the scripts' fields with the
 * objects it has just made. VehicleSelectionScene does the same for the selection script's
 * vehicles, textures, prices and texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as their scene files would hold them: vehicle selection is scene 2 and
/// every level from 3 to 14 has one layout. Objects are named after the field that holds them.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Any other number builds nothing, so the scene holds only the objects kept by
	/// DontDestroyOnLoad. Loading scene 1 ends in an empty scene for that reason.
	/// </summary>
	public static void Build (int n) {
		if (n == 2) {
			VehicleSelectionScene ();
		} else if (n >= 3 && n <= 14) {
			Level ();
		} else {
			Console.WriteLine ("Scene " + n + " is empty: it is not part of this project (1 is the main menu).");
		}
	}

	/// <summary>
	/// The GameObject constructor adds itself to Engine.objects, so making the object puts it in
	/// the scene. Setting the parent also records it among the parent's children, so hiding or
	/// removing the parent carries over to it. Positions are world positions and are never offset
	/// by the parent.
	/// </summary>
	static GameObject Add (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject (name);
		g.tag = tag;
		g.transform.position = new Vector3 (x, y, z);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		return g;
	}

	/// <summary>
	/// Inactive objects get no Awake, Start or Update, and tag searches skip them until a script
	/// calls SetActive(true).
	/// </summary>
	static GameObject Hidden (string name, GameObject parent = null) {
		GameObject g = Add (name, "Untagged", parent);
		g.SetActive (false);
		return g;
	}

	static Text Text (string name, GameObject parent = null) {
		return Add (name, "Untagged", parent).AddComponent<Text> ();
	}

	/// <summary>
	/// The AIChecking is returned so that callers can disable it. The waypoints are walked in the
	/// given order, over and over.
	/// </summary>
	static AIChecking Patrol (GameObject g, float speed, params Transform[] waypoints) {
		AIChecking ai = g.AddComponent<AIChecking> ();
		ai.speed = speed;
		ai.waypoints = waypoints;
		return ai;
	}

	/// <summary>
	/// Waypoints are unparented objects at y = 0, so they stay put while the patroller moves.
	/// </summary>
	static Transform Point (string name, float x, float z) {
		return Add (name, "Untagged", null, x, 0, z).transform;
	}

	/// <summary>
	/// What the Gunman, the Guard and the Soldier share: controller, collider and patrol.
	/// </summary>
	static GameObject Enemy (string name, float x, float z, float toX, float toZ) {
		// Each enemy patrols at speed 1 between its spawn point and (toX, toZ). For example, the
		// Gunman goes back and forth between (0,0,40) and (0,0,50).
		GameObject g = Add (name, "Enemy", null, x, 0, z);
		g.AddComponent<CharacterController> ();
		g.AddComponent<SphereCollider> ();
		Patrol (g, 1, Point (name + "Point1", x, z), Point (name + "Point2", toX, toZ));
		return g;
	}

	/// <summary>
	/// FollowPlayer and FollowPlayer1 hold the same chase values, set by name as the scene file does.
	/// </summary>
	static void Chase<T> (GameObject g) where T : Component, new () {
		// With dynamic, one method can set same-named fields on two unrelated types. A missing
		// field fails only at run time. The SphereCollider read here is the one Enemy added, so
		// Enemy must run first.
		dynamic follow = g.AddComponent<T> ();
		follow.minRange = 10;
		follow.maxRange = 30;
		follow.speed = 4;
		follow.spc = g.GetComponent<SphereCollider> ();
	}

	static void Level () {
		GameObject player = Add ("Player", "Player");
		player.AddComponent<CharacterController> ();
		player.AddComponent<PlayerHeathScript> ();
		player.AddComponent<FPSInputController> ();
		player.AddComponent<CharacterMotor> ();
		player.AddComponent<ScreenCap> ();

		GameObject mainCamera = Add ("MainCamera", "MainCamera", null, 0, 1.6f, 0);
		mainCamera.AddComponent<Camera> ();
		GunHanddle gun = mainCamera.AddComponent<GunHanddle> ();

		GameObject sound = Add ("SoundManager");
		sound.AddComponent<AudioSource> ();
		// Level adds a SoundManager on every load, so a reload briefly holds two; the tests expect
		// only the first to remain.
		sound.AddComponent<SoundManager> ().isPersistant = true;

		GameObject canvas = Add ("Canvas", "Canvas");
		UIScript ui = canvas.AddComponent<UIScript> ();
		ui.gametime = 90;
		ui.deZoom = gun;
		ui.timeText = Text ("timeText", canvas);
		ui.mainTimeText = Text ("mainTimeText", canvas);
		ui.timeText2 = Text ("timeText2", canvas);
		ui.ScoreText = Text ("ScoreText", canvas);
		ui.uiScore = Text ("uiScore", canvas);
		ui.uiDistance = Text ("uiDistance", canvas);
		ui.objective = Add ("objective", "Untagged", canvas);
		Text ("objectiveText", ui.objective);
		// The slider is held by no field; it is reachable through its Slider tag while it is
		// active.
		Add ("Slider", "Slider", canvas).AddComponent<Slider> ();
		ui.dia_pause = Hidden ("dia_pause", canvas);
		ui.dia_success = Hidden ("dia_success", canvas);
		ui.dia_failed = Hidden ("dia_failed", canvas);
		ui.loading = Hidden ("loading", canvas);
		// The scope hangs under the canvas, but only the gun holds it, and Zoom switches it.
		gun.scope = Hidden ("Scope", canvas);
		ui.btn_pause = Add ("btn_pause", "Untagged", canvas);
		ui.timebar = Add ("timebar", "Untagged", canvas);
		// hideAll holds the very objects already held as btn_pause and timebar.
		ui.hideAll = new GameObject[] { ui.btn_pause, ui.timebar };

		// The three enemies differ only in animation component, chase script and shooting script,
		// and each gets a hidden flash child.
		GameObject gunman = Enemy ("Gunman", 0, 40, 0, 50);
		gunman.AddComponent<Animation> ();
		Chase<FollowPlayer> (gunman);
		gunman.AddComponent<EnemyShooting> ().flash = Hidden ("GunmanFlash", gunman);

		GameObject guard = Enemy ("Guard", 40, 0, 50, 0);
		guard.AddComponent<Animator> ();
		Chase<FollowPlayer> (guard);
		guard.AddComponent<EnemyShooting1> ().flash = Hidden ("GuardFlash", guard);

		GameObject soldier = Enemy ("Soldier", -40, 0, -50, 0);
		soldier.AddComponent<Animation> ();
		soldier.AddComponent<Animator> ();
		Chase<FollowPlayer1> (soldier);
		soldier.AddComponent<EnemyShooting> ().flash = Hidden ("SoldierFlash", soldier);

		// At speed 2 the robber takes 60 / 2 = 30 s to reach its single waypoint. Move reports the
		// hit once the distance falls below 0.5 + 1 = 1.5.
		GameObject robber = Add ("Robber", "Enemy", null, 60, 0, 0);
		robber.AddComponent<CharacterController> ();
		robber.AddComponent<Animation> ();
		robber.AddComponent<RunScript> ();
		robber.AddComponent<EnemyEscape> ();
		GameObject escapePoint = Add ("EscapePoint", "enemyescape", null, 60, 0, 60);
		escapePoint.AddComponent<SphereCollider> ().radius = 1;
		Patrol (robber, 2, escapePoint.transform);

		// Its RunScript and AIChecking start disabled, so the hostage stands still until a script
		// enables them.
		GameObject hostage = Add ("Hostage", "hostage", null, -20, 0, -20);
		hostage.AddComponent<CharacterController> ();
		hostage.AddComponent<Animation> ();
		hostage.AddComponent<DeathScript> ();
		hostage.AddComponent<RunScript> ().enabled = false;
		Patrol (hostage, 3, Point ("HostagePoint", -20, -60)).enabled = false;

		// At speed 5 the car takes 40 / 5 = 8 s for each leg.
		GameObject redCar = Add ("RedCar", "redcar", null, 20, 0, -20);
		redCar.AddComponent<CharacterController> ();
		Patrol (redCar, 5, Point ("RedCarPoint1", 20, -20), Point ("RedCarPoint2", 20, -60));

		Add ("Target", "Untagged", null, 0, 0, 100).AddComponent<Targethange> ();
	}

	/// <summary>
	/// The four prices are 0, 500, 1000 and 2000. There is a single padlock and a single locked
	/// dialog, both hidden, and every object is top-level.
	/// </summary>
	static void VehicleSelectionScene () {
		VehicleSelection selection = Add ("VehicleSelection").AddComponent<VehicleSelection> ();
		selection.GOList = new GameObject[] { Add ("Vehicle1"), Add ("Vehicle2"), Add ("Vehicle3"), Add ("Vehicle4") };
		selection.Gun1Texture = new Texture { name = "Gun1" };
		selection.Gun2Texture = new Texture { name = "Gun2" };
		selection.planeRenderer = Add ("Plane").AddComponent<Renderer> ();
		selection.bus1Price = 0;
		selection.bus2Price = 500;
		selection.bus3Price = 1000;
		selection.bus4Price = 2000;
		selection.totalCash = Text ("totalCash");
		selection.handling = Text ("handling");
		selection.suspension = Text ("suspension");
		selection.topSpeed = Text ("topSpeed");
		selection.price = Text ("price");
		selection.lockedBuses = new GameObject[] { Hidden ("Padlock") };
		selection.lockedInfo = Add ("lockedInfo");
		selection.diaBusLocked = Hidden ("diaBusLocked");
	}
}
