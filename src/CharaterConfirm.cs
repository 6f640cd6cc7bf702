using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharaterConfirm : MonoBehaviour {


	/// <summary>
	/// These fields are set in the Inspector and tie this button to a dancer and to the selection
	/// screen.
	/// </summary>
	public int characterIndex;
	public CharacterSelection characterSelectionObject;
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {

	}

	public void SelectCharacterToPlay()
	{
		characterSelectionObject.SelectCharacter (characterIndex);
	}
}
