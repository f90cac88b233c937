/*
 * Leaves the splash scene for Menu on any key press, or once Time.time passes 260 frame durations.
 */
using UnityEngine;

public class Splash : MonoBehaviour 
{
	private int _totalSplashTime = 260;

	void Update () 
	{
		if (Input.anyKeyDown)
		{
			Application.LoadLevel("Menu");
		}

		if (Time.time > _totalSplashTime * Time.deltaTime)
		{
			Application.LoadLevel("Menu");
		}
	}
}
