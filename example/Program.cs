// The start: plays the host's part that Unity plays on a phone. It builds each scene in place of its
// scene file, opens "menu" and reads one command a line from standard input:
// tap NAME, escape, wait SECONDS, show NAME, gizmos.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Must be set before the first Load: Host.Load clears the scene and then calls the loader, so
// without it every scene would open empty.
Host.loader = Scenes.build;
Host.Load("menu");

string line;
while((line = Console.ReadLine()) != null){

	// Splits at the first space only, so words[1] keeps the rest of the line, spaces included, as
	// one object name.
	string[] words = line.Trim().Split(' ', 2);
	// Returns the first live object with that exact name. Prefabs are kept out of the object list,
	// so "tank" finds nothing while "tank(Clone)" finds a troop that was sent.
	GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;

	if(words[0] == "escape"){
		Host.Press(KeyCode.Escape);
	}
	else if(words[0] == "wait"){
		// Invariant culture, so "0.5" parses the same on every machine. At 50 frames a second,
		// "wait 0.5" runs 25 frames.
		Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
	}
	else if(words[0] == "gizmos"){
		Host.DrawGizmos();
	}
	else if(target == null){
		Console.WriteLine("nothing to " + line);
	}
	else if(words[0] == "tap"){
		Host.Tap(target);
	}
	else if(words[0] == "show"){
		Console.WriteLine(target.name + " at " + target.transform.position + ", scale " + target.transform.localScale);
		foreach(Component c in target.components){
			// DeclaredOnly keeps to the fields of the component's own class and leaves out
			// inherited ones such as enabled. For homeBase, nodesInReach shows as [1, 2].
			Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Select(f => " " + f.Name + "=" + show(f.GetValue(c)))));
		}
	}
}

// Arrays go item by item through this same method, and engine objects show their name. Anything
// else shows through string concatenation.
static string show (object value) {
	return value is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(show)) + "]" : value is UnityEngine.Object o ? o.name : value + "";
}

/// <summary>
/// The scenes, built as their scene files would build them: tagged bases first, fields set before
/// each component wakes.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Called by Host.Load after the old objects are cleared. Every scene gets the music prefab and
	/// its spawner. Names starting with "scene" all get the same battle, and a name such as "quit"
	/// gets nothing more.
	/// </summary>
	public static void build (string scene) {

		// A prefab sits outside the scene, so the components added to it don't wake; only a copy
		// made by Instantiate does.
		GameObject musicPlayer = Host.Prefab("musicPlayer");
		musicPlayer.AddComponent(new AudioSource { clip = clip("music", 120.0f), loop = true, playOnAwake = true });
		musicPlayer.AddComponent(new musicPlayer());
		make("musicSpawner", 0.0f, 0.0f).AddComponent(new musicPlayerAlwaysAlive { musicPlayerObject = musicPlayer });

		if(scene == "menu" || scene == "levelselect"){
			buildMenu(scene);
		}
		else if(scene.StartsWith("scene")){
			buildBattle();
		}
	}

	static void buildMenu (string scene) {

		GameObject canvas = make("Canvas", 0.0f, 0.0f);
		canvas.AddComponent(new Renderer()).material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		canvas.AddComponent(new nowLoading());

		// Two-digit names: _01 to _05 on the menu and _01 to _16 on level select, which then adds
		// multiplayer for 17 in all.
		string[] buttons = Enumerable.Range(1, scene == "menu" ? 5 : 16).Select(i => "MenuButton_" + i.ToString("00")).ToArray();
		if(scene == "levelselect"){
			buttons = buttons.Append("multiplayer").ToArray();
		}
		for(int i = 0; i < buttons.Length; i++){
			// Four to a row: x = -9 + (i % 4) * 6 and z = 6 - (i / 4) * 3, using integer division.
			// So i = 6 sits at (3, 3) and i = 16 at (-9, -6). Boxes 5 by 2 set 6 and 3 apart don't
			// overlap.
			make(buttons[i], -9.0f + i % 4 * 6.0f, 6.0f - i / 4 * 3.0f, 5.0f, 2.0f).AddComponent(new Collider());
		}

		GameObject manager = make(scene + "Manager", 0.0f, 0.0f);
		manager.AddComponent(new AudioSource());
		if(scene == "menu"){
			manager.AddComponent(new menuManager { menuTapSfx = clip("menuTap", 0.3f), Canvas = canvas });
		}
		else{
			manager.AddComponent(new levelselectmanager { menuTapSfx = clip("menuTap", 0.3f), Canvas = canvas });
		}
	}

	/// <summary>
	/// One demo battle: a captured ground base and a captured aerial base against an outlander
	/// and an enemy, joined by routes.
	/// </summary>
	static void buildBattle () {

		// A 30 by 20 box at height 0 under everything. Bases sit at 0.5 and Raycast takes the
		// highest hit, so a tap on a base hits the base and a tap anywhere else hits this box.
		GameObject ground = make("Deactivator", 0.0f, 0.0f, 30.0f, 20.0f);
		ground.tag = "Deactivator";
		ground.AddComponent(new Collider());
		ground.AddComponent(new Renderer()).material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		ground.AddComponent(new resetMaterialColor());

		GameObject tank = troop("tank");
		GameObject plane = troop("plane");
		// nodeIDs 0 to 3 follow this order. Each nodesInReach mirrors the routes below, so node 0
		// reaches 1 and 2 but not 3.
		makeBase("homeBase", -8.0f, -4.0f, baseManager.baseSide.captured, baseManager.baseType.ground, 0, new[] {1, 2}, 20, tank);
		makeBase("airBase", -8.0f, 4.0f, baseManager.baseSide.captured, baseManager.baseType.aerial, 1, new[] {0}, 12, plane);
		makeBase("outlanderBase", 2.0f, -2.0f, baseManager.baseSide.outlander, baseManager.baseType.ground, 2, new[] {0, 3}, 6, tank);
		makeBase("enemyBase", 8.0f, 3.0f, baseManager.baseSide.enemy, baseManager.baseType.ground, 3, new[] {2}, 10, tank);

		// Each route is given once as x, z waypoint pairs, and troopMover walks it in either
		// direction.
		route(0, 1, false, -10.0f, -2.0f, -10.0f, 2.0f);
		route(2, 0, false, 0.0f, -3.0f, -4.0f, -4.0f);
		route(3, 2, true, 6.0f, 1.0f, 3.0f, 0.0f);

		make("sceneGraph", 0.0f, 0.0f).AddComponent(new sceneGraph());
		make("gameManager", 0.0f, 0.0f).AddComponent(new gameManager());
		GameObject circle = make("selectionCircle", -12.0f, 10.0f, 2.6f, 1.2f);
		GameObject touch = make("globalTouchManager", 0.0f, 0.0f);
		touch.AddComponent(new AudioSource());
		touch.AddComponent(new globalTouchManager { selectionCircle = circle });

		make("cloud", 10.0f, -6.0f).AddComponent(new CloudMover());
		make("scanLine", 0.0f, 7.5f).AddComponent(new ScanLineMover());
		GameObject siren = make("sirenPlane", 0.0f, 9.0f);
		siren.AddComponent(new Renderer());
		siren.AddComponent(new AudioSource());
		siren.AddComponent(new sirenPlaneManager { sirenSfx = clip("siren", 3.0f) });
		make("waveCircle", 8.0f, 3.0f).AddComponent(new waveCircleManager());
	}

	static GameObject troop (string name) {

		GameObject troop = Host.Prefab(name);
		troop.AddComponent(new AudioSource());
		troop.AddComponent(new troopMover());
		troop.AddComponent(new troopAudioManager { tauntArray = new[] {clip("taunt", 1.5f)}, defaultTankSfx = new[] {clip("tankEngine", 2.0f)}, defaultPlaneSfx = new[] {clip("planeEngine", 2.0f)} });
		return troop;
	}

	static void makeBase (string name, float x, float z, baseManager.baseSide side, baseManager.baseType type, int nodeID, int[] nodesInReach, int units, GameObject troop) {

		GameObject _base = make(name, x, z, 2.0f, 2.0f, 0.5f);
		_base.tag = "Base";
		_base.AddComponent(new Collider());
		_base.AddComponent(new baseManager { baseAlliance = side, baseAppliance = type, nodeID = nodeID, nodesInReach = nodesInReach, units = units, troop = troop });
	}

	/// <summary>
	/// A route from one node to another through the waypoints given as x, z pairs.
	/// </summary>
	static void route (int from, int to, bool reverseMode, params float[] xz) {

		// An odd last value is dropped by the integer division.
		Transform[] waypoints = new Transform[xz.Length / 2];
		for(int i = 0; i < waypoints.Length; i++){
			waypoints[i] = make("waypoint", xz[2 * i], xz[2 * i + 1], 1.0f, 1.0f, 0.5f).transform;
		}
		make("route" + from + "-" + to, 0.0f, 0.0f).AddComponent(new pathManager { fromNodeID = from, toNodeID = to, reverseMode = reverseMode, waypoints = waypoints });
	}

	static GameObject make (string name, float x, float z, float scaleX = 1.0f, float scaleZ = 1.0f, float y = 0.0f) {

		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(scaleX, 0.1f, scaleZ);
		return o;
	}

	static AudioClip clip (string name, float length) {

		return new AudioClip { name = name, length = length };
	}
}
