using UnityEngine;
using System.Collections;

[System.Serializable]
public class Seabed : MonoBehaviour
{
	// One slot a column, holding the column's top alga
	public GameObject[] algae;
	
	GameRules rules;
	
	void Awake () 
	{
		//Ran when the GameObject's first created. Use for initialisations
		this.rules = (GameRules)GameObject.Find ("_GM").GetComponent (typeof(GameRules));
	}
	
	void OnTriggerEnter2D (Collider2D something) 
	{
		if (something.name == "food") 
		{
			// The screen's width is split evenly into the columns; an empty one gets its first alga
			int column = (int)((something.transform.position.x / rules.worldScreenWidth + 0.5f) * algae.Length);
			if (algae[column] == null)
				rules.spawnAlga (column, GameObject.Find ("alga_column_" + column).transform.position);
			
			((Food)something.gameObject.GetComponent (typeof(Food))).Recycle ();
		}
	}
	
	public void Main () {}//fallback method
}
