// The start: plays the host's part that Unity plays in the game. It builds the scene "CharacterSelectionScene"
// in code, wired as the Inspector would, passes on clicks typed on standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Example {
	/// <summary>
	/// Each new Example replaces this, including one built by a scene reload. Main reads it on
	/// every line, so clicks after a reload reach the new scene.
	/// </summary>
	public static Example current;
	/// <summary>
	/// The keys are GameObject names ("Selection", "Instantiater", "Confirm0" to "Confirm4"),
	/// because AddComponent copies the object's name into the component. Click looks up the first
	/// word here.
	/// </summary>
	public readonly Dictionary<string, MonoBehaviour> targets = new Dictionary<string, MonoBehaviour> ();
	public readonly CharacterSelection selection;
	public readonly CharacterInstantiater instantiater;

	public static void Main (string[] args) {
		// With no argument the coins are 0. Width and height are set only when both are given.
		PlayerPrefs.SetInt ("TotalCoins", args.Length > 0 ? int.Parse (args[0]) : 0);
		if (args.Length > 2) {
			Screen.width = int.Parse (args[1]);
			Screen.height = int.Parse (args[2]);
		}
		new Example ();
		Console.WriteLine (current.Show ());
		string line;
		// Each input line is one frame, and the loop ends at the end of input.
		while ((line = Console.ReadLine ()) != null) {
			current.Click (line);
			Console.WriteLine (current.Show ());
		}
	}

	public Example () {
		// Clear drops the old scene's scripts and pending Invokes so they get no more frames.
		// PlayerPrefs are kept.
		Host.Clear ();
		// Only this scene name rebuilds, and any other name is ignored.
		Host.loadScene = sceneName => {
			if (sceneName == "CharacterSelectionScene")
				new Example ();
		};
		current = this;
		// The page starts inactive, so CharacterSelection's OnEnable does not run inside
		// AddComponent but waits for SetActive(true) at the end, after every field is wired.
		var page = new GameObject ("Selection", false);
		selection = page.AddComponent<CharacterSelection> ();
		selection.CharacterSelectionPage = page;
		selection.MenuPage = new GameObject ("Menu", false);
		selection.Scrollview = new GameObject ("Scrollview");
		selection.GirlParant = new GameObject ("GirlParant");
		selection.InfoBG = new GameObject ("InfoBG", false);
		selection.LightObject = new GameObject ("Light");
		// Index 0 is the previous arrow and 1 is the next arrow, the order Show reads them in.
		selection.characterChangeButtons = new[] { Make<Button> ("Previous"), Make<Button> ("Next") };
		selection.TotalCoinText = Make<Text> ("TotalCoin");
		selection.PurchaseCoinText = Make<Text> ("PurchaseCoin");
		selection.PurchaseCoinButton = Make<Button> ("PurchaseCoinButton");
		selection.SelectCharacterButton = Make<Button> ("SelectCharacterButton");
		selection.hMNUseExample = Make<MNUseExample> ("Alert");
		selection.CharacterAnimation = new Animation[5];
		selection.CharacterwithPrize = new GameObject[5];
		selection.CharacterFree = new GameObject[5];
		selection.InfoText = new GameObject[5];
		selection.CharacterNameText = new Text[5];
		selection.CharacterValueText = new Text[5];
		for (int i = 0; i < 5; i++) {
			selection.CharacterAnimation[i] = Make<Animation> ("Dancer" + i);
			selection.CharacterwithPrize[i] = new GameObject ("Price" + i);
			selection.CharacterFree[i] = new GameObject ("Free" + i, false);
			selection.InfoText[i] = new GameObject ("Info" + i, false);
			selection.CharacterNameText[i] = Make<Text> ("Name" + i);
			selection.CharacterValueText[i] = Make<Text> ("Value" + i);
			// Make's object is active, so OnEnable runs inside AddComponent before the index and
			// selection below are set.
			var confirm = Make<CharaterConfirm> ("Confirm" + i);
			confirm.characterIndex = i;
			confirm.characterSelectionObject = selection;
			targets[confirm.name] = confirm;
		}
		instantiater = Make<CharacterInstantiater> ("Instantiater");
		instantiater.Girls = Array.ConvertAll (selection.CharacterAnimation, dancer => dancer.gameObject);
		instantiater.canvasObject = Make<Canvas> ("Canvas");
		instantiater.canvasObject.renderMode = RenderMode.ScreenSpaceCamera;
		instantiater.canvasCamera = new GameObject ("Camera");
		targets[page.name] = selection;
		targets[instantiater.name] = instantiater;
		page.SetActive (true);
	}

	static T Make<T> (string name) where T : Component, new() {
		return new GameObject (name).AddComponent<T> ();
	}

	// One frame: the click as a button's OnClick sends it (or the Escape key), Update, then 0.1 s passes.
	public void Click (string line) {
		// "Selection PurchaseCharacter 2" looks up PurchaseCharacter(int) and invokes it with 2.
		// Two words look up a public method with no parameters. "Escape" is one word, so it never
		// matches a method and is checked first.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		MonoBehaviour target = null;
		var method = words.Length > 1 && targets.TryGetValue (words[0], out target)
			? target.GetType ().GetMethod (words[1], words.Length > 2 ? new[] { typeof (int) } : Type.EmptyTypes) : null;
		if (line == "Escape")
			Host.PressKey (KeyCode.Escape);
		else if (method != null)
			method.Invoke (target, words.Length > 2 ? new object[] { int.Parse (words[2]) } : null);
		else
			Console.WriteLine ("unknown click: " + line);
		// The frame runs even after an unknown click.
		Host.Frame (0.1f);
	}

	public string Show () {
		var s = selection;
		// The strip moves 600 per dancer, so x=-1200 gives i=2. Info reports the first active
		// text's index, or -1 if none is on while the panel shows.
		int x = (int) s.GirlParant.GetComponent<RectTransform> ().anchoredPosition.x, i = -x / 600;
		return "coins=" + s.TotalCoinText.text + " page=" + (s.CharacterSelectionPage.activeSelf ? "selection" : "menu")
			+ " x=" + x + " prev=" + OnOff (s.characterChangeButtons[0].interactable) + " next=" + OnOff (s.characterChangeButtons[1].interactable)
			+ " dancer" + i + "=" + (s.CharacterFree[i].activeSelf ? "free" : "price:" + s.CharacterValueText[i].text)
			+ " clip=" + s.CharacterAnimation[i].lastPlayed + " shown=" + OnOff (s.CharacterAnimation[i].gameObject.activeSelf)
			+ " info=" + (s.InfoBG.activeSelf ? Array.FindIndex (s.InfoText, text => text.activeSelf).ToString () : "off")
			+ " scale=" + s.Scrollview.GetComponent<Transform> ().localScale.x
			+ " canvas=" + instantiater.canvasObject.renderMode + " camera=" + OnOff (instantiater.canvasCamera.activeSelf);
	}

	static string OnOff (bool on) {
		return on ? "on" : "off";
	}
}
