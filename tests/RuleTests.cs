/*
 * These tests check game rules through the JobTests helpers. Start takes optional key-value pairs,
 * Play runs scripted steps such as taps, presses, swipes, keys, tilts and waits, and Race enters a
 * numbered level. The assertions then read scene objects, StaticVariables and sprite names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static JobTests;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests {

	[Fact]
	public void Empty_save_keeps_every_lock_but_the_first_level_of_a_category() {
		Start();
		Play("tap 600 350");
		// The level list is emptied only after the menu is open, and the wait lets the screen
		// react to the empty value.
		PlayerPrefs.SetString("Level", "");
		Play("wait");
		Assert.NotNull(Host.Find("lock category2"));
		Play("press category1");
		Assert.NotNull(Host.Find("lock level2"));
		// Calling onClick directly skips any lock overlay, so the test can check that a locked
		// level opens no Helpdialog.
		GameObject.scene.Last(g => g.name == "level2").GetComponent<Button>().onClick();
		Assert.Null(Host.Find("Helpdialog"));
		Play("press level1");
		Assert.Equal(1, StaticVariables.levelNo);
	}

	[Fact]
	public void A_category_opens_only_on_its_own_first_level() {
		// With "1,16", category4 opens but category2 stays locked, so a later level in the list
		// does not open an earlier category.
		Start(("Level", "1,16"));
		Play("tap 600 350");
		Assert.NotNull(Host.Find("lock category2"));
		Assert.Null(Host.Find("lock category4"));
	}

	[Fact]
	public void Star_counts_other_than_1_to_3_show_none_or_leave_the_stars() {
		// Star1 is 5, outside 1 to 3, so level1 is expected to show three starOff sprites.
		Start(("Level", "1,2,3"), ("Star1", "5"), ("Star3", "3"));
		Play("tap 600 350", "press category1");
		Assert.Equal(new[] { "starOff", "starOff", "starOff" }, Stars("image level1"));
		StaticVariables.levelNo = 3;
		Object.Instantiate(Resources.Load("Helpdialog"));
		Play("wait", "tap 600 500");
		Assert.Equal(new[] { "starOn", "starOn", "starOn" }, new[] { "star1", "star2", "star3" }.Select(s => Shown<Image>(s).sprite.name));
		// Star3 goes to 1 and then to 0, with a wait after each. Three stars drop to one, and 0
		// then leaves that one star on.
		PlayerPrefs.SetInt("Star3", 1);
		Play("wait");
		PlayerPrefs.SetInt("Star3", 0);
		Play("wait");
		Assert.Equal(new[] { "starOn", "starOff", "starOff" }, new[] { "star1", "star2", "star3" }.Select(s => Shown<Image>(s).sprite.name));
	}

	[Fact]
	public void Snow_and_the_fifth_background_come_from_level_21() {
		Start();
		Race(21);
		Assert.Equal("bg4", Camera.main.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Camera.main.transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void Targets_stop_at_level_15() {
		Start();
		Race(15);
		// Level 15 sets the targets to 48 coins and 45 seconds, and level 16 must keep them.
		Assert.Equal((48, 45), (StaticVariables.totalCoin, StaticVariables.levelTime));
		Play("tap 50 650");
		Race(16);
		Assert.Equal((48, 45), (StaticVariables.totalCoin, StaticVariables.levelTime));
	}

	[Fact]
	public void Carousel_stops_at_its_ends_and_a_tap_does_not_move_it() {
		Start((StaticVariables.bikeKey, "4"));
		Play("press bike", "swipe 800 300 400", "wait 30");
		Assert.Equal(4, Select_Bike_.currentIndex);
		PlayerPrefs.SetInt(StaticVariables.bikeKey, 0);
		// At index 0, a swipe the other way and a plain tap must both leave the carousel where it
		// is.
		Play("key Escape", "press bike", "swipe 300 800 400", "tap 500 400", "wait 30");
		Assert.Equal(0, Select_Bike_.currentIndex);
	}

	[Fact]
	public void Arrows_turn_the_bike_on_a_computer_until_the_level_is_clear() {
		StaticVariables.level1DefluatValue();
		// A WindowsEditor platform is used instead of Start so that arrow keys steer the bike.
		Host.Start("WindowsEditor", null);
		Race(1);
		var body = Shown<Rigidbody2D>("bike body");
		float before = body.angularVelocity;
		Play("key LeftArrow 2");
		Assert.Equal(before + 101, body.angularVelocity);
		StaticVariables.isLevelClear = true;
		Play("key RightArrow 2");
		Assert.Equal(before + 101, body.angularVelocity);
	}

	[Fact]
	public void A_turn_back_without_the_half_turn_is_no_flip() {
		Start();
		Race(1);
		// Tilting one way for 10 steps and back for 14 never reaches a half turn, so the flip text
		// stays empty.
		Play("tilt 1", "wait 10", "tilt -1", "wait 14");
		Assert.Equal("", Shown<Bike_Controller>("bike body").text.text);
	}

	[Fact]
	public void Help_dialog_Escape_goes_back_to_levels_or_with_a_value_to_the_main_menu() {
		Start();
		Object.Instantiate(Resources.Load("Helpdialog"));
		Play("wait", "key Escape");
		Assert.Null(Host.Find("Helpdialog"));
		Assert.Same(Game_Controller.destoryMenu, Host.Find("LevelSelection"));
		(Object.Instantiate(Resources.Load("Helpdialog")) as GameObject).GetComponent<HelpDialog_Script>().value = "menu";
		Play("wait", "key Escape");
		Assert.Same(Game_Controller.destoryMenu, GameObject.scene.Last(g => g.name == "MainMenu"));
	}
}
