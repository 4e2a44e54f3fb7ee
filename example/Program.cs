// The host's part: plays the level from standard input, a line a step, and prints its state after each line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scene.Build ();
		Controls controls = GameObject.Find ("controls").GetComponent<Controls> ();
		Fish fish = GameObject.Find ("gob_lolfish").GetComponent<Fish> ();
		GameObject crab = GameObject.Find ("crab");
		for (string line; (line = Console.ReadLine ()) != null; ) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || !int.TryParse (words[0], out int frames))
				continue;
			// The line presses its keys anew and holds them for its frames
			Input.keys.Clear ();
			Input.mouse = false;
			Input.touches.Clear ();
			Input.before.Clear ();
			for (int i = 1; i < words.Length; i++)
				switch (words[i]) {
				case "mouse":
					Input.mouse = true;
					Input.mousePosition = new Vector3 (int.Parse (words[++i]), int.Parse (words[++i]), 0);
					break;
				case "touch":
					Input.touches.Add (new Vector2 (int.Parse (words[++i]), int.Parse (words[++i])));
					break;
				case "resume": controls.game_unpause (); break;
				case "menu": controls.game_main_menu (); break;
				case "sleep":
					Engine.ApplicationPause (true);
					Engine.ApplicationPause (false);
					break;
				default:
					if (Enum.TryParse (words[i], out KeyCode key))
						Input.keys.Add (key);
					break;
				}
			for (int f = 0; f < frames && Application.loadedLevel < 0; f++)
				Engine.Frame ();
			
			int look = Array.IndexOf (fish.fish_sprites, fish.fish_sprite.sprite);
			string columns = string.Join (" ", Enumerable.Range (0, 8).Select (i => GameObject.Find ("alga_column_" + i).transform.childCount));
			Console.WriteLine ($"t {Time.time:0.00}  fish x {fish.transform.position.x:0.00} {(look < 2 ? "right" : "left")} {(look % 2 == 0 ? "open" : "shut")}  score {Persistent.score}  {(Time.timeScale == 0 ? "paused" : "playing")}  banner {(AdBanner.shown ? "on" : "off")}  columns {columns}  crab {(crab.activeSelf ? crab.transform.position.x.ToString ("0.00") : "off")}");
			if (Application.loadedLevel >= 0) {
				Console.WriteLine ($"level {Application.loadedLevel} loaded, cause_of_death {Persistent.cause_of_death}");
				return;
			}
		}
	}
}
