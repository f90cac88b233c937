using UnityEngine;
using System.Collections;

/// <summary>
/// This class is implementing 'Singleton' pattern. Use this class as follows:
/// GUIManager.instance.[e.g. w]
/// 
/// This class adjust GUI positions following
/// 512x288 resolution as base, converting it 
/// to user's resolution.
/// </summary>
public class GUIManager : MonoBehaviour {
	// Screen's total width
	public int w; 
	// Screen's total height
	public int h; 

	// Several modifications...
	public int quartH;
	public int quartW;
	public int mLeft;
	public int rWidth;
	public int lHeight;
	public int fontSize;

	public SpriteRenderer fade;

	#region Singleton
	void Awake() {
		this.w = Screen.width;
		this.h = Screen.height;

		this.quartH = this.h / 4;
		this.quartW = this.w / 4;

		// Sizes scale by width only, so layouts keep the 512-wide proportions. Multiplying before
		// dividing keeps integer precision. On a 1024-wide screen this gives fontSize 14*1024/512
		// = 28, and mLeft gives 80.
		this.fontSize = this._originalFontSize * this.w / this._originalW;
		this.mLeft = this._originalMarginLeft * this.w / this._originalW;
		// The usable row width is the base width minus both margins, then scaled. On a 1024-wide
		// screen that is (512 - 80) * 1024 / 512 = 864.
		this.rWidth = (this._originalW - (2 * this._originalMarginLeft)) * this.w / this._originalW;
		this.lHeight = this._originalLabelHeight * this.w / this._originalW;

		// Set skin
		GameManager.instance.guiSkin.label.fontSize = this.fontSize;
		// The skin needs at least one custom style, or this index throws. Reading
		// GameManager.instance here creates a GameManager if the scene has none.
		GameManager.instance.guiSkin.customStyles[0].fontSize = this.fontSize;
	}

	private static GUIManager s_Instance = null;

	public static GUIManager instance
	{ 
		get
		{
			// Lookup order is the cached instance, then a scene search, then a new GameObject
			// carrying this component.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GUIManager)) as GUIManager;
			}
			
			if (s_Instance == null)
			{
				GameObject container = new GameObject("GUIManager");
				s_Instance = container.AddComponent(typeof(GUIManager)) as GUIManager;
				Debug.Log ("Could not locate an GUIManager object. \n GUIManager was Generated Automaticly.");
			}
			
			return s_Instance;
		}
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
#endregion

	public float fadeAlpha {
		get {
			return this._fadeAlpha;
		} set {
			this._fadeAlpha = value;
		}
	}

	public void Start() {
		// Needs a scene object named "Fade" with a SpriteRenderer. Only alpha changes; the
		// material's rgb is kept.
		fade = GameObject.Find("Fade").GetComponent<SpriteRenderer>();
		this.fade.material.color = new Color(this.fade.material.color.r, this.fade.material.color.g, this.fade.material.color.b, this._fadeAlpha);
	}

	public IEnumerator FadeIn() {
		float alpha = 0.0f;
		// Alpha rises 0.05 per frame up to _fadeAlpha, about 15 frames at 0.7.
		while (alpha <= this._fadeAlpha) {
			this.fade.material.color = new Color(this.fade.material.color.r, this.fade.material.color.g, this.fade.material.color.b, alpha);
			alpha += 0.05f;
			yield return null;
		}
	}

	public IEnumerator FadeOut() {
		float alpha = this._fadeAlpha;
		// Alpha falls 0.05 per frame from _fadeAlpha toward zero.
		while (alpha >= 0) {
			this.fade.material.color = new Color(this.fade.material.color.r, this.fade.material.color.g, this.fade.material.color.b, alpha);
			alpha -= 0.05f;
			yield return null;
		}
	}

	// Deafult margin left
	private int _originalMarginLeft = 40; // relative to 512x288
	
	// Default response height
	private int _originalLabelHeight = 42; // relative to 512x288
	
	// Deafult font size
	private int _originalFontSize = 14; // relative to 512x288

	// Original screen resolution
	private int _originalW = 512;
	// Original screen height
	private int _originalH = 288;

	private float _fadeAlpha = 0.7f;
}
