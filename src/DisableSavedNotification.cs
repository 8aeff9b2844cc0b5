using UnityEngine;

public class DisableSavedNotification : MonoBehaviour 
{
	void Update ()
	{
		// Runs every frame while open, so many TurnOff calls get queued; each fires 2.5 seconds
		// after it was queued.
		if(GetComponent<Animator>().GetBool("IsOpen"))
		{
			Invoke("TurnOff", 2.5f);
		}
	}

	void TurnOff()
	{
		MenuManager.instance.PlayStopInAnimation(GetComponent<Animator>());
	}
}
