/*
 * Drives the game through Host, the example scenes and the stub engine, one behaviour per case,
 * and checks what the scripts leave on screen, in StaticVariables and in PlayerPrefs. Each case
 * first calls Start, which rebuilds scene 0 and seeds the saved values, and then Play, which feeds
 * it Host commands that are each followed by settling frames. Race is the shared way into a level:
 * tap the Race area, set the level number, then instantiate the help dialog and tap it away.
 * Counters such as AdManager.requests are static, so the tests compare them with their value
 * before the step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job of ../shared/jobs.md, through scene 0 and the prefabs of example/.</summary>
public class JobTests {

	/// <summary>Starts the game afresh, as the example does, with the given saved values.</summary>
	public static void Start(params (string key, string value)[] saved) {
		// Clears the race fields that the previous case left; Host.Start then clears the input,
		// PlayerPrefs and the scene.
		StaticVariables.level1DefluatValue();
		Host.Start("Android", null);
		// The values are written after Host.Start, which empties PlayerPrefs, yet before any menu
		// script's Start, which only runs in the first frame of the first Play.
		foreach (var (key, value) in saved) PlayerPrefs.SetString(key, value);
	}

	public static void Play(params string[] commands) {
		foreach (var command in commands) Host.Do(command);
	}

	/// <summary>Races from the main menu, then starts level n from its help dialog, as a level button does.</summary>
	public static void Race(int n) {
		// The point 600 350 lies inside the Race area, 540..740 by 300..400.
		Play("tap 600 350");
		StaticVariables.levelNo = n;
		// levelNo has to be set before the dialog starts; the wait lets it start, and the tap at
		// 600 500 falls inside its full-screen area.
		Object.Instantiate(Resources.Load("Helpdialog"));
		Play("wait", "tap 600 500");
	}

	/// <summary>
	/// Host.Find gives null for a missing or inactive object, so these helpers throw a
	/// NullReferenceException then.
	/// </summary>
	public static T Shown<T>(string name) => Host.Find(name).GetComponent<T>();

	/// <summary>
	/// Gives the sprite names of the image's Star children, in child order.
	/// </summary>
	public static string[] Stars(string image) => Host.Find(image).transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name).ToArray();

	[Fact]
	public void Start_shows_the_main_menu() {
		Start();
		Assert.Same(Game_Controller.destoryMenu, Host.Find("MainMenu"));
		Assert.NotNull(Host.Find("Race"));
	}

	[Fact]
	public void Race_opens_level_selection_after_an_ad_unless_a_dialog_shows() {
		Start();
		// The count after is expected to be two more than now, so the ad is asked for on both
		// taps, even the one the dialog flag blocks.
		int ads = AdManager.requests;
		StaticVariables.isDialogShow = true;
		Play("tap 600 350");
		Assert.Null(Host.Find("LevelSelection"));
		StaticVariables.isDialogShow = false;
		Play("tap 600 350");
		Assert.NotNull(Host.Find("LevelSelection"));
		Assert.Null(Host.Find("MainMenu"));
		Assert.Equal(ads + 2, AdManager.requests);
	}

	[Fact]
	public void Bike_choice_shows_the_saved_bike_and_a_swipe_saves_the_next() {
		Start((StaticVariables.bikeKey, "2"));
		Play("press bike");
		Assert.Equal(-2.43f, Camera.main.transform.position.x);
		Assert.Equal(-10f, Camera.main.transform.position.z);
		// A saved value of 2 enlarges bike3, the third bike, so the saved value counts from 0.
		Assert.Equal(1.2f, Host.Find("bike3").transform.localScale.x);
		// The swipe from 800 to 300 moves to the next bike; 30 frames, 0.6 s of game time, let the
		// camera's move settle in the range checked below.
		Play("swipe 800 300 400", "wait 30");
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables.bikeKey));
		Assert.InRange(Camera.main.transform.position.x, 5.54f, 5.84f);
		Assert.Equal(-10f, Camera.main.transform.position.z);
		Play("key Escape");
		Assert.NotNull(Host.Find("mainMenu"));
		Race(1);
		// After the swipe saved 3, the level's bike shows sprite nb3, named by the saved number.
		Assert.Equal("nb3", Shown<SpriteRenderer>("bike body").sprite.name);
	}

	[Fact]
	public void About_opens_its_dialog_Escape_the_exit_panel_and_exit_quits() {
		Start();
		Play("press about");
		Assert.NotNull(Host.Find("aboutDialog"));
		Play("key Escape");
		Assert.NotNull(Host.Find("exitPanel"));
		// The main menu's own sound plays once the exit panel is up.
		Assert.True(Shown<AudioSource>("MainMenu").isPlaying);
		Play("press exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void Categories_unlock_by_first_level_count_stars_and_open_their_levels() {
		// Level lists the levels reached, and 6 is the first level of category 2, so category 2
		// unlocks while 3 stays locked; Star1 3 plus Star2 2 give 5 of category 1's 15 stars.
		Start(("Level", "1,6"), ("Star1", "3"), ("Star2", "2"));
		Play("tap 600 350");
		Assert.Null(Host.Find("lock category2"));
		Assert.NotNull(Host.Find("lock category3"));
		Assert.Equal("5/15", Shown<Text>("stars category1").text);
		// Pressing a locked category opens no level dialog.
		Play("press category3");
		Assert.Null(Host.Find("levelSelectDialog"));
		int ads = AdManager.requests;
		Play("press category2");
		Assert.Equal("MEADOWS", Shown<Text>("place").text);
		// Opening a category asks for one ad.
		Assert.Equal(ads + 1, AdManager.requests);
		// The first back returns to the category dialog, and the second leaves for the main menu.
		Play("press back");
		Assert.NotNull(Host.Find("categoryDialog"));
		Play("press back");
		Assert.NotNull(Host.Find("MainMenu"));
	}

	[Fact]
	public void Levels_of_a_category_lock_show_stars_and_open_the_help_dialog() {
		// Level 1,2 unlocks levels 1 and 2 of category 1; stars of 3, 2 and 1 give the three image
		// rows and a total of 6.
		Start(("Level", "1,2"), ("Star1", "3"), ("Star2", "2"), ("Star3", "1"));
		Play("tap 600 350", "press category1");
		Assert.Null(Host.Find("lock level2"));
		Assert.NotNull(Host.Find("lock level3"));
		Assert.Equal(new[] { "starOn", "starOn", "starOn" }, Stars("image level1"));
		Assert.Equal(new[] { "starOn", "starOn", "starOff" }, Stars("image level2"));
		Assert.Equal(new[] { "starOn", "starOff", "starOff" }, Stars("image level3"));
		Assert.Equal("6", Shown<Text>("total").text);
		// Clicking the locked level 3 opens no help dialog.
		GameObject.scene.Last(g => g.name == "level3").GetComponent<Button>().onClick();
		Assert.Null(Host.Find("Helpdialog"));
		Play("press level2");
		Assert.Equal(2, StaticVariables.levelNo);
		Assert.NotNull(Host.Find("Helpdialog"));
		// Opening the help dialog leaves the level selection.
		Assert.Null(Host.Find("bikeSelection"));
	}

	[Fact]
	public void Legacy_level_buttons_save_level_1_lock_the_rest_show_trophies_and_open_help() {
		// Key "1" holds 2, so the first legacy button shows two trophies on and one off.
		Start(("1", "2"));
		Play("tap 600 350");
		Assert.Equal("1", PlayerPrefs.GetString("Level"));
		var first = Host.Find("level button 1").transform;
		Assert.Equal("1", first.GetChild(0).GetComponent<GUIText>().text);
		Assert.Equal(115, first.GetChild(0).GetComponent<GUIText>().fontSize);
		Assert.Equal(new[] { "trophy on", "trophy on", "trophy off" }, first.Cast<Transform>().Skip(2).Select(t => t.GetComponent<GUITexture>().texture.name));
		var second = Host.Find("level button 2").transform;
		Assert.Equal("", second.GetChild(0).GetComponent<GUIText>().text);
		Assert.True(second.GetChild(1).gameObject.activeSelf);
		// The point 350 150 falls on the locked button 2 (300..450), so nothing opens; 150 150
		// then hits button 1 (100..250).
		Play("tap 350 150");
		Assert.Null(Host.Find("Helpdialog"));
		Play("tap 150 150");
		Assert.Equal(1, StaticVariables.levelNo);
		Assert.NotNull(Host.Find("Helpdialog"));
		Assert.Null(Host.Find("LevelSelection"));
	}

	[Fact]
	public void Help_dialog_stops_time_and_its_release_starts_the_level() {
		Start();
		StaticVariables.levelNo = 12;
		Object.Instantiate(Resources.Load("Helpdialog"));
		Play("wait");
		// Time stands still while the help dialog shows, and the tap starts it again.
		Assert.Equal(0, Time.timeScale);
		Play("tap 600 500");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("bg2", Camera.main.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Camera.main.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal("s", StaticVariables.isSpeed);
		Assert.Same(StaticVariables.levelObject, Host.Find("Level12"));
		Assert.Null(Host.Find("Helpdialog"));
	}

	[Fact]
	public void Race_level_clears_particles_sets_targets_plays_idle_and_pauses() {
		Start();
		// An object tagged "Partical" from before must be gone once the level starts.
		new GameObject("old effect").tag = "Partical";
		Race(1);
		Assert.Null(Host.Find("old effect"));
		// Level 1 aims at 13 coins within 17 time units, and its camera end is Scenes' camLimit of
		// 100 + 10.
		Assert.Equal((13, 17, 110f), (StaticVariables.totalCoin, StaticVariables.levelTime, StaticVariables.cameraEndPoint));
		var idle = Shown<AudioSource>("Level1");
		// The idle sound plays while isBikeIdol is set and stops once isBikeBlast is set.
		StaticVariables.isBikeIdol = true;
		Play("wait");
		Assert.True(idle.isPlaying);
		StaticVariables.isBikeBlast = true;
		Play("wait");
		Assert.False(idle.isPlaying);
		// Escape during a race stops time and sets both pause flags.
		Play("key Escape");
		Assert.Equal((0f, true, true), (Time.timeScale, StaticVariables.pusDialog, StaticVariables.isPause));
	}

	[Fact]
	public void Ride_wheels_follow_isSpeed_tilt_turns_and_jump_waits_for_the_road() {
		Start();
		Race(1);
		var front = Shown<HingeJoint2D>("front wheel");
		var back = Shown<HingeJoint2D>("back wheel");
		// "t" drives both wheels at negative motor speeds with back torque 20, "f" at the same
		// speeds positive, and "s" stops the front wheel with breakTorque as its torque.
		StaticVariables.isSpeed = "t";
		Play("wait");
		Assert.Equal((-800 * Mathf.PI, -1000 * Mathf.PI, 20f), (front.motor.motorSpeed, back.motor.motorSpeed, back.motor.maxMotorTorque));
		StaticVariables.isSpeed = "f";
		Play("wait");
		Assert.Equal((800 * Mathf.PI, 1000 * Mathf.PI), (front.motor.motorSpeed, back.motor.motorSpeed));
		StaticVariables.isSpeed = "s";
		Play("wait");
		Assert.Equal((0f, StaticVariables.breakTorque), (front.motor.motorSpeed, front.motor.maxMotorTorque));
		var body = Shown<Rigidbody2D>("bike body");
		Assert.Same(body.transform, StaticVariables.camFellowBody);
		// The tilt command and its two settling frames leave the body spinning at -175.
		Play("tilt 0.5");
		Assert.Equal(-175, body.angularVelocity);
		// A jump is checked while still grounded from the start, and the second adds nothing in
		// the air; after the road command, a jump adds 1100 again.
		Play("jump", "jump");
		Assert.Equal(1100, body.velocity.y);
		Play("road", "jump");
		Assert.Equal(2200, body.velocity.y);
	}

	[Fact]
	public void Flips_score_a_growing_text_that_clears() {
		Start();
		Race(1);
		var text = Shown<Bike_Controller>("bike body").text;
		var seen = new System.Collections.Generic.List<string>();
		float biggest = 0, highest = 0;
		// A full tilt over 200 frames, 4 s of game time, rolls the bike through flips; the text
		// repeats are collapsed before the first five are compared.
		Play("tilt 1");
		for (int i = 0; i < 200; i++) {
			Engine.Frame();
			if (seen.LastOrDefault() != text.text) seen.Add(text.text);
			(biggest, highest) = (System.Math.Max(biggest, text.fontSize), System.Math.Max(highest, text.transform.localPosition.y));
		}
		Assert.Equal(new[] { "", "+100 For Flip", "+200 For Flip", "", "+300 For Flip" }, seen.Take(5));
		Assert.Equal(70f, biggest);
		Assert.InRange(highest, 4f, 4.5f);
		// With the tilt back at 0, 100 frames clear the text and bring it back to y 0.
		Play("tilt 0", "wait 100");
		Assert.Equal(("", 0f), (text.text, text.transform.localPosition.y));
	}

	[Fact]
	public void HUD_sizes_its_texts_plays_and_stops_once_the_bike_moves() {
		Start();
		Race(1);
		// The HUD's sound is playing at the start; setting isBikeMove stops it, and the flag
		// itself is cleared again.
		Assert.Equal(25, Shown<Text>("level text").fontSize);
		var sound = Shown<AudioSource>("HUD");
		Assert.True(sound.isPlaying);
		StaticVariables.isBikeMove = true;
		Play("wait");
		Assert.False(sound.isPlaying);
		Assert.False(StaticVariables.isBikeMove);
	}

	[Fact]
	public void Level_complete_shows_best_score_and_stars() {
		// Level 3 reads its values from Best3, Current3 and Star3.
		Start(("Best3", "120"), ("Current3", "90"), ("Star3", "2"));
		Race(3);
		Assert.Equal(("Best:120", "Score:90"), (Shown<Text>("best").text, Shown<Text>("score").text));
		Assert.Equal(new[] { "starOn", "starOn", "starOff" }, new[] { "star1", "star2", "star3" }.Select(s => Shown<Image>(s).sprite.name));
	}

	[Fact]
	public void Replay_resets_the_race_and_loads_the_level_anew() {
		Start();
		Race(2);
		var old = StaticVariables.levelObject;
		StaticVariables.isPause = true;
		Camera.main.transform.position = new Vector3(40, 0, -10);
		// The point 150 650 lies in the Replay area; the camera's return to -17.8, where scene 0
		// places it, shows the scene was built anew.
		Play("tap 150 650");
		Assert.False(StaticVariables.isPause);
		Assert.Equal(-17.8f, Camera.main.transform.position.x);
		Assert.NotSame(old, StaticVariables.levelObject);
		Assert.Same(StaticVariables.levelObject, Host.Find("Level2"));
	}

	[Fact]
	public void Menu_button_leaves_the_race_for_the_main_menu() {
		Start();
		Race(1);
		// The point 50 650 lies in the Menu area.
		Play("tap 50 650");
		Assert.Null(Host.Find("Level1"));
		Assert.Same(Game_Controller.destoryMenu, Host.Find("MainMenu"));
	}

	[Fact]
	public void Buttons_shrink_while_pressed_click_once_and_Rate_opens_the_store() {
		Start();
		var rate = Host.Find("Rate");
		// Touches are set by hand and the frames run directly, so the pressed state can be checked
		// between the Began and Ended frames, which a tap would both run before any assertion.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(600, 200) } };
		var output = new StringWriter();
		// Debug.Log writes to the console, so capturing it lets the test count the URL openings.
		System.Console.SetOut(output);
		Engine.Frame();
		Assert.Equal(0.9f, rate.transform.localScale.x);
		Assert.True(rate.GetComponent<AudioSource>().isPlaying);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(600, 200) } };
		Engine.Frame();
		Input.touches = new Touch[0];
		Assert.Equal(1f, rate.transform.localScale.x);
		// Exactly one line opens the store link, so a press and release opens it only once.
		Assert.Single(output.ToString().Split('\n'), l => l.Contains("open URL market://details?id="));
	}

	[Fact]
	public void Particles_draw_at_order_8() {
		Start();
		Race(1);
		Assert.Equal(8, Shown<Renderer>("particles").sortingOrder);
	}
}
