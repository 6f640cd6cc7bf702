// Stand-in for the ad plugin's script: no ad network is reached, the banner is only written out.
using System;

public class GoogleMobileAdsDemoScript {
	public static GoogleMobileAdsDemoScript adInstance = new GoogleMobileAdsDemoScript ();

	public void ShowBanner () {
		Console.WriteLine ("[ad] banner shown");
	}
}
