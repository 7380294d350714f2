// The start: does the host's part of the island round (the objects its scene would hold), then runs
// the engine stand-in's loop and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static GameObject Prefab(string name, float radius) {
		var g = new GameObject(name);
		g.AddComponent<burncs>();
		if (radius > 0) g.AddComponent<Collider>().radius = radius;
		g.SetActive(false);
		return g;
	}

	static void Main() {
		var bullet = Prefab("bullet", 0.5f);
		bullet.GetComponent<Collider>().isTrigger = true;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<fireforward>();
		var burn = Prefab("burn", 0);
		bullet.GetComponent<fireforward>().burn = burn;
		var crystal = new GameObject("crystal");
		crystal.AddComponent<bingjing>();
		crystal.AddComponent<Collider>().isTrigger = true;
		crystal.SetActive(false);
		new GameObject("pool").AddComponent<pool>().prefabs = new[] { bullet, burn, crystal };

		var player = new GameObject("player") { tag = "Player" };
		var me = player.AddComponent<move>();
		me.sounds = Enumerable.Range(0, 14).Select(i => new AudioClip { name = "se" + i }).ToArray();
		me.weapons = new[] { bullet, bullet };
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider>().radius = 2;
		player.transform.position = new Vector3(0, 400, 0);
		var water = new GameObject("water");
		new GameObject("Main Camera").AddComponent<DistortEffect>();
		new GameObject("HPbar").AddComponent<Image>();
		new GameObject("ENbar").AddComponent<Image>();
		var bar = new GameObject("heightbar");
		bar.AddComponent<Image>();
		bar.AddComponent<heightbar>();

		var item = new GameObject("ITEM");
		for (int i = 0; i < 4; i++) {
			var slot = new GameObject("slot" + i).transform;
			slot.parent = item.transform;
			slot.position = new Vector3(i * 10 - 15, 20, 50);
		}
		var menu = new GameObject("menu");
		menu.SetActive(false);
		var online = new GameObject("Online").AddComponent<Online>();
		online.menu = menu;
		online.items = Enumerable.Repeat(crystal, 6).ToArray();

		var monster = new GameObject("monster") { tag = "monster" };
		var ma = monster.AddComponent<monsteraction>();
		ma.atkmode = 2;
		ma.shootobj = ma.shootobj2 = bullet;
		monster.AddComponent<Collider>().radius = 1;
		monster.transform.position = new Vector3(0, 400, 40);
		var fps = new GameObject("fps").AddComponent<Text>();
		fps.gameObject.AddComponent<fpshow>();

		Engine.Frame();
		Console.WriteLine("晶体: " + string.Join(", ", Enumerable.Range(0, 4).Select(i => GameObject.Find("ItemPick" + i))
			.Select(g => g.name + "=" + g.GetComponent<bingjing>().var + " @" + g.transform.position)));
		float hp = me.hp;
		for (int second = 1; second <= 12; second++) {
			for (int f = 0; f < 50; f++) {
				water.transform.position += new Vector3(0, 0.5f, 0);
				Engine.Frame();
				if (me.hp < hp) Console.WriteLine($"  第{second}秒: 被击中! hp {hp} -> {me.hp}");
				hp = me.hp;
			}
			Console.WriteLine($"{fps.text}  hp:{me.hp}  水位:{bar.GetComponent<Image>().fillAmount:P2}  结束菜单:{menu.activeSelf}");
		}
	}
}
