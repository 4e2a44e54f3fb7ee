/*
 * Controls the player fish's vertical position, what happens when it eats, and how its sprite and
 * colliders look. Controls sets its facing and mouth through face_right and open_mouth, and each
 * call redraws the sprite. When food touches it, the food's status string decides the score change
 * and a colour flash on the score text. After that, the score display is refreshed and the food is
 * recycled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Fish : MonoBehaviour
{
	public SpriteRenderer fish_sprite;
	public Sprite[] fish_sprites;
	public PolygonCollider2D[] fish_body;
	public EdgeCollider2D[] fish_mouth;
	public GameRules rules;
	public Persistent persistent_script;
	
	bool facing_right, mouth_open;
	Text scoreUI;
	Color32 orange = new Color32(255, 127, 60, 255);
	Color32 green = new Color32(37, 233, 124, 255);
	
	void Awake () 
	{
		//Ran when the GameObject's first created. Use for initialisations
		this.rules = (GameRules)GameObject.Find ("_GM").GetComponent (typeof(GameRules));
		this.persistent_script = this.rules.persistent_script;
	}

	void Start () 
	{
		//Ran when the first frame is updated. Use for more initialisations.
		this.facing_right = true;
		this.mouth_open = false;
	}
	
	void Update () 
	{
		Vector3 position = transform.position;
		// Pins y to a quarter of the screen height below centre every frame, for example -2.5 for
		// a height of 10, so only x moves.
		position.y = -0.25f * this.rules.worldScreenHeight;
		transform.position = position;
	}
	
	void OnTriggerEnter2D (Collider2D something) 
	{
		if (something.name == "food") 
		{
			this.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(1, 1.2f);
			this.GetComponent<AudioSource>().Play();
			
			Food food_script = (Food)something.gameObject.GetComponent(typeof(Food));
			
			// Normal gives +1, good gives +3, and bad gives -1 but never below zero. Death sets
			// cause 1 and loads scene 2. Any other status still plays the sound, refreshes the
			// score and recycles the food.
			if (food_script.food_status == "normal")
				Persistent.score++;
			else if (food_script.food_status == "good") 
			{
				StartCoroutine(this.flash_score(green));
				Persistent.score += 3;
			} else if (food_script.food_status == "bad") 
			{
				StartCoroutine(this.flash_score(orange));
				if (Persistent.score > 0)
					Persistent.score--;
			} else if (food_script.food_status == "death") 
			{
				Persistent.cause_of_death = 1;
				Application.LoadLevel(2);
			}
				
			this.rules.update_score();
			food_script.Recycle();
		}
	}
	
	public IEnumerator flash_score (Color32 color) 
	{
		// Looks up the score text on the first flash and keeps it for later calls.
		if (this.scoreUI == null)
		    this.scoreUI = (Text)GameObject.Find ("Score").GetComponent(typeof(Text));
		
		scoreUI.color = color;
		yield return new WaitForSeconds(1);
		// Returns to white after one second of scaled time, so the wait does not advance while the
		// game is paused.
		scoreUI.color = new Color32(255, 255, 255, 255);
	}
		
	public void update_sprite () 
	{
		//Updates the sprite and its attached collider based on its state.
		// the above is useful when considering collisions
		int index = (2 * ((this.facing_right) ? 0 : 1)) + ((this.mouth_open) ? 0 : 1);

		this.fish_sprite.sprite = this.fish_sprites[index];
		this.fish_body[0].enabled = this.facing_right && this.mouth_open;
		this.fish_body[1].enabled = this.facing_right && !this.mouth_open;
		this.fish_body[2].enabled = !this.facing_right && this.mouth_open;
		this.fish_body[3].enabled = !this.facing_right && !this.mouth_open;
		
		this.fish_mouth[0].enabled = this.facing_right && this.mouth_open;
		this.fish_mouth[1].enabled = !this.facing_right && this.mouth_open;
	}

	public void open_mouth (bool is_open)
	{
		this.mouth_open = is_open;
		this.update_sprite();
	}

	public void face_right (bool is_right) 
	{
		//Indicate which side its facing and update the sprite accordingly
		this.facing_right = is_right;
		this.update_sprite();
	}
	
	public void Main () {}//fallback method
}
