/*
 * Writes five GameManager counters into the first child GUIText every frame, as one text line.
 */
using UnityEngine;

public class DebugCamera : MonoBehaviour 
{
	private GUIText text;

	void Start()
	{
		text = GetComponentInChildren<GUIText>();
	}

	void Update () 
	{
		this.text.text = "Policia: " + GameManager.instance.policia + " - Psicologo: " + GameManager.instance.psicologo;
		this.text.text += " - Pareja: " + GameManager.instance.pareja + " - Pasota: " + GameManager.instance.pasota;
		this.text.text += " - Taxi: " + GameManager.instance.taxi;
	}
}
