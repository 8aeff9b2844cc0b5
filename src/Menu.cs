using UnityEngine;

/// <summary>
/// A screen of the game; IsOpen drives the "IsOpen" bool of its Animator, as every panel does.
/// </summary>
public class Menu : MonoBehaviour {

	public bool IsOpen {
		get { return GetComponent<Animator>().GetBool("IsOpen"); }
		set { GetComponent<Animator>().SetBool("IsOpen", value); }
	}
}
