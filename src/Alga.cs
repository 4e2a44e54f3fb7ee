using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Alga : MonoBehaviour
{
	public SpriteRenderer alga_sprite;
	public Sprite[] alga_sprites;
	public AudioSource alga_audio;
	public AudioClip[] alga_feed_clips;
	public AudioClip alga_spawn_clip;
	public AudioClip alga_death_clip;
	public PolygonCollider2D[] alga_body;
	public EdgeCollider2D[] alga_mouth;

	public int alga_column, alga_num;
	public GameRules rules;
	public Seabed seabed_script;
	public bool repositioning;
	
	float tolerance, seabed_y, alga_height;
	bool facing_right, mouth_open;

	
	void Awake () 
	{
		//Ran when the GameObject's first created. Use for initialisations
		rules = (GameRules)GameObject.Find ("_GM").GetComponent (typeof(GameRules));
		seabed_script = rules.seabed_script;
		
		transform.gameObject.name = "alga";
		
	}
	
	void Start () 
	{
		//Ran when the first frame is updated. Use for more initialisations.
		seabed_y = -(rules.worldScreenHeight/2);
		alga_height = alga_sprites[0].bounds.size.y;
		tolerance = 0.01f;
		
	}
	
	void OnEnable () 
	{
		//Used when a disabled object is turned back on
		repositioning = false;
		
		// Random facing and mouth state, so algae in a column are not all in step.
		facing_right = (UnityEngine.Random.Range (0, 2) == 1);
		mouth_open = (UnityEngine.Random.Range (0, 2) == 1);
		update_sprite ();

		StartCoroutine (animate_side ());
		StartCoroutine (animate_mouth ());

		StartCoroutine (reposition ());
	}
	
	void OnDisable () 
	{
		//Used with GameObject.SetActive(false).
		StopAllCoroutines ();
	}
		
	void Update () 
	{
		
	}
	
	public void set_alga_num (int new_alga_num) 
	{
		//mainly used for updating vertical position
		alga_num = new_alga_num;
		
		// A negative number sinks and removes this alga; reposition still starts below, toward a
		// slot under the seabed.
		if (alga_num < 0)
			Recycle ();

		if (!repositioning)
			StartCoroutine (reposition());
	}
	
	public IEnumerator reposition () 
	{
		// Repositions to its new spot vertically
		repositioning = true;
		// Steps 0.01 world units per frame toward the slot for alga_num, so the move speed depends
		// on frame rate; the flag stops a second coroutine from being started while one runs.
		float delta_pos = transform.position.y - calculate_pos_y (alga_num);
		
		while (Mathf.Abs(delta_pos) > 0.01f) 
		{
			Vector3 position = transform.position;
			// Moves down when above the target by at least 0.01, otherwise up; the loop ends once
			// within 0.01 of the target.
			position.y += 0.01f * ((delta_pos >= 0.01f) ? -1 : 1);
			transform.position = position;
			
			delta_pos = transform.position.y - calculate_pos_y(alga_num);
			
			yield return null;
		}
		
		repositioning = false;
	}
	
	public void set_initial_position (Vector2 position) 
	{
		transform.position = position;
		
		if (alga_num == 0)
			play_clip(alga_spawn_clip);
	}
	
	public void calculate_pos_x (int alga_column) 
	{
	}

	public float calculate_pos_y (int alga_num) 
	{
		// Stack slots overlap by 40% of the sprite height: with height 1, slot 0 sits at
		// seabed+0.5, slot 1 at seabed+1.1 and slot 2 at seabed+1.7.
		return (alga_num != 0) ? 
			(seabed_y + (alga_height * 0.5f) + (alga_num * alga_height * 0.6f)) :
			(seabed_y + (alga_height * 0.5f));
	}
	
	public IEnumerator animate_side ()
	{
		//Toggles the side it's facing
		while (gameObject.activeSelf) 
		{
			facing_right = !facing_right;
			update_sprite();
			
			yield return new WaitForSeconds(5);
		}
	}

	public IEnumerator animate_mouth ()
	{
		//Toggles its mouth's openness
		while (gameObject.activeSelf) 
		{
			mouth_open = !mouth_open;
			update_sprite();
			
			yield return new WaitForSeconds(3);
		}
	}
	
	public void play_clip(AudioClip clip) 
	{
		alga_audio.clip = clip;
		GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.95f, 1.25f);
		GetComponent<AudioSource>().Play();
	}
	
	void OnTriggerEnter2D (Collider2D something) 
	{
		if (something.name == "food") 
		{			
			GameObject food = something.gameObject;
			Food food_script = (Food)food.GetComponent(typeof(Food));
			
			// The column has a registered alga with alga_num of 10 or more, so the food is not eaten:
			// it is placed on top of that alga and kicked toward the side it faces.
			if (seabed_script.algae[alga_column] != null && ((Alga)seabed_script.algae[alga_column].GetComponent(typeof(Alga))).alga_num >= 10) 
			{
				float kick_force = 0.15f;
				
				GameObject top_alga = seabed_script.algae[alga_column];
				Alga top_alga_script = (Alga)top_alga.GetComponent(typeof(Alga));
				
				Vector3 food_position = food.transform.position;
				food_position.y = top_alga.transform.position.y + alga_height / 2;
				food.transform.position = food_position;
				food.GetComponent<Rigidbody2D>().AddForce(new Vector2(kick_force * ((top_alga_script.facing_right) ? 1 : -1), kick_force));
			} else {
				int clip_index = UnityEngine.Random.Range(0, this.alga_feed_clips.Length);
				play_clip(this.alga_feed_clips[clip_index]);
				
				// The y here is 0.6 of the sprite height and not a stack slot; spawnAlga receives
				// it as given.
				Vector3 new_alga_position = new Vector3(transform.position.x, 0.6f * alga_height, transform.position.z);
				this.rules.spawnAlga(this.alga_column, new_alga_position);
				// The food is recycled only when it grows the column; in the other branch it stays
				// in play.
				food_script.Recycle();
			}
		} else if (something.name == "gob_lolfish") {
			Persistent.cause_of_death = 0;
			Application.LoadLevel(2);
		}
	}
	
	public void Recycle () 
	{
		//Sinks it, then recycles it after a short delay
		alga_num = -5;
		// Remove the object from the alga_column data
		if (seabed_script.algae[alga_column] == gameObject)
			seabed_script.algae[alga_column] = null;
		
		Vector3 position = this.transform.position;
		position.y = -rules.worldScreenHeight * 0.66f;
		this.transform.position = position;
		
		play_clip (this.alga_death_clip);
		StartCoroutine (BeforeRecycle ());
	}
	
	public IEnumerator BeforeRecycle () 
	{
		// The delay gives the death clip time to play before SetActive(false) stops the audio and
		// the coroutines.
		yield return new WaitForSeconds(0.28f);
		
		this.transform.parent = this.rules.buffer_alga;
		this.gameObject.SetActive(false);
	}
	
	public void update_sprite () 
	{
		//Updates the sprite and its attached collider based on its state.
		// the above is useful when considering collisions
		int index = (2 * ((facing_right) ? 0 : 1)) + (mouth_open ? 0 : 1);

		alga_sprite.sprite = alga_sprites[index];
		alga_body[0].enabled = facing_right && mouth_open;
		alga_body[1].enabled = facing_right && !mouth_open;
		alga_body[2].enabled = !facing_right && mouth_open;
		alga_body[3].enabled = !facing_right && !mouth_open;
		
		alga_mouth[0].enabled = facing_right && mouth_open;
		alga_mouth[1].enabled = !facing_right && mouth_open;
	}

	public void Main () {}//fallback method
}
