/*
 * Shows a static credits text block and returns to the Menu scene when the Action button is
 * pressed; the text is built once in Start and drawn every GUI pass.
 */
using UnityEngine;

public class Credits : MonoBehaviour 
{
	private string _text;
	
	void Start()
	{
		_text = "This is a game created by Example Studio for the Global Game Jam 2014";
		_text += "\n\nWe are:";
		_text += "\nAlex Doe\nSam Roe";
		_text += "\nChris Poe\nJamie Moe";
		_text += "\n\nwww.studio.example";
		_text += "\n\nMusic by Pat Loe (Sound Example) ";
		_text += "\n\n#ggj14 #gjb14";
	}

	void Update () 
	{
		if(Input.GetButtonDown("Action"))
		{
			Application.LoadLevel("Menu");
		}
	}
	
	void OnGUI()
	{
		GUI.skin = GameManager.instance.guiSkin;
		// Draws in the right half of the screen: with a width of 1024 and mLeft of 20, the label
		// starts at x 532 and is 492 wide.
		GUI.Label(new Rect(Screen.width/2 + GUIManager.instance.mLeft, GUIManager.instance.mLeft, 
		                   Screen.width/2 - GUIManager.instance.mLeft, Screen.height), _text);
	}
}
