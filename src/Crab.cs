using UnityEngine;
using System.Collections;

[System.Serializable]
public class Crab : MonoBehaviour
{
	public SpriteRenderer crab_sprite;
	public Sprite[] sprites;
	public PolygonCollider2D[] colliders;
	public EdgeCollider2D pincer;
	
	Vector2 crab_velocity;
	float animation_speed;
	GameRules rules;
	
	void Awake () 
	{
		//Ran when the GameObject's first created. Use for initialisations
		this.rules = (GameRules)GameObject.Find ("_GM").GetComponent (typeof(GameRules));
	}

	void OnEnable () 
	{
		//Used when a disabled object is turned back on
		GetComponent<Rigidbody2D>().velocity = new Vector2(-4, 0f);
		StartCoroutine (animate_pincer());
	}
	
	void OnDisable () 
	{
		//Used with GameObject.SetActive(false).
		StopAllCoroutines ();
		reset_position ();
	}
	
	void Start () {
		//Ran when the first frame is updated. Use for more initialisations.
		this.crab_velocity = new Vector2(-4, 0f);
		// Pincer toggles every 0.6 / 4 = 0.15 s at the speed of 4 units per second.
		this.animation_speed = 0.6f / Mathf.Abs (this.crab_velocity.x);
		reset_position ();
	}
	
	void Update () 
	{
		// Deactivates once fully past the left screen edge; OnDisable then moves it back offscreen
		// right for reuse.
		bool recycle = crab_sprite.bounds.max.x < -1 * rules.worldScreenWidth / 2;
		gameObject.SetActive(!recycle);
	}
	
	void OnTriggerEnter2D (Collider2D something) {
		if (something.name == "alga") {
			GameObject alga = something.gameObject;
			Alga alga_script = (Alga)alga.GetComponent (typeof (Alga));
			
			update_algae (alga_script.alga_column);
		}
	}
	
	public IEnumerator animate_pincer () 
	{
		//Toggle the pincer to be open or closed
		this.pincer_open(false);
		yield return new WaitForSeconds(this.animation_speed);
		while (this.gameObject.activeSelf) {
			this.pincer_open(true);
			yield return new WaitForSeconds(this.animation_speed);
			this.pincer_open(false);
			yield return new WaitForSeconds(this.animation_speed);
		}
	}
	
	public void reset_position () 
	{
		//Updates its position offscreen to the right so that it is completely outside the viewing area
		Vector3 position = this.transform.position;
		// Shifts right by the distance from the sprite's left edge to the right screen edge, so
		// its left edge lands exactly on that edge.
		position.x = this.transform.position.x + (this.rules.worldScreenWidth / 2 - crab_sprite.bounds.min.x);
		this.transform.position = position;
		
		position = this.transform.position;
		// Lowers or raises it so the sprite bottom rests on the bottom screen edge.
		position.y = this.transform.position.y - (this.crab_sprite.bounds.min.y + (this.rules.worldScreenHeight / 2));
		this.transform.position = position;
	}

    public void pincer_open(bool is_open)
    {
        //Sets the sprite and colliders for an open or closed pincer
        this.crab_sprite.sprite = this.sprites[is_open ? 1 : 0];
		this.pincer.enabled = is_open;
		this.colliders[0].enabled = !is_open;
		this.colliders[1].enabled = is_open;
    }
	
	public void update_algae (int alga_column) 
	{
		// The column's children are renumbered from -1 upward, so the first child is sunk and
		// recycled and each remaining one moves down one slot.
		Transform column = GameObject.Find ("alga_column_" + alga_column).transform;
		for (int i = 0; i < column.childCount; i++) {
			Transform child = column.GetChild(i);
			Alga alga_script = (Alga)child.GetComponent(typeof(Alga));
			
			// Depends on the child order in the hierarchy matching the stack order.
			alga_script.set_alga_num(i - 1);
		}
    }

	public IEnumerator enable_sound () 
	{
		yield return new WaitForSeconds(5);
		this.GetComponent<AudioSource>().enabled = true;
	}
	
	public void Main () {}//fallback method
}
