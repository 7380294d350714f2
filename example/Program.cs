// The start: does the host's part of the island round (the objects its scene would hold), then runs
// the engine stand-in's loop and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	/// <summary>
	/// Prefabs are left inactive so they run no scripts themselves; the pool hands out active
	/// copies of them.
	/// </summary>
	static GameObject Prefab<T>(string name) where T : Component, new() {
		var g = new GameObject(name);
		g.AddComponent<T>();
		g.SetActive(false);
		return g;
	}

	static void Main() {
		var burn = Prefab<burncs>("burn");
		var bullet = Prefab<burncs>("bullet");
		bullet.AddComponent<fireforward>().burn = burn;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>().isTrigger = true;
		var crystal = Prefab<bingjing>("crystal");
		crystal.AddComponent<Collider>().isTrigger = true;
		// pool.Get finds prefabs by name, so these names must match what callers ask for, such as
		// move firing weapons[0].name.
		new GameObject("pool").AddComponent<pool>().prefabs = new[] { bullet, burn, crystal };

		// The Player tag is what the crystal checks before it scores a touch.
		var me = new GameObject("player") { tag = "Player" }.AddComponent<move>();
		// Fourteen clips, since move plays indices 10 and 12.
		me.sounds = Enumerable.Range(0, 14).Select(i => new AudioClip()).ToArray();
		me.weapons = new[] { bullet };
		me.gameObject.AddComponent<AudioSource>();
		me.gameObject.AddComponent<Collider>().radius = 2;
		me.transform.position = new Vector3(0, 400, 0);
		var water = new GameObject("water");
		new GameObject("Main Camera").AddComponent<DistortEffect>();
		new GameObject("HPbar").AddComponent<Image>();
		new GameObject("ENbar").AddComponent<Image>();
		var bar = new GameObject("heightbar").AddComponent<Image>();
		bar.gameObject.AddComponent<heightbar>();

		var item = new GameObject("ITEM");
		for (int i = 0; i < 4; i++) {
			var slot = new GameObject("slot").transform;
			slot.parent = item.transform;
			slot.position = new Vector3(i * 10 - 15, 20, 50);
		}
		var online = new GameObject("Online").AddComponent<Online>();
		online.menu = new GameObject("menu");
		online.menu.SetActive(false);
		online.items = Enumerable.Repeat(crystal, 6).ToArray();

		var monster = new GameObject("monster") { tag = "monster" }.AddComponent<monsteraction>();
		monster.atkmode = 2;
		monster.shootobj2 = bullet;
		monster.gameObject.AddComponent<Collider>().radius = 1;
		monster.transform.position = new Vector3(0, 400, 40);
		var fps = new GameObject("fps").AddComponent<Text>();
		fps.gameObject.AddComponent<fpshow>();

		// One frame first, so every object's Awake and Start have run before the crystals are
		// looked up by name.
		Engine.Frame();
		Console.WriteLine("晶体: " + string.Join(", ", Enumerable.Range(0, 4).Select(i => GameObject.Find("ItemPick" + i))
			.Select(g => g.name + "=" + g.GetComponent<bingjing>().var + " @" + g.transform.position)));
		for (int second = 1; second <= 12; second++) {
			// 50 frames of 0.02 s make one second at time scale 1, so the run lasts 12 seconds.
			for (int f = 0; f < 50; f++) {
				float hp = me.hp;
				// 0.5 a frame raises the water 25 a second, 300 over the run.
				water.transform.position += new Vector3(0, 0.5f, 0);
				Engine.Frame();
				// hp is read before and after each frame, so only a drop during that frame is
				// reported.
				if (me.hp < hp) Console.WriteLine($"  第{second}秒: 被击中! hp {hp} -> {me.hp}");
			}
			Console.WriteLine($"{fps.text}  hp:{me.hp}  水位:{bar.fillAmount:P1}  结束菜单:{online.menu.activeSelf}");
		}
	}
}
