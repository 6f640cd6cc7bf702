using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job, through the scene that the example builds, then the rules and branches the jobs rest on.
public class JobTests {
	/// <summary>
	/// DeleteAll comes first so that prefs set by an earlier test do not leak into this one.
	/// Screen.width is not reset, only the height.
	/// </summary>
	static Example Open (int coins = 0, int height = 1920) {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("TotalCoins", coins);
		Screen.height = height;
		return new Example ();
	}

	// Clicks as the example passes them on, then what the screen shows.
	static string Show (Example example, params string[] clicks) {
		// Each click also runs one 0.1 s frame, so a lock that lasts a tenth of a second is over
		// before the next click.
		foreach (var click in clicks)
			example.Click (click);
		return example.Show ();
	}

	// What the scripts and plugins write while the action runs.
	static string Output (Action action) {
		// Console.Out is put back in the finally block, so a throwing action does not swallow the
		// output of later tests.
		var old = Console.Out;
		var writer = new StringWriter ();
		Console.SetOut (writer);
		try { action (); } finally { Console.SetOut (old); }
		return writer.ToString ();
	}

	[Fact]
	public void Opening_the_screen_shows_the_coins_the_names_and_dancer_0 () {
		Open (1234);
		// The pref is set after Open's build, and a second Example is built inside Output so that
		// the banner line is caught. The test expects the opening to reset the pref to 0.
		PlayerPrefs.SetInt ("isCharacterInfoOpened", 1);
		Example example = null;
		Assert.Contains ("banner shown", Output (() => example = new Example ()));
		Assert.Equal ("coins=1234 page=selection x=0 prev=off next=on dancer0=free clip=Idle shown=on info=off scale=1 canvas=ScreenSpaceCamera camera=on", example.Show ());
		Assert.Equal ("Gracie Mathew Caroline Philip Arianny", string.Join (" ", example.selection.CharacterNameText.Select (text => text.text)));
		Assert.Equal (0, PlayerPrefs.GetInt ("isCharacterInfoOpened"));
	}

	[Fact]
	public void A_tablet_height_shrinks_the_scroll_view_and_a_phone_height_does_not () {
		// 2048 gives 0.85 and 1920 gives 1. The trailing space keeps "scale=1" from matching a
		// longer number that starts with 1.
		Assert.Contains ("scale=0.85", Open (0, 2048).Show ());
		Assert.Contains ("scale=1 ", Open (0, 1920).Show ());
	}

	[Fact]
	public void The_arrows_move_the_strip_and_lock_for_a_tenth_of_a_second () {
		var example = Open ();
		var buttons = example.selection.characterChangeButtons;
		// The call is made without a frame, so both arrows can be seen locked before any time
		// passes. One 0.1 s frame then frees them.
		example.selection.NextCharacter ();
		Assert.False (buttons[0].interactable || buttons[1].interactable);
		Host.Frame (0.1f);
		Assert.Contains ("x=-600 prev=on next=on dancer1=price:10000 clip=Idle", example.Show ());
		// Next then Previous gives -600 - 600 + 600, which leaves the strip at -600.
		Assert.Contains ("x=-600 prev=on next=on dancer1=price:10000", Show (example, "Selection NextCharacter", "Selection PreviousCharacter"));
	}

	[Fact]
	public void The_arrows_stop_at_dancers_0_and_4 () {
		var example = Open ();
		// Previous at dancer 0 leaves x at 0. Of the five Next clicks only four move, so x stops
		// at 4 × -600 = -2400.
		Assert.Contains ("x=0 prev=off next=on", Show (example, "Selection PreviousCharacter"));
		var next = Enumerable.Repeat ("Selection NextCharacter", 5).ToArray ();
		Assert.Contains ("x=-2400 prev=on next=off dancer4=price:30000", Show (example, next));
	}

	[Fact]
	public void Browsing_shows_an_owned_dancer_free_and_one_not_owned_with_its_price () {
		var example = Open ();
		// The ownership pref is set after the opening, so the test expects it to be read while
		// browsing.
		PlayerPrefs.SetInt ("Character2", 1);
		Assert.Contains ("dancer1=price:10000", Show (example, "Selection NextCharacter"));
		Assert.Contains ("dancer2=free", Show (example, "Selection NextCharacter"));
		Assert.Contains ("dancer0=free", Show (example, "Selection PreviousCharacter", "Selection PreviousCharacter"));
	}

	[Fact]
	public void Buying_with_exactly_enough_coins_takes_the_price_and_owns_the_bought_dancer () {
		// 15000 is dancer 2's price exactly, which leaves 0 coins. Two Next clicks give x=-1200,
		// so Show reports dancer 2.
		var example = Open (15000);
		example.Click ("Selection PurchaseCharacter 2");
		Assert.True (example.selection.CharacterFree[2].activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.StartsWith ("coins=0 page=selection x=-1200 prev=on next=on dancer2=free", Show (example, "Selection NextCharacter", "Selection NextCharacter"));
	}

	[Fact]
	public void Buying_without_enough_coins_changes_nothing_and_shows_the_alert () {
		// 14999 is one coin short of the 15000 price.
		var example = Open (14999);
		Assert.Contains ("[alert]", Output (() => example.Click ("Selection PurchaseCharacter 2")));
		Assert.Equal (14999, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.StartsWith ("coins=14999 page=selection x=-1200 prev=on next=on dancer2=price:15000", Show (example, "Selection NextCharacter", "Selection NextCharacter"));
	}

	[Fact]
	public void The_info_panel_shows_one_dancers_text_and_closes_again () {
		var example = Open ();
		var s = example.selection;
		example.Click ("Selection OpenInfoBG 2");
		// Only index 2 is on, and dancer 2 is hidden while its text shows.
		Assert.Equal ("0 0 1 0 0", string.Join (" ", s.InfoText.Select (text => text.activeSelf ? 1 : 0)));
		Assert.True (s.InfoBG.activeSelf && !s.CharacterAnimation[2].gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("isCharacterInfoOpened"));
		example.Click ("Selection CloseInfoBG");
		Assert.False (s.InfoBG.activeSelf || s.InfoText.Any (text => text.activeSelf));
		Assert.All (s.CharacterAnimation, dancer => Assert.True (dancer.gameObject.activeSelf && dancer.lastPlayed == "Idle"));
		Assert.Equal (0, PlayerPrefs.GetInt ("isCharacterInfoOpened"));
	}

	[Fact]
	public void Escape_closes_the_info_panel_only_when_it_is_open () {
		var example = Open ();
		// Escape with the panel closed leaves the dance clip playing. With the panel open it
		// closes the panel and brings the dancer back on Idle.
		Assert.Contains ("clip=dance", Show (example, "Selection PlayDanceAnimation 0", "Escape"));
		Assert.Contains ("clip=Idle shown=on info=off", Show (example, "Selection OpenInfoBG 0", "Escape"));
	}

	[Fact]
	public void A_dancer_dances_on_request () {
		Assert.Contains ("clip=dance", Show (Open (), "Selection PlayDanceAnimation 0"));
	}

	[Fact]
	public void A_confirm_button_chooses_its_dancer_and_shows_the_menu () {
		var example = Open ();
		// The click goes to the Confirm2 component, which was built with characterIndex 2.
		Assert.Contains ("page=menu", Show (example, "Confirm2 SelectCharacterToPlay"));
		Assert.True (example.selection.MenuPage.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedCharacterIndex"));
	}

	[Fact]
	public void Home_shows_the_menu () {
		var example = Open ();
		Assert.Contains ("page=menu", Show (example, "Selection HomeClicked"));
		Assert.True (example.selection.MenuPage.activeSelf);
	}

	[Fact]
	public void The_coin_text_shows_the_stored_coins () {
		var example = Open (5);
		// The prefs change after the opening, so the text follows only once UpdateTotalCoin runs.
		PlayerPrefs.SetInt ("TotalCoins", 777);
		Assert.StartsWith ("coins=777 ", Show (example, "Selection UpdateTotalCoin"));
	}

	[Fact]
	public void The_first_dancer_is_owned_after_the_start () {
		Open ();
		// Character0 is still 0 until the first frame runs Start.
		Assert.Equal (0, PlayerPrefs.GetInt ("Character0"));
		Host.Frame (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("Character0"));
	}

	[Fact]
	public void Opening_the_selection_scene_builds_it_anew_with_the_prefs_kept () {
		var example = Open (12000);
		// The purchase leaves 12000 - 10000 = 2000 coins. The scene load goes through
		// Host.loadScene, which builds a new Example, so the strip is back at x=0 while the prefs
		// stay.
		Show (example, "Selection NextCharacter", "Selection PurchaseCharacter 1", "Instantiater OpenCharacterSelectionScene");
		Assert.NotSame (example, Example.current);
		Assert.StartsWith ("coins=2000 page=selection x=0 ", Example.current.Show ());
		Assert.Equal (1, PlayerPrefs.GetInt ("Character1"));
	}

	[Fact]
	public void The_canvas_turns_to_overlay_and_its_camera_off () {
		// The canvas starts as ScreenSpaceCamera with its camera on, and AdjustCanvasAndCamera
		// must switch both.
		Assert.EndsWith ("canvas=ScreenSpaceOverlay camera=off", Show (Open (), "Instantiater AdjustCanvasAndCamera"));
	}
}
