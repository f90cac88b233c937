/*
 * Reveals a string one character at a time as a coroutine, adding each character to the
 * letterByLetter buffer and playing the type sound once per character. Text is never cleared
 * between Write calls, so callers must call Restart between lines.
 */
using UnityEngine;
using System.Collections;

public class TypedString : MonoBehaviour
{
	private string _text;
	private string _letterByLetter;
	private float _typeTime = 0.03f;
	/// <summary>
	/// Read from GameManager.instance when the object is created, so that instance must already
	/// exist.
	/// </summary>
	private AudioClip _sound = GameManager.instance.typeSound;

	public TypedString(string text)
	{
		this._text = text;
		this._letterByLetter = string.Empty;
	}

	public string text
	{
		set 
		{
			this._text = value;
			this._letterByLetter = string.Empty;
		}
	}

	public string letterByLetter
	{
		get { return this._letterByLetter; }
	}

	public float typeTime
	{
		set {this._typeTime = value;}
	}

	public void Restart()
	{
		this._letterByLetter = string.Empty;
		this._typeTime = 0.03f;
	}

	public IEnumerator Write()
	{
		foreach(char letter in _text.ToCharArray())
		{
			_letterByLetter += letter;
			
			if(_sound)
			{
				GameManager.instance.audio.PlayOneShot(_sound);
			}
			
			yield return new WaitForSeconds(_typeTime);
		}
	}

	/// <summary>
	/// Ignores the stored text and _typeTime; a 40-character line at 0.03 seconds takes about 1.2
	/// seconds.
	/// </summary>
	public IEnumerator Write(string text, float time = 0.03f)
	{
		foreach(char letter in text.ToCharArray())
		{
			_letterByLetter += letter;
			
			if(_sound)
			{
				GameManager.instance.audio.PlayOneShot(_sound);
			}
			
			yield return new WaitForSeconds(time);
		}
	}
}
