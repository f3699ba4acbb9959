// The engine's scene data: scene 0 and the prefabs, wired as the editor would wire them. The art
// is not here: every sprite and texture is a blank placeholder named after its path.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// The engine calls builder whenever scene 0 is loaded, and Resources.Load finds prefabs only
	/// under the names registered here.
	/// </summary>
	public static void Register() {
		Application.builder = Scene0;
		Prefab("MainMenu", MainMenu);
		Prefab("LevelSelection", LevelSelection);
		Prefab("Helpdialog", Helpdialog);
		for (int n = 1; n <= 30; n++) {
			// A for loop shares one variable across all iterations, so each lambda gets its own
			// copy of the level number.
			int level = n;
			Prefab("Level" + n, () => Level(level));
		}
	}

	/// <summary>
	/// A prefab stores its builder, so each Instantiate builds a new tree of objects; registering a
	/// name again replaces the earlier entry.
	/// </summary>
	static void Prefab(string name, Func<GameObject> build) => Resources.prefabs[name] = new Prefab { name = name, build = build };

	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		// Parenting links the child into its parent's transform, so its position becomes relative
		// and it is active only while the parent is.
		g.transform.parent = parent?.transform;
		// An inactive object stays in GameObject.scene, but frames and Host.Find skip it until it
		// is activated.
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Each call gives a new placeholder sprite named after the path, so the tests compare sprite
	/// names, not sprite objects.
	/// </summary>
	static Sprite Art(string path) => Resources.Load(path, typeof(Sprite)) as Sprite;

	static Texture Picture(string name) => new Texture { name = name };

	/// <summary>
	/// The rectangle is in screen pixels, min corner then max corner, and GUITexture.HitTest checks
	/// taps against it.
	/// </summary>
	static GUITexture Area(GameObject g, float x1, float y1, float x2, float y2) {
		var area = g.AddComponent<GUITexture>();
		area.min = new Vector2(x1, y1);
		area.max = new Vector2(x2, y2);
		return area;
	}

	/// <summary>
	/// The object carries the given name, which is how Host's press command finds it.
	/// </summary>
	static void Button(string name, GameObject parent, Action onClick) => Make(name, parent).AddComponent<Button>().onClick = onClick;

	static Text Label(string name, GameObject parent, string text = "") {
		var label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Scene0() {
		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(-17.8f, -0.99f, -10);
		// The background is the camera's first child and snow its second, the order that the tests
		// read with GetChild.
		Make("background", camera).AddComponent<SpriteRenderer>().sprite = Art("bg0");
		// Snow starts inactive, so it shows only once some script turns it on.
		var snow = Make("snow", camera, false);
		for (int i = 1; i <= 2; i++) Make("flake" + i, snow).AddComponent<SpriteRenderer>().sprite = Art("snow");
		// On the next frame, Game_Controller's Start instantiates the MainMenu prefab.
		Make("Game_Controller").AddComponent<Game_Controller>();
	}

	static GameObject MainMenu() {
		var root = Make("MainMenu");
		var escape = root.AddComponent<Menu_Escape>();
		root.AddComponent<AudioSource>();
		var menu = root.AddComponent<Menu>();
		var mainMenu = Make("mainMenu", root);
		var race = Make("Race", mainMenu);
		Area(race, 540, 300, 740, 400);
		race.AddComponent<Race_Btn_Script>();
		// Race gets an empty link type and Rate gets "rate"; the Race area, 540..740 by 300..400,
		// is what the tests' tap 600 350 hits.
		Click(race, string.Empty);
		var rate = Make("Rate", mainMenu);
		Area(rate, 540, 150, 740, 250);
		Click(rate, "rate");
		// These four UI buttons run the Menu behaviour's methods and are reached with press race,
		// bike, about and exit.
		Button("race", mainMenu, menu.raceBtnScript);
		Button("bike", mainMenu, menu.bikeBtnScript);
		Button("about", mainMenu, menu.aboutBtnScript);
		Button("exit", mainMenu, menu.exitBtnScript);
		var bikeSelection = Make("bikeSelection", root, false);
		var mainMenuScript = bikeSelection.AddComponent<MainMenu_Script>();
		var select = bikeSelection.AddComponent<Select_Bike_>();
		var bikes = Enumerable.Range(1, 5).Select(i => Make("bike" + i, bikeSelection)).ToArray();
		// Sprite names run from nb0 to nb4: the digit in the object's name minus one, so bike3
		// gets '3' - '1' = 2, which is nb2.
		foreach (var bike in bikes) bike.AddComponent<SpriteRenderer>().sprite = Art("nb" + (bike.name[4] - '1'));
		(select.bike1, select.bike2, select.bike3, select.bike4, select.bike5) = (bikes[0], bikes[1], bikes[2], bikes[3], bikes[4]);
		var back = bikeSelection.AddComponent<Bike_Select_Script>();
		// aboutDialog and exitPanel start inactive, like bikeSelection; the assignments below give
		// several scripts these same panel objects.
		var aboutDialog = Make("aboutDialog", root, false);
		Label("about text", aboutDialog, "About");
		var exitPanel = Make("exitPanel", root, false);
		Label("exit text", exitPanel, "Exit?");
		(escape.aboutDialog, escape.exitPanel, escape.bikeSelection) = (aboutDialog, exitPanel, bikeSelection);
		(menu.mainMenu, menu.bikeSelection, menu.aboutDialog) = (mainMenu, bikeSelection, aboutDialog);
		(mainMenuScript.mainMenu, mainMenuScript.bikeSelection) = (mainMenu, bikeSelection);
		(back.mainMenu, back.bikeSelection) = (mainMenu, bikeSelection);
		return root;
	}

	static void Click(GameObject button, string linkType) {
		// Each clickable area gets its own sound, plus a normal scale of 1 and a pressed scale of
		// 0.9 in x and y for the click script to switch between.
		var click = button.AddComponent<Selection_Button_click>();
		button.AddComponent<AudioSource>();
		(click.normal, click.press, click.linkType) = (new Vector3(1, 1, 1), new Vector3(0.9f, 0.9f, 1), linkType);
	}

	static GameObject LevelSelection() {
		var root = Make("LevelSelection");
		var c = root.AddComponent<Category_Selection>();
		c.bikeSelection = Make("bikeSelection", root);
		c.categoryDialog = Make("categoryDialog", c.bikeSelection);
		// Buttons category1 to category6 call the six category methods in order.
		Action[] categories = { c.category1BtnScript, c.category2BtnScript, c.category3BtnScript, c.category4BtnScript, c.category5BtnScript, c.category6BtnScript };
		for (int i = 1; i <= 6; i++) Button("category" + i, c.categoryDialog, categories[i - 1]);
		// Locks exist only for categories 2 to 6, so lockImageForCategory[0] is the lock of
		// category 2; category 1 has none.
		c.lockImageForCategory = Enumerable.Range(2, 5).Select(i => Make("lock category" + i, c.categoryDialog)).ToArray();
		c.starCounterText = Enumerable.Range(1, 6).Select(i => Label("stars category" + i, c.categoryDialog)).ToArray();
		c.levelSelectDialog = Make("levelSelectDialog", c.bikeSelection, false);
		Action[] levels = { c.btn1Script, c.btn2Script, c.btn3Script, c.btn4Script, c.btn5Script };
		for (int i = 1; i <= 5; i++) Button("level" + i, c.levelSelectDialog, levels[i - 1]);
		// levelBtn holds the buttons of levels 2 to 5; Last takes the most recently made object
		// with that name.
		c.levelBtn = Enumerable.Range(2, 4).Select(i => GameObject.scene.Last(g => g.name == "level" + i)).ToArray();
		// As with the categories, index 0 is the lock of level 2, and level 1 has no lock.
		c.lockImageForLevel = Enumerable.Range(2, 4).Select(i => Make("lock level" + i, c.levelSelectDialog)).ToArray();
		c.levelBtnImage = Enumerable.Range(1, 5).Select(i => Make("image level" + i, c.levelSelectDialog)).ToArray();
		// Each level image gets three Star children with an Image component; the tests read their
		// sprites in this order.
		foreach (var image in c.levelBtnImage)
			for (int i = 0; i < 3; i++) Make("Star", image).AddComponent<Image>();
		(c.starOn, c.starOff) = (Art("starOn"), Art("starOff"));
		c.totStarText = Label("total", c.levelSelectDialog);
		c.placeName = Label("place", c.levelSelectDialog);
		Button("back", c.bikeSelection, c.backBtnScript);
		for (int n = 1; n <= 5; n++) {
			var button = Make("level button " + n, c.bikeSelection);
			// Button n spans x from 200n - 100 to 200n + 50, so button 1 covers 100..250 and
			// button 2 covers 300..450, both at y 100..200.
			Area(button, 200 * n - 100, 100, 200 * n + 50, 200);
			var script = button.AddComponent<Level_Selection_Script>();
			(script.normalImage, script.lockImage, script.enableTropy, script.disableTropy) = (Picture("button"), Picture("lock"), Picture("trophy on"), Picture("trophy off"));
			script.levelComp = root;
			// Children are made in this order: number, lock, then three trophies, which the tests
			// reach by GetChild and by Skip(2).
			var number = Make("number", button);
			number.AddComponent<GUIText>().text = "" + n;
			number.AddComponent<Level_Selection_Text>().text = number.GetComponent<GUIText>();
			Make("lock", button).AddComponent<GUITexture>().texture = script.lockImage;
			for (int i = 0; i < 3; i++) Make("trophy", button).AddComponent<GUITexture>().texture = script.disableTropy;
		}
		return root;
	}

	static GameObject Helpdialog() {
		var root = Make("Helpdialog");
		// The help picture covers the whole 1280 by 720 screen, so a tap anywhere hits it.
		Area(root, 0, 0, 1280, 720).texture = Picture("help");
		root.AddComponent<HelpDialog_Script>().value = string.Empty;
		return root;
	}

	static GameObject Level(int n) {
		var root = Make("Level" + n);
		// The camera limit grows by 10 per level: level 1 gets 110 and level 12 gets 220.
		root.AddComponent<Level_Script>().camLimit = 100 + 10 * n;
		// The root holds two audio sources; GetComponent returns the first one.
		root.AddComponent<AudioSource>();
		root.AddComponent<AudioSource>();
		var road = Make("road", root);
		// The tag lets Host's road command find this collider with FindGameObjectsWithTag.
		road.tag = "road";
		road.AddComponent<Collider2D>();
		var bike = Make("bike body", root);
		var rider = bike.AddComponent<Bike_Controller>();
		bike.AddComponent<Bike_Move>();
		bike.AddComponent<Rigidbody2D>();
		bike.AddComponent<SpriteRenderer>();
		rider.text = Make("flip text", bike).AddComponent<GUIText>();
		rider.playerObj = bike;
		var front = Make("front wheel", root);
		front.AddComponent<HingeJoint2D>();
		front.AddComponent<FrontWheel_Tire>();
		var back = Make("back wheel", root);
		back.AddComponent<HingeJoint2D>();
		back.AddComponent<BackWheel_Movement>();
		// The back collider is a child of the back wheel and holds Back_Collider_Script, which is
		// what Host's road command targets.
		var collider = Make("back collider", back);
		collider.AddComponent<Collider2D>();
		collider.AddComponent<Back_Collider_Script>();
		var hud = Make("HUD", root);
		var score = hud.AddComponent<Score_Size_Update>();
		hud.AddComponent<AudioSource>();
		(score.levelText, score.levelNo, score.bonusNo, score.timeText, score.timeValue) = (Label("level text", hud, "Level"), Label("level number", hud, "" + n), Label("bonus", hud, "0"), Label("time text", hud, "Time"), Label("time", hud));
		// Menu and Replay share the strip at y 620..720, with Menu at x 0..100 and Replay at
		// 100..200; the tests tap 50 650 and 150 650.
		Area(Make("Menu", root), 0, 620, 100, 720).gameObject.AddComponent<Menu_Script>();
		Area(Make("Replay", root), 100, 620, 200, 720).gameObject.AddComponent<Replay_Script>();
		var complete = Make("level complete", root);
		var comp = complete.AddComponent<Level_Comp_Script>();
		(comp.bestScoreFail, comp.bestScoreComp, comp.currScoreComp) = (Label("best (fail)", complete), Label("best", complete), Label("score", complete));
		// Three star images, filled later with the starOn and starOff sprites assigned below.
		comp.starImage = Enumerable.Range(1, 3).Select(i => Make("star" + i, complete).AddComponent<Image>()).ToArray();
		(comp.starOn, comp.starOff) = (Art("starOn"), Art("starOff"));
		var particles = Make("particles", root);
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<Partical_Script>();
		return root;
	}
}
