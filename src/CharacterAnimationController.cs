using UnityEngine;

public class CharacterAnimationController : MonoBehaviour {
	
	/// <summary>
	/// Public so Unity serializes it; renaming drops Inspector-assigned references.
	/// </summary>
	public Animation[] CharacterAnimations;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
