/*
 * Shows the phone's battery state. Until canCall is set, it blinks an empty-battery sprite;
 * Enable, which GameManager.End calls once every question is answered, stops that blink and starts
 * a beeping blink of the full-battery sprite. Call stops the beeping, plays the dial clip and runs
 * SceneManager's EndHistory on this component. ShowEmpty flashes a no-battery message for one
 * second.
 */
using UnityEngine;
using System.Collections;

public class Phone : MonoBehaviour {

	private bool _empty = true;
	public GameObject emptySprite;
	public GameObject fullBatteryScreen;
	public GameObject fullSprite;
	public GameObject emptyMessage;

	private bool _ringing;
	public bool canCall;

	public bool empty {
		get {
			return this._empty;
		} set {
			this._empty = value;
		}
	}

	private void Start() {
		this.emptySprite.SetActive(false);
		this.fullSprite.SetActive(false);
		this.emptyMessage.SetActive(false);
		this.fullBatteryScreen.SetActive(false);
		// Started by name so that Enable can stop it with StopCoroutine using the same string.
		this.StartCoroutine("ShowEmptyBattery");
	}	

	private IEnumerator ShowEmptyBattery() {
		// canCall is checked only once per two-second on/off cycle.
		while(!this.canCall) {
			this.emptySprite.SetActive(true);
			yield return new WaitForSeconds(1);
			this.emptySprite.SetActive(false);
			yield return new WaitForSeconds(1);
		}
		this.emptySprite.SetActive(false);
	}

	public void Enable() {
		this.canCall = true;
		this.StopCoroutine("ShowEmptyBattery");
		this.fullBatteryScreen.SetActive(true);
		this.emptySprite.SetActive(false);
		this.StartCoroutine("Beep");
	}

	public void Call() {
		this.StopCoroutine("Beep");
		this.Dial();
		this.fullSprite.SetActive(false);
		// EndHistory runs as a coroutine on this component, so disabling the phone object would
		// stop it.
		this.StartCoroutine(GameObject.FindObjectOfType<SceneManager>().EndHistory());
	}

	private void Dial() {
		// A missing clip is skipped. Play replaces the clip on GameManager's shared source, while
		// the other phone sounds use PlayOneShot.
		if (GameManager.instance.dialSound) {
			GameManager.instance.audio.clip = GameManager.instance.dialSound;
			GameManager.instance.audio.Play();
		}
	}

	private IEnumerator Beep() {
		yield return new WaitForSeconds(0.5f);
		if (GameManager.instance.beepSound) {
			GameManager.instance.audio.PlayOneShot(GameManager.instance.beepSound);
		}
		this.fullSprite.SetActive(true);
		this.fullBatteryScreen.SetActive(true);
		// Repeats 2 s shown and 1 s hidden until Call stops it by name.
		while (true) {
			this.fullSprite.SetActive(true);
			this.fullBatteryScreen.SetActive(true);
			yield return new WaitForSeconds(2);
			this.fullSprite.SetActive(false);
			this.fullBatteryScreen.SetActive(false);
			yield return new WaitForSeconds(1);
		}
	}

	public IEnumerator ShowEmpty() {
		this.emptyMessage.SetActive(true);
		
		if (GameManager.instance.noBattery) {
			GameManager.instance.audio.PlayOneShot(GameManager.instance.noBattery);
		}
		
		yield return new WaitForSeconds(1);
		this.emptyMessage.SetActive(false);
	}
}
