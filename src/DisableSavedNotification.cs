using UnityEngine;

public class DisableSavedNotification : MonoBehaviour 
{
	void Update ()
	{
		// Runs every frame while open; one TurnOff at a time is queued, 2.5 seconds ahead.
		if(GetComponent<Animator>().GetBool("IsOpen") && !IsInvoking("TurnOff"))
		{
			Invoke("TurnOff", 2.5f);
		}
	}

	void TurnOff()
	{
		MenuManager.instance.PlayStopInAnimation(GetComponent<Animator>());
	}
}
