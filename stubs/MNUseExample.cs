// Stand-in for the native-popup plugin's script: no device dialog, the alert it would show is written out.
using System;
using UnityEngine;

public class MNUseExample : MonoBehaviour {
	public void ShowAlertMessageForNotHaveEnoughDiamonds () {
		Console.WriteLine ("[alert] You don't have enough diamonds.");
	}
}
