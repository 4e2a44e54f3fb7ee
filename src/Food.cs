using UnityEngine;
using System.Collections;

[System.Serializable]
public class Food : MonoBehaviour
{
	public string food_status;
	
	string[] statuses = { "normal", "good", "bad", "death" };
	GameRules rules;
	
	void Awake () 
	{
		//Ran when the GameObject's first created. Use for initialisations
		this.rules = (GameRules)GameObject.Find ("_GM").GetComponent (typeof(GameRules));
	}
	
	void Start () 
	{
		//Food starts at the top
		Recycle ();
	}
	
	public void Recycle () 
	{
		//Puts it back just above the top of the screen with a new status, so that it sinks again
		this.food_status = statuses[Random.Range (0, statuses.Length)];
		
		float height = GetComponent<SpriteRenderer> ().bounds.size.y;
		float half_width = rules.worldScreenWidth / 2;
		transform.position = new Vector3 (Random.Range (-half_width, half_width), (rules.worldScreenHeight + height) / 2, 0);
		GetComponent<Rigidbody2D> ().velocity = new Vector2 ();
	}
	
	public void Main () {}//fallback method
}
