using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseMenu : MonoBehaviour
{
	public void enable_canvas (bool active) 
	{
		//Shows or hides the pause menu
		GetComponent<Canvas> ().enabled = active;
	}
	
	public void Main () {}//fallback method
}
