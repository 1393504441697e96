// The host's part, what Unity's scenes and player loop do for the game: it builds the scene that LoadScene
// asks for (1 menu, 2 hunt, 3 survival) as the game's scenes hold it, opens scene 1, then reads typed lines,
// the player's hands, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Game {
	/// <summary>
	/// Cleared on every scene load, so it holds only the open scene's panels; screen lists the
	/// active ones and marks with * those whose Animator is enabled.
	/// </summary>
	static readonly List<GameObject> shown = new ();	// the panels and screens the screen print lists

	static Game () {
		// Registered once in the static constructor, which runs before Game is first used, so the
		// handler is in place before open's LoadScene takes effect.
		SceneManager.sceneLoaded += (scene, mode) => {
			shown.Clear ();
			if (scene.buildIndex == 1) {
				menu ();
			} else {
				// Scene 2 builds hunt(1) and scene 3 builds hunt(2), so GameGUI.levelnum is 1 for
				// a hunt and 2 for survival.
				hunt (scene.buildIndex - 1);
			}
		};
	}

	public static void Main () {
		open ();
		Console.WriteLine (screen ());
		for (string line; (line = Console.ReadLine ()) != null;) {
			Console.WriteLine (run (line));
		}
	}

	public static void open () {
		SceneManager.LoadScene (1);
		// LoadScene only queues index 1; the end of the first frame builds and wakes the scene,
		// and the second frame runs Start and Update.
		Engine.play (2 * Engine.step);
	}

	public static string run (string line) {
		// An empty line leaves word empty, so word [0] throws and the line answers "can't: …"
		// instead of ending the loop.
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (word [0] == "wait") {
				Engine.play (float.Parse (word [1]));
			} else {
				if (word [0] == "key") {
					Input.press (Enum.Parse<KeyCode> (word [1]));
				} else if (word [0] == "aim") {
					// GameObject.Find skips inactive objects, and only the hunt scenes make a
					// Camera, so in the menu this throws and the catch reports it.
					Transform eye = GameObject.Find ("Camera").transform;
					eye.forward = (find (word [1]).transform.position - eye.position).normalized;
				} else {
					tap (word);
				}
				Engine.play (2 * Engine.step);	// a loaded scene starts in the second frame
			}
		} catch (Exception e) {
			// Methods called through reflection wrap their exceptions, so InnerException gives the
			// script's own message.
			return "can't: " + (e.InnerException ?? e).Message;
		}
		return screen ();
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, so hidden panels can be passed as
	/// arguments.
	/// </summary>
	static GameObject find (string name) => GameObject.all.Find (g => g.name == name) ?? throw new Exception ("no object " + name);

	/// <summary>
	/// word [0] names an object, word [1] a public method of its first MonoBehaviour, and word [2],
	/// if the method takes a parameter, its argument. "ScreenTracer nextscreen Levels" passes the
	/// Levels object, and "Store BuyConsumable 1" converts "1" to the parameter's type. A method
	/// with a parameter but no word [2] throws, which run catches.
	/// </summary>
	static void tap (string[] word) {
		MonoBehaviour script = find (word [0]).GetComponent<MonoBehaviour> ();
		var method = script.GetType ().GetMethod (word [1]) ?? throw new Exception ("no button " + word [1]);
		Type arg = method.GetParameters ().FirstOrDefault ()?.ParameterType;
		method.Invoke (script, arg == null ? null : new [] { arg == typeof (GameObject) ? find (word [2]) : Convert.ChangeType (word [2], arg) });
	}

	/// <summary>
	/// Example: a fillAmount of 0.456 prints as 46%; a Text prints its string after the object's
	/// name.
	/// </summary>
	public static string screen () {
		string s = "scene " + SceneManager.GetActiveScene ().buildIndex + ":";
		foreach (GameObject g in shown.Where (g => g.activeInHierarchy)) {
			s += " " + g.name + (g.GetComponent<Animator> ()?.enabled == true ? "*" : "");
		}
		foreach (GameObject g in GameObject.all.Where (g => g.activeInHierarchy)) {
			if (g.GetComponent<Text> ()) {
				s += "\n  " + g.name + ": " + g.GetComponent<Text> ().text;
			} else if (g.GetComponent<Image> ()) {
				s += "\n  " + g.name + ": " + Math.Round (g.GetComponent<Image> ().fillAmount * 100) + "%";
			}
		}
		return s;
	}

	/// <summary>
	/// The parent is set before SetActive so that activeInHierarchy already sees it. Objects made
	/// while sceneLoaded runs are woken afterwards by the scene load, root by root.
	/// </summary>
	static GameObject obj (string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name) { parent = parent };
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Panels start hidden unless asked, and are the only objects the screen header lists.
	/// </summary>
	static GameObject panel (string name, GameObject parent = null, bool active = false) {
		GameObject g = obj (name, parent, active);
		shown.Add (g);
		return g;
	}

	static Text text (string name, GameObject parent = null) => obj (name, parent).AddComponent<Text> ();

	static AnimationClip clip (string name, float length) => new AnimationClip { name = name, length = length };

	static Transform at (string name, float x, float z) {
		Transform t = obj (name).transform;
		t.position = new Vector3 (x, 0, z);
		return t;
	}

	static void menu () {
		// Main is the only panel shown at first; the tracer starts on it, so nextscreen hides Main
		// first.
		GameObject main = panel ("Main", null, true), levels = panel ("Levels"), guns = panel ("Guns");
		GameObject lowcoin = panel ("LowCoin"), rate = panel ("RateUs");
		ScreenTracer tracer = obj ("ScreenTracer").AddComponent<ScreenTracer> ();
		tracer.currentscreen = main;
		Text coins = text ("Coins");
		Map map = obj ("Map", levels).AddComponent<Map> ();
		// Locked markers start visible and Level panels hidden, with their Animators off, one pair
		// per each of the 12 levels.
		map.lockmap = Enumerable.Range (1, 12).Select (i => obj ("Locked" + i, levels)).ToArray ();
		map.unlockmap = Enumerable.Range (1, 12).Select (i => panel ("Level" + i, levels)).ToArray ();
		foreach (GameObject level in map.unlockmap) {
			level.AddComponent<Animator> ().enabled = false;
		}
		GunSelection gun1 = gunselection (1, guns, coins, lowcoin, tracer), gun2 = gunselection (2, guns, coins, lowcoin, tracer);
		// Each GunSelection is given the other's object.
		gun1.othergun = gun2.gameObject;
		gun2.othergun = gun1.gameObject;
		InappPurchase store = obj ("Store").AddComponent<InappPurchase> ();
		store.product_ids = new [] { "coins_1000", "coins_5000" };
		store.amount = new [] { 1000, 5000 };
		obj ("Leaderboard").AddComponent<Leaderboard> ().leaderboard_id = "best_hunters";
		Menu m = obj ("Menu").AddComponent<Menu> ();
		m.coinstext = coins;
		m.ratepanel = rate;
		m.mapscreen = levels;
		m.screentracer = tracer;
		// Level tables by index i: time 90 + 15i, lions 3 + i, and health 20 + 10·(i / 3) with
		// integer division. So indices 0–2 get health 20 and 9–11 get 50, and index 11 gets 255
		// seconds and 14 lions.
		m.leveltime = Enumerable.Range (0, 12).Select (i => 90 + 15 * i).ToArray ();
		m.levellions = Enumerable.Range (0, 12).Select (i => 3 + i).ToArray ();
		m.levelhealth = Enumerable.Range (0, 12).Select (i => 20f + 10 * (i / 3)).ToArray ();
	}

	/// <summary>
	/// Gun 1 starts unlocked at price 0 with power 10 and minusval 1. Gun 2 starts locked at price
	/// 1000 with power 30 and minusval 3. Both use the five upgrade prices 100 to 500.
	/// </summary>
	static GunSelection gunselection (int n, GameObject guns, Text coins, GameObject lowcoin, ScreenTracer tracer) {
		string name = "Gun" + n;
		GunSelection s = obj (name, guns).AddComponent<GunSelection> ();
		s.gunlockpref = name;
		s.gunlockinitialval = n == 1 ? 1 : 0;
		s.unlockprice = 1000 * (n - 1);
		s.gunpowerpref = name + "Power";
		s.initialpowerval = 20 * n - 10;
		s.minusval = 2 * n - 1;
		s.selectedgunindex = n - 1;
		s.lockgun = panel (name + "Locked", s.gameObject);
		s.unlockgun = panel (name + "Open", s.gameObject);
		s.powerdull = Enumerable.Range (1, 5).Select (i => obj (name + "Dull" + i, s.unlockgun)).ToArray ();
		// The five fill marks start hidden and the dull marks shown; the upgrade button, price
		// text, equip button and tick start shown.
		s.powerfill = Enumerable.Range (1, 5).Select (i => obj (name + "Fill" + i, s.unlockgun, false)).ToArray ();
		s.updateprice = new [] { 100, 200, 300, 400, 500 };
		s.updatebtn = panel (name + "Upgrade", s.unlockgun, true);
		s.updatepricetext = text (name + "Price", s.unlockgun);
		s.priceobj = s.updatepricetext.gameObject;
		s.equipbtn = panel (name + "Equip", s.unlockgun, true);
		s.tickicon = panel (name + "Equipped", s.unlockgun, true);
		s.coinstext = coins;
		s.lowcoinpanel = lowcoin;
		s.screentracer = tracer;
		return s;
	}

	/// <summary>
	/// levelnum 1 is a hunt and 2 is survival; the health bar is active only in survival.
	/// </summary>
	static void hunt (int levelnum) {
		GameGUI gui = obj ("GameGUI").AddComponent<GameGUI> ();
		gui.levelnum = levelnum;
		gui.gameplaypanel = panel ("Gameplay", null, true);
		gui.timetext = text ("Time", gui.gameplaypanel);
		gui.targettext = text ("Target", gui.gameplaypanel);
		gui.healthbar = obj ("Health", gui.gameplaypanel, levelnum == 2).AddComponent<Image> ();
		gui.gamepausepanel = panel ("Pause");
		gui.gameoverpanel = panel ("GameOver");
		gui.gamecompletepanel = panel ("Complete");
		gui.survivalpanel = panel ("SurvivalUnlocked");
		gui.statespanel = panel ("Stats");
		gui.lionstatetext = text ("Lions", gui.statespanel);
		gui.scorestatetext = text ("Score", gui.statespanel);
		gui.coinstatetext = text ("CoinsWon", gui.statespanel);
		Camera eye = obj ("Camera").AddComponent<Camera> ();
		GameObject scope = panel ("Scope");
		GunManager guns = obj ("GunManager").AddComponent<GunManager> ();
		guns.gun1 = gun ("Gun1", eye, scope);
		guns.gun2 = gun ("Gun2", eye, scope);
		LionManager herd = obj ("LionManager").AddComponent<LionManager> ();
		herd.totallions = 4;
		// The patrol points form a rectangle at x ±20, z 30 to 50; the spawns lie at z 40 with x
		// −45, −15, 15 and 45.
		Transform[] points = { at ("Point1", -20, 30), at ("Point2", 20, 30), at ("Point3", 20, 50), at ("Point4", -20, 50) };
		herd.spawnposition = Enumerable.Range (0, 4).Select (i => at ("Spawn" + (i + 1), 30 * i - 45, 40)).ToArray ();
		herd.lions = Enumerable.Range (0, 4).Select (i => lion (i, points, eye.transform)).ToArray ();
	}

	static GameObject gun (string name, Camera eye, GameObject scope) {
		// Both guns start inactive.
		GameObject g = obj (name, null, false);
		g.AddComponent<Animation> ();
		g.AddComponent<AudioSource> ();
		Gun gun = g.AddComponent<Gun> ();
		gun.camera = eye;
		gun.zoomimage = scope;
		gun.fireanim = clip ("fire", 0.3f);
		gun.reloadanim = clip ("reload", 1);
		return g;
	}

	static GameObject lion (int i, Transform[] points, Transform player) {
		GameObject g = obj ("Lion" + (i + 1), null, false);
		g.tag = "Lion";
		// Radius 1.5 is the sphere Physics.Raycast tests aimed shots against.
		g.AddComponent<Collider> ().radius = 1.5f;
		g.AddComponent<Animation> ();
		g.AddComponent<NavMeshAgent> ();
		Lion l = g.AddComponent<Lion> ();
		l.points = points;
		l.target = player;
		// spawnindex i pairs Lion(i+1) with Spawn(i+1).
		l.spawnindex = i;
		l.totalhealth = 40;
		l.deathanim = clip ("death", 1.5f);
		l.damageanim = clip ("damage", 0.5f);
		l.walkanim = clip ("walk", 1);
		l.runanim = clip ("run", 1);
		l.attackanim = clip ("attack", 1);
		return g;
	}
}
