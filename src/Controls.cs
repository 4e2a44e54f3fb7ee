/*
 * Turns keyboard, mouse and touch input into movement of the fish, and handles pausing. Update
 * reads input each frame into the two move flags, and FixedUpdate turns those flags into forces on
 * the fish's rigidbody and into facing and mouth calls on Fish. Pausing sets Time.timeScale to 0,
 * which also clears the move flags, and shows the pause menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controls : MonoBehaviour
{
	public GameObject fish;
	public Canvas score_GUI;
	public Canvas settings_menu;
	public PauseMenu pause_menu;
	public GameObject fish_camera;
	
	Rigidbody2D fish_rigidbody;
	GameRules rules;
	Fish fish_script;
	Persistent persistent_script;
	bool first_is_right;
	float force;
	bool move_right, move_left;
	
	void Awake () {
		//Ran when the GameObject's first created. Use for initialisations
		this.rules = (GameRules)GameObject.Find ("_GM").GetComponent (typeof(GameRules));
		this.persistent_script = this.rules.persistent_script;
		this.fish_script = fish.GetComponent<Fish>();
		this.fish_rigidbody = fish.GetComponent<Rigidbody2D>();
	}
	
	public IEnumerator get_persistent () 
	{
		// Fetches the reference again after the first frame has rendered, so a value that rules
		// sets later than Awake is still picked up.
		yield return new WaitForEndOfFrame();
		this.persistent_script = this.rules.persistent_script;
	}
	
	void pause_menu_active (bool active) 
	{
		this.settings_menu.enabled = false;
		this.pause_menu.enable_canvas(active);
		this.score_GUI.enabled = !active;
		// The fish camera is active only while the pause menu is shown.
		this.fish_camera.SetActive(active);
	}

	void Start () {
		//Ran when the first frame is updated. Use for more initialisations.
		this.first_is_right = true;
		// Each physics step pushes with twice this value, so a mass of 1 gives a force of 23.
		this.force = this.fish_rigidbody.mass * 11.5f;
		
		this.pause_menu_active(false);
		StartCoroutine(this.get_persistent());
	}
	
	public void game_pause (bool display_ad) 
	{
		pause_menu_active(true);
		Time.timeScale = 0;
		if (display_ad)
			this.persistent_script.SendMessage("display_top_banner");
	}

	public void game_unpause () 
	{
		pause_menu_active(false);
		this.persistent_script.SendMessage("hide_top_banner");
		Time.timeScale = 1;
	}
	
	public void game_main_menu () 
	{
		this.persistent_script.SendMessage("hide_top_banner");
		Application.LoadLevel(0);
	}

	void OnApplicationPause (bool pause) 
	{
		// Pauses for either value of pause, once the persistent reference exists.
		if (this.persistent_script != null)
			this.game_pause(true);
	}
	
	void Update () 
	{
		// Only a timeScale of exactly 1 counts as running, so any other value unpauses.
		if (Input.GetKeyDown(KeyCode.Escape))
			if (Time.timeScale == 1)
				this.game_pause(true);
			else
				this.game_unpause ();
		
		Vector3 position = new Vector3();
		
		this.move_left = Input.GetKey(KeyCode.A);
		this.move_right = Input.GetKey(KeyCode.D);
		
		if (Input.GetMouseButton (0)) 
		{
			position = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
				this.first_is_right = Camera.main.ScreenToWorldPoint(position).x > this.fish.transform.position.x;
		}
		if (Input.touchCount > 0) {
			// This loop runs once and reads only the first touch.
			for (int touch = 0; touch < 1; touch++) {
				position = Input.GetTouch(0).position;
				if (Input.GetTouch(0).phase == TouchPhase.Began)
					this.first_is_right = Camera.main.ScreenToWorldPoint(position).x > this.fish.transform.position.x;
			}
		}
		
		// A pointer or touch overrides the A and D keys.
		if (position != Vector3.zero) 
		{
			this.move_right = this.first_is_right;
			this.move_left = !this.move_right;
		}
		
		// While paused, both flags are cleared, so no force is applied.
		this.move_left = this.move_left && Time.timeScale > 0;
		this.move_right = this.move_right && Time.timeScale > 0;
	}

	void FixedUpdate () 
	{
		// If both A and D are held, left wins.
		if (this.move_left) 
		{
			this.fish_script.face_right (false);
			this.fish_rigidbody.AddForce (new Vector2(-2 * this.force, 0));
			this.fish_script.open_mouth(false);
		} else if (this.move_right) {
			this.fish_script.face_right (true);
			this.fish_rigidbody.AddForce (new Vector2(2 * this.force, 0));
			this.fish_script.open_mouth (false);
		} else {
			// With no input, the x velocity loses 10% each physics step, for example 5, then 4.5,
			// then 4.05, and the mouth opens.
			Vector2 velocity = this.fish_rigidbody.velocity;
			velocity.x = this.fish_rigidbody.velocity.x * 0.9f;
			
			this.fish_rigidbody.velocity = velocity;
			this.fish_script.open_mouth (true);
		}
	}
	
	public void Main () {}//fallback method
}
