using UnityEngine;
using System.Collections;

[System.Serializable]
public class Persistent : MonoBehaviour
{
	public static int score;
	public static int cause_of_death;
	
	public void display_top_banner () 
	{
		//Shows the ad banner at the top of the screen
		AdBanner.Show ();
	}
	
	public void hide_top_banner () 
	{
		AdBanner.Hide ();
	}
	
	public void Main () {}//fallback method
}
