using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	// Builds the level and runs its first frame; all food but the one returned is put away
	static Food Level ()
	{
		Scene.Build ();
		Persistent.score = 0;
		Engine.Frame ();
		GameObject food = GameObject.Find ("food");
		for (GameObject o = food; o != null; o = GameObject.Find ("food"))
			o.SetActive (false);
		food.SetActive (true);
		return food.GetComponent<Food> ();
	}

	static void Frames (int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame ();
	}

	// Runs frames until done, for at most 10 s
	static void Until (Func<bool> done)
	{
		for (int i = 0; i < 500 && !done (); i++)
			Engine.Frame ();
	}

	static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static void Put (Component c, Vector3 position) => c.transform.position = position;
	static void CrabAway () => Put (Get<Crab> ("crab"), new Vector3 (1000, -5, 0));
	static bool Open (Alga alga) => alga.alga_mouth[0].enabled || alga.alga_mouth[1].enabled;

	// 0 right and open, 1 right and shut, 2 left and open, 3 left and shut
	static int Look (Fish fish) => Array.IndexOf (fish.fish_sprites, fish.fish_sprite.sprite);

	[Fact]
	public void Keys_drive_the_fish_and_it_coasts_with_its_mouth_open ()
	{
		Level ();
		Fish fish = Get<Fish> ("gob_lolfish");
		Rigidbody2D body = fish.GetComponent<Rigidbody2D> ();
		Input.keys.Add (KeyCode.D);
		Frames (10);
		Assert.True (fish.transform.position.x > 0);
		Assert.Equal (1, Look (fish));
		Input.keys = new() { KeyCode.A };
		Frames (30);
		Assert.True (body.velocity.x < 0);
		Assert.Equal (3, Look (fish));
		Input.keys.Clear ();
		Frames (2);
		float before = body.velocity.x;
		Frames (1);
		Assert.Equal (before * 0.9f, body.velocity.x, 4);
		Assert.Equal (2, Look (fish));
	}

	[Fact]
	public void A_mouse_press_or_a_touch_right_of_the_fish_drives_it_right_while_held ()
	{
		foreach (bool touch in new[] { false, true }) {
			Level ();
			Fish fish = Get<Fish> ("gob_lolfish");
			Vector3 pointer = new Vector3 (500, 240, 0);
			if (touch)
				Input.touches.Add (pointer);
			Input.mouse = !touch;
			Input.mousePosition = pointer;
			Frames (40);
			Assert.True (fish.transform.position.x > Camera.main.ScreenToWorldPoint (pointer).x + 1);
			Assert.True (fish.GetComponent<Rigidbody2D> ().velocity.x > 0);
			Assert.Equal (1, Look (fish));
		}
	}

	[Fact]
	public void Escape_pauses_with_the_banner_and_resumes_and_the_menu_button_leaves ()
	{
		Level ();
		Input.keys.Add (KeyCode.Escape);
		Frames (2);
		Assert.Equal (0, Time.timeScale);
		Assert.True (Get<PauseMenu> ("pause_menu").GetComponent<Canvas> ().enabled);
		Assert.False (Get<Canvas> ("Score").enabled);
		Assert.NotNull (GameObject.Find ("fish_camera"));
		Assert.True (AdBanner.shown);
		Input.before.Clear ();
		Frames (1);
		Assert.Equal (1, Time.timeScale);
		Assert.False (AdBanner.shown);
		Assert.Null (GameObject.Find ("fish_camera"));
		Engine.ApplicationPause (true);
		Assert.Equal (0, Time.timeScale);
		Assert.True (AdBanner.shown);
		Get<Controls> ("controls").game_main_menu ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.False (AdBanner.shown);
	}

	[Fact]
	public void The_fish_eats_food_with_its_mouth_open ()
	{
		Food food = Level ();
		Fish fish = Get<Fish> ("gob_lolfish");
		Text score = Get<Text> ("Score");
		foreach (var (status, before, after) in new[] { ("normal", 0, 1), ("good", 1, 4), ("bad", 4, 3), ("bad", 0, 0), ("death", 0, 0) }) {
			Persistent.score = before;
			food.food_status = status;
			Put (food, fish.transform.position);
			Frames (1);
			Assert.Equal (after.ToString (), score.text);
			Assert.True (food.transform.position.y > 5);
			Assert.Equal (status == "good", score.color.Equals (new Color32 (37, 233, 124, 255)));
			Frames (1);
		}
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, Persistent.cause_of_death);
		Input.keys.Add (KeyCode.D);
		Frames (2);
		Put (food, fish.transform.position);
		Frames (1);
		Assert.Equal (0, Persistent.score);
		Assert.True (food.transform.position.y < 5);
	}

	[Fact]
	public void Food_plants_and_stacks_algae_and_an_alga_bites_the_fish ()
	{
		Food food = Level ();
		CrabAway ();
		GameRules rules = Get<GameRules> ("_GM");
		Transform column = GameObject.Find ("alga_column_0").transform;
		Put (food, new Vector3 (column.position.x, -4.7f, 0));
		Frames (1);
		Alga bottom = rules.seabed_script.algae[0].GetComponent<Alga> ();
		Assert.Equal ((0, column, 8 * 11 + 3), (bottom.alga_num, bottom.transform.parent, rules.buffer_alga.childCount));
		Frames (60);
		Until (() => Open (bottom));
		Put (food, bottom.transform.position);
		Frames (1);
		Alga top = rules.seabed_script.algae[0].GetComponent<Alga> ();
		Assert.Equal ((1, 2), (top.alga_num, column.childCount));
		food.gameObject.SetActive (false);
		Frames (460);
		Assert.False (top.repositioning);
		Assert.Equal (top.calculate_pos_y (1), top.transform.position.y, 0.011f);

		top.alga_num = 10;
		food.gameObject.SetActive (true);
		Until (() => Open (bottom));
		Put (food, bottom.transform.position);
		Frames (1);
		Assert.Equal (top.transform.position.y + 0.5f, food.transform.position.y, 4);

		Put (bottom, Get<Fish> ("gob_lolfish").transform.position);
		Frames (1);
		Assert.Equal ((2, 0), (Application.loadedLevel, Persistent.cause_of_death));

		// Food on the column's last alga, just taken by the crab, is eaten
		food.gameObject.SetActive (false);
		Crab crab = Get<Crab> ("crab");
		crab.update_algae (0);
		Frames (15);
		Until (() => Open (top));
		crab.update_algae (0);
		food.gameObject.SetActive (true);
		Put (food, top.transform.position);
		Frames (1);
		Assert.True (food.transform.position.y > 5);
	}

	[Fact]
	public void Algae_and_the_crab_are_animated ()
	{
		Level ().gameObject.SetActive (false);
		CrabAway ();
		GameRules rules = Get<GameRules> ("_GM");
		rules.spawnAlga (0, GameObject.Find ("alga_column_0").transform.position);
		Alga alga = rules.seabed_script.algae[0].GetComponent<Alga> ();
		// Its look, checked against its colliders
		Func<int> look = () => {
			int i = Array.IndexOf (alga.alga_sprites, alga.alga_sprite.sprite);
			Assert.True (alga.alga_body[i].enabled);
			Assert.Equal (i % 2 == 0, Open (alga));
			return i;
		};
		int first = look ();
		Frames (140);
		Assert.Equal (first, look ());
		Frames (20);
		Assert.Equal (first ^ 1, look ());
		Frames (100);
		Assert.Equal (first ^ 3, look ());

		Crab crab = Get<Crab> ("crab");
		bool open = crab.pincer.enabled;
		Frames (8);
		Assert.Equal ((!open, !open ? 1 : 0, !open, open), (crab.pincer.enabled, Array.IndexOf (crab.sprites, crab.crab_sprite.sprite), crab.colliders[1].enabled, crab.colliders[0].enabled));
	}

	[Fact]
	public void The_crab_eats_the_bottom_alga_of_a_column_and_comes_back ()
	{
		Level ().gameObject.SetActive (false);
		GameRules rules = Get<GameRules> ("_GM");
		GameObject crab = GameObject.Find ("crab");
		float x = crab.transform.position.x;
		Assert.Equal (rules.worldScreenWidth / 2 - 4 * 0.02f, crab.GetComponent<SpriteRenderer> ().bounds.min.x, 4);
		Frames (25);
		Assert.Equal (x - 2, crab.transform.position.x, 2);

		Vector3 place = GameObject.Find ("alga_column_7").transform.position;
		rules.spawnAlga (7, place);
		Alga bottom = rules.seabed_script.algae[7].GetComponent<Alga> ();
		rules.spawnAlga (7, place);
		Alga top = rules.seabed_script.algae[7].GetComponent<Alga> ();
		Until (() => bottom.alga_num < 0);
		Assert.Equal (0, top.alga_num);
		Frames (15);
		Assert.Equal ((false, rules.buffer_alga), (bottom.gameObject.activeSelf, bottom.transform.parent));

		Until (() => !crab.activeSelf);
		Assert.True (crab.transform.position.x > rules.worldScreenWidth / 2);
		Frames (160);
		Assert.True (crab.activeSelf);
	}
}
