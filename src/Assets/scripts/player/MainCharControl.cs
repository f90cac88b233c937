using UnityEngine;

/// <summary>
/// Moves the player by setting Rigidbody2D velocity every physics step and mirrors the facing into
/// the child Animator.
/// </summary>
public class MainCharControl : MonoBehaviour {
	// Intern
	private float _moveSpeed;       // Character's move speed
	private float _moveHor;         // Horizontal moving
	private float _moveVer;         // Vertical moving
	private float _facingAngle;     // The angle at which character's facing

	private Animator _childAnimator; // Child of MainChar is the animator element that changes its sprite
	
	// For face camera to
	private bool _lookingRight;
	private bool _lookingLeft;
	private bool _lookingUp;
	private bool _lookingDown;
	

	private bool _sound;    // Whether to play sound or not

	// Outern
	public SpriteRenderer exclamation; // The calling exclamation
	private bool _canMove = true;

	// Detect where it's facing
	public bool lookingRight {
		get {
			return this._lookingRight;
		}
	}
	
	public bool lookingLeft {
		get {
			return this._lookingLeft;
		}
	}
	
	public bool lookingUp {
		get {
			return this._lookingUp;
		}
	}
	
	public bool lookingDown {
		get {
			return this._lookingDown;
		}
	}

	public bool canMove {
		get {
			return this._canMove;
		}
		set {
			this._canMove = value;
		}
	}

	// Use this for initialization
	private void Start () {
		this._sound = false;
		this._childAnimator = GetComponentInChildren<Animator>();
		this._moveSpeed = 1.0f;
		this.exclamation.enabled = false;
	}

	// Update is called once per frame
	private void Update () {
	}
	
	/// <summary>
	/// Order matters: animation and movement use the input sampled in the previous FixedUpdate,
	/// then values reset and input is read again. Velocity therefore lags input by one physics
	/// step.
	/// </summary>
	private void FixedUpdate()
	{
		// Call animation
		this.RunAnimations();
		
		// Main character movement
		this.Movement();
		
		// Reset movement values to zero
		this._moveVer = 0.0f;
		this._moveHor = 0.0f;

		// If player cannot move, set speed to zero
		if (!this._canMove) {
			// Runs after Movement already applied velocity this step. With canMove false no new
			// input is read, so the next step also applies zero.
			rigidbody2D.velocity = new Vector2(0, 0);
		}
		
		/*
		 * If any button vertically is pressed, no horizontally allowed. Helps to not get lost.
		 * Also it counts as speed time
		 */
		if(this._canMove && Input.GetAxisRaw("Horizontal") == 0) {
			// Just for restrict when we look
			this._moveVer = Input.GetAxisRaw("Vertical") * this._moveSpeed;
			// GetAxisRaw gives -1, 0 or 1, so each direction sets exactly one facing flag.
			if(Input.GetAxisRaw("Vertical") == 1) {
				this._lookingUp = true;
				this._lookingDown = false;
				this._lookingLeft = false;
				this._lookingRight = false;
			}
			if(Input.GetAxisRaw("Vertical") == -1) {
				this._lookingUp = false;
				this._lookingDown = true;
				this._lookingLeft = false;
				this._lookingRight = false;
			}
		}

		/*
		 * Contrary of [if] before
		 */
		if(this._canMove && Input.GetAxisRaw("Vertical") == 0) {
			// Just for restrict when we look
			this._moveHor = Input.GetAxisRaw("Horizontal") * this._moveSpeed;
			if(Input.GetAxisRaw("Horizontal") == 1) {
				this._lookingRight = true;
				this._lookingLeft = false;
				this._lookingUp = false;
				this._lookingDown = false;
			}
			if(Input.GetAxisRaw("Horizontal") == -1) {
				this._lookingRight = false;
				this._lookingLeft = true;
				this._lookingUp = false;
				this._lookingDown = false;
			}
		}
	}
	
	// Private or Protected

	// Animation
	private void RunAnimations() 
	{
		// Character's updown
		if (this._lookingUp)
		{
			// Idle facing is only set below 0.5 speed; the speed while walking is 1.
			if (this.rigidbody2D.velocity.magnitude <= 0.5f)
			{
				this._childAnimator.SetBool("IdleUp", true);
				this._childAnimator.SetBool("IdleDown", false);
				this._childAnimator.SetBool("IdleLeft", false);
				this._childAnimator.SetBool("IdleRight", false);
			}
		}
		if (this._lookingDown)
		{
			if (this.rigidbody2D.velocity.magnitude <= 0.5f)
			{
				this._childAnimator.SetBool("IdleUp", false);
				this._childAnimator.SetBool("IdleDown", true);
				this._childAnimator.SetBool("IdleLeft", false);
				this._childAnimator.SetBool("IdleRight", false);
			}
		}
		if (this._lookingLeft)
		{
			if (this.rigidbody2D.velocity.magnitude <= 0.5f)
			{
				this._childAnimator.SetBool("IdleUp", false);
				this._childAnimator.SetBool("IdleDown", false);
				this._childAnimator.SetBool("IdleLeft", true);
				this._childAnimator.SetBool("IdleRight", false);
			}
		}
		if (this._lookingRight)
		{
			if (this.rigidbody2D.velocity.magnitude <= 0.5f)
			{
				this._childAnimator.SetBool("IdleUp", false);
				this._childAnimator.SetBool("IdleDown", false);
				this._childAnimator.SetBool("IdleLeft", false);
				this._childAnimator.SetBool("IdleRight", true);
			}
		}


		// Any non-zero speed clears every idle flag, so idle flags last only at exactly zero
		// speed.
		if(this.rigidbody2D.velocity.magnitude != 0) {
			this._childAnimator.SetBool("IdleUp", false);
			this._childAnimator.SetBool("IdleDown", false);
			this._childAnimator.SetBool("IdleLeft", false);
			this._childAnimator.SetBool("IdleRight", false);
			this._childAnimator.SetBool("IsMoving", true);
		}

		if (this.rigidbody2D.velocity.magnitude == 0)
		{
			this._childAnimator.SetBool("IsMoving", false);
		}

		this._childAnimator.SetFloat("MoveVer", this._moveVer);
		this._childAnimator.SetFloat("MoveHor", this._moveHor);
	}

	// Movement
	private void Movement() 
	{
		// Change directly velocity rigidbody
		this.rigidbody2D.velocity = new Vector2(this._moveHor, this._moveVer);
	}
	
	// For non trigger collisions
	private void OnCollisionEnter2D(Collision2D col)
	{
		// Drops the input sampled this step, so the next FixedUpdate applies zero velocity once
		// after a hit.
		this._moveHor = 0;
		this._moveVer = 0;
	}
	
	private void OnCollisionExit2D(Collision2D col) 
	{
	}
}
