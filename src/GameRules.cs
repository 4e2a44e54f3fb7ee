using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class GameRules : MonoBehaviour
{
	public float worldScreenHeight, worldScreenWidth;
	public Seabed seabed_script;
	public Transform buffer_alga;
	public Persistent persistent_script;
	public GameObject crab;
	
	void Awake () 
	{
		//The screen's size in world units, which everything else reads
		worldScreenHeight = 2 * Camera.main.orthographicSize;
		worldScreenWidth = worldScreenHeight * Camera.main.aspect;
	}
	
	void Start () 
	{
		//Ran when the first frame is updated. Use for more initialisations.
		persistent_script = (Persistent)GameObject.Find ("persistent").GetComponent (typeof(Persistent));
		// Runs here, as on the crab it would be stopped when the crab leaves
		StartCoroutine (crab.GetComponent<Crab> ().enable_sound ());
		StartCoroutine (return_crab ());
	}
	
	public IEnumerator return_crab () 
	{
		//Brings the crab back a few seconds after it has gone
		while (true) 
		{
			while (crab.activeSelf)
				yield return null;
			yield return new WaitForSeconds (3);
			crab.SetActive (true);
		}
	}
	
	public void spawnAlga (int alga_column, Vector3 position) 
	{
		//Takes an alga from the pool, which holds only inactive ones, and puts it on top of the column
		Alga alga = (Alga)buffer_alga.GetChild (0).GetComponent (typeof(Alga));
		GameObject top = seabed_script.algae[alga_column];
		
		alga.alga_column = alga_column;
		alga.alga_num = (top == null) ? 0 : ((Alga)top.GetComponent (typeof(Alga))).alga_num + 1;
		// Crab.update_algae reads the stack from the child order
		alga.transform.parent = GameObject.Find ("alga_column_" + alga_column).transform;
		alga.gameObject.SetActive (true);
		alga.set_initial_position (position);
		
		seabed_script.algae[alga_column] = alga.gameObject;
	}
	
	public void update_score () 
	{
		((Text)GameObject.Find ("Score").GetComponent (typeof(Text))).text = Persistent.score.ToString ();
	}
	
	public void Main () {}//fallback method
}
