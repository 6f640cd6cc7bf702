/*
 * Loads the character selection scene on request, stores character 0 as owned in PlayerPrefs at
 * start, and can switch a canvas to screen-space overlay while turning off the object that holds
 * its camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterInstantiater : MonoBehaviour {

	public static CharacterInstantiater characterInstantiaterReference;
	public GameObject[] Girls;
	public int selectedCharacterIndex ;
	public Canvas canvasObject;
	public GameObject canvasCamera;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("Character0", 1);
	}
	public void OpenCharacterSelectionScene()
	{
		SceneManager.LoadScene ("CharacterSelectionScene");
	}
	public void AdjustCanvasAndCamera()
	{
		canvasObject.renderMode = RenderMode.ScreenSpaceOverlay;
		canvasCamera.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
