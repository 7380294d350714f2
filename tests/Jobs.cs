/*
 * Runs the game's scripts one at a time. Each test builds in code the objects its scene needs,
 * steps time with Engine.Frame, and then checks hp, positions, texts, scene names and the messages
 * NanoServer has recorded. Engine, network, chat and online state are static and shared by every
 * test, which is why the assembly attribute turns off parallel runs and the constructor clears
 * that state first. Make, Player, Prefab, Pool and Island build the common scenes. Sent decodes
 * what the local client sent, and Relay feeds in a message as if it came from another client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nanolink;
using NanolinkDemo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the scripts, run in the engine stand-in; each test builds what its scene would hold.
public class Jobs {
	/// <summary>
	/// xUnit creates a new instance for every test, so this runs before each one. Several tests
	/// depend on it, for example the keep-alive test expects NanoServer.sent to be empty after 24
	/// steps, and the chat test expects an empty recvStr.
	/// </summary>
	public Jobs() {
		Engine.Reset();
		NanoClient.disconnect();
		NanoServer.sent.Clear();
		NanoChat.recvStr = string.Empty;
		Online.isonline = false;
	}

	/// <summary>
	/// Returns the added component rather than the object, so callers reach the object through
	/// .gameObject.
	/// </summary>
	static T Make<T>(string name, string tag = "Untagged") where T : Component, new() =>
		new GameObject(name) { tag = tag }.AddComponent<T>();

	/// <summary>
	/// Gives the player fourteen clips so that the indexes later tests compare against (10, 11 and
	/// 13) exist. The blind cover starts inactive. Other tags such as "monster" and "Peer" check
	/// how scripts treat objects that are not the player.
	/// </summary>
	static move Player(string tag = "Player") {
		var p = Make<move>("player", tag);
		p.gameObject.AddComponent<AudioSource>();
		p.gameObject.AddComponent<Collider>().radius = 1;
		p.sounds = Enumerable.Range(0, 14).Select(i => new AudioClip()).ToArray();
		p.blindcover = new GameObject("cover");
		p.blindcover.SetActive(false);
		return p;
	}

	/// <summary>
	/// The template is inactive so it does not take part in frames itself. Tests get working copies
	/// through pool.Get or by the scripts that spawn from it.
	/// </summary>
	static GameObject Prefab<T>(string name) where T : Component, new() {
		var g = new GameObject(name);
		g.AddComponent<T>();
		g.SetActive(false);
		return g;
	}

	// The pool of the island: bullet, burn, laser and crystal.
	static GameObject[] Pool() {
		// The burn is made first because both the bullet and the laser keep a reference to it.
		var burn = Prefab<burncs>("burn");
		var bullet = Prefab<fireforward>("bullet");
		bullet.AddComponent<burncs>();
		bullet.GetComponent<fireforward>().burn = burn;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>().isTrigger = true;
		var laser = Prefab<lineshoot>("laser");
		laser.GetComponent<lineshoot>().burn = burn;
		laser.AddComponent<LineRenderer>();
		var crystal = Prefab<bingjing>("crystal");
		crystal.AddComponent<Collider>().isTrigger = true;
		// The array order is relied on elsewhere: prefabs[0] is the bullet (monster and weapon
		// tests), prefabs[2] is the laser and prefabs[3] is the crystal (Island). The assignment
		// expression returns the array itself.
		return Make<pool>("pool").prefabs = new[] { bullet, burn, laser, crystal };
	}

	/// <summary>
	/// Index i counts messages in the order the local client sent them, so Sent(0) is the first
	/// send of the test.
	/// </summary>
	static Hashtable Sent(int i) => GameSerialize.toHashtable(NanoServer.sent[i]);
	/// <summary>
	/// pairs alternates key and value, for example ("name", "chat", "contents", "hi") becomes two
	/// entries. An odd count throws when pairs[i + 1] is read. from is the sending client's number.
	/// </summary>
	static void Relay(int from, params object[] pairs) {
		var t = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) t[pairs[i]] = pairs[i + 1];
		NanoServer.relay(from, GameSerialize.toBytes(t));
	}
	/// <summary>
	/// Uses a tolerance of 0.01 in distance, so movement that only gets close to its target still
	/// passes.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 0.01f, want + " != " + got);

	[Fact]
	public void DontDestroyTool_outlives_a_scene_load() {
		// One frame runs before the load so the script can mark its object to be kept. The (bool)
		// casts test whether each object still exists.
		var kept = Make<DontDestroyTool>("music").gameObject;
		var other = new GameObject("other");
		Engine.Frame();
		SceneManager.LoadScene("Tower");
		Assert.True((bool)kept);
		Assert.False((bool)other);
	}

	[Fact]
	public void FoollyCube_blanks_the_web_view_takes_the_server_time_and_loads_Tower() {
		var web = Make<WebMediator>("WEBSITE");
		web.Show("http://localhost/");
		// The 1234.5 in instantiationData is the server time that later shows up in
		// aliveUI.servertime.
		Make<FoollyCube>("cube").gameObject.AddComponent<PhotonView>().instantiationData = new object[] { 1234.5 };
		Engine.Frame();
		Assert.Equal("about:blank", web.url);
		Assert.False(web.visible);
		Assert.Equal(1234.5, aliveUI.servertime);
		Assert.Equal("Tower", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void GreenExpEffect_blinds_the_player_that_enters_for_a_while() {
		// far stands 100 units away, outside the gas trigger. The "monster"-tagged player is in
		// range but must not be blinded, so only hit gets the cover. After 160 more steps the
		// cover is off again.
		var far = Player();
		far.transform.position = new Vector3(100, 0, 0);
		var hit = Player();
		var monster = Player("monster");
		Make<GreenExpEffect>("gas").gameObject.AddComponent<Collider>().isTrigger = true;
		Engine.Frame();
		Assert.True(hit.blindcover.activeSelf);
		Assert.False(far.blindcover.activeSelf);
		Assert.False(monster.blindcover.activeSelf);
		Assert.Equal("你被致盲了！", GClient.nowstate);
		Engine.Frame(160);
		Assert.False(hit.blindcover.activeSelf);
	}

	[Fact]
	public void HitSmodeDes_goes_lifetime_seconds_after_it_starts() {
		// A lifetime of 0.5 s lands between the checks at 24 and 26 steps, which matches 50 steps
		// per second (see the fpshow test).
		var h = Make<HitSmodeDes>("hit");
		h.lifetime = 0.5f;
		Engine.Frame(24);
		Assert.True((bool)h.gameObject);
		Engine.Frame(2);
		Assert.False((bool)h.gameObject);
	}

	[Fact]
	public void LvFill_rises_to_the_level_gained_since_the_start_and_stops() {
		// The launcher is made and stepped while Level is still 2, so the fill later measures the
		// gain up to 2.5. The two range checks pin where the fill stands after 250 and after 550
		// steps.
		PlayerPrefs.SetFloat("Level", 2);
		Make<starti>("launcher");
		Engine.Frame();
		PlayerPrefs.SetFloat("Level", 2.5f);
		var fill = Make<Image>("lv");
		fill.gameObject.AddComponent<LvFill>();
		Engine.Frame(250);
		Assert.InRange(fill.fillAmount, 0.45f, 0.55f);
		Engine.Frame(300);
		Assert.InRange(fill.fillAmount, 0.7f, 0.703f);
	}

	[Fact]
	public void NanoChat_sends_shows_wipes_and_clears() {
		PlayerPrefs.SetString("PlayerName", "阿明");
		Make<Online>("Online");
		var input = Make<InputField>("ROOMCHAT");
		input.textComponent = input.gameObject.AddComponent<Text>();
		var chat = Make<NanoChat>("chat");
		chat.scrolltext = Make<Text>("scroll");
		chat.inputtext = input.textComponent;
		// This submit runs before the first frame, and the one below runs with empty text. Neither
		// of them may send anything.
		chat.submit();
		Engine.Frame();
		input.text = string.Empty;
		chat.submit();
		Assert.Empty(NanoServer.sent);
		input.text = "你好";
		chat.submit();
		// A local line is shown as "name : text" with a trailing newline and sent with the same
		// contents, without the newline.
		Assert.Equal("阿明 : 你好\n", chat.scrolltext.text);
		Assert.Equal("阿明 : 你好", Sent(0)["contents"]);
		Assert.Equal(string.Empty, input.text);
		// Relayed contents are shown exactly as received, even when the name part contains a
		// colon.
		Relay(1, "name", "chat", "contents", "b:c : 1");
		Relay(2, "name", "chat", "contents", "d : 2");
		Engine.Frame();
		Assert.Equal("阿明 : 你好\nb:c : 1\nd : 2\n", chat.scrolltext.text);
		// After four more relayed lines, only the newest remains, so the older lines have been
		// wiped somewhere along the way.
		for (int i = 3; i <= 6; i++) {
			Relay(1, "name", "chat", "contents", "e:f : " + i);
			Engine.Frame();
		}
		Assert.Equal("e:f : 6\n", chat.scrolltext.text);
		// Disconnecting clears the scroll text on the next frame.
		NanoClient.disconnect();
		Engine.Frame();
		Assert.Equal(string.Empty, chat.scrolltext.text);
	}

	[Fact]
	public void MainMenu_buttons_set_the_game_and_load_its_scene() {
		var menu = Make<MainMenu>("menu");
		// "nanolink2-level" sets mode NanoLink2, level 8, an empty group and the Nanolink2 scene.
		// "nanolink-room1" sets the NanoLink mode with group "room1".
		menu.onButtonClick("nanolink2-level");
		Assert.Equal(((int)GameMode.NanoLink2, 8, "", "Nanolink2"), (MyNetwork.mode, MyNetwork.level, MyNetwork.group, SceneManager.GetActiveScene().name));
		menu.onButtonClick("nanolink-room1");
		Assert.Equal(((int)GameMode.NanoLink, 8, "room1", "Nanolink"), (MyNetwork.mode, MyNetwork.level, MyNetwork.group, SceneManager.GetActiveScene().name));
		SceneManager.LoadScene("menu");
		// An empty button name and an unknown game leave the active scene unchanged.
		menu.onButtonClick("");
		menu.onButtonClick("nanolink3-lan");
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MyPlayer_moves_by_arrow_and_tap_and_follows_the_others_moves() {
		MyNetwork.mode = (int)GameMode.NanoLink;
		Make<MyNetwork>("network");
		Make<Camera>("Main Camera", "MainCamera");
		// player-0 is the local player. player-1 is moved only by relayed messages from client 1.
		var mine = Make<MyPlayer>("player-0");
		var other = Make<MyPlayer>("player-1");
		Engine.Frame();
		Input.held.Add(KeyCode.UpArrow);
		Engine.Frame();
		Input.held.Clear();
		// One step with the up arrow held sends one move with target (0, 0.5, 0), and only one
		// message results.
		Assert.Equal(new Vector3(0, 0.5f, 0), Sent(0)["target"]);
		Assert.Single(NanoServer.sent);
		// A tap at (520, 300) becomes target (2, 0, 0) through the main camera.
		Input.touches = new[] { new Touch { position = new Vector2(520, 300), phase = TouchPhase.Began } };
		Engine.Frame(10);
		Input.touches = new Touch[0];
		Assert.Equal(new Vector3(2, 0, 0), Sent(1)["target"]);
		Relay(1, "name", "move", "target", new Vector3(3, 1, 0));
		Engine.Frame(100);
		Near(new Vector3(2, 0, 0), mine.transform.position);
		Near(new Vector3(3, 1, 0), other.transform.position);
	}

	[Fact]
	public void OLPlayerUI_gives_the_UI_its_target_and_syncs_hp() {
		Make<aliveUI>("aliveUI");
		var ui = Prefab<PlayerUI>("ui");
		ui.AddComponent<Text>();
		var owner = Player();
		var copy = Player();
		owner.gameObject.AddComponent<OLPlayerUI>().PlayerUiPrefab = ui;
		copy.gameObject.AddComponent<OLPlayerUI>().PlayerUiPrefab = ui;
		// Two steps give each OLPlayerUI time to create its UI from the prefab.
		Engine.Frame(2);
		owner.hp = 70;
		var data = new Queue<object>();
		// The writing stream enqueues the owner's hp into the shared queue, and the reading stream
		// dequeues it into the copy. So the writer must run first.
		owner.GetComponent<OLPlayerUI>().OnPhotonSerializeView(new PhotonStream(true, data), new PhotonMessageInfo());
		copy.GetComponent<OLPlayerUI>().OnPhotonSerializeView(new PhotonStream(false, data), new PhotonMessageInfo());
		Assert.Equal(70f, copy.hp);
		Engine.Frame();
		Assert.Equal("hp:70", GameObject.Find("ui").GetComponent<Text>().text);
		// Destroying both players must also remove their UI objects within two steps.
		GameObject.Destroy(owner.gameObject);
		GameObject.Destroy(copy.gameObject);
		Engine.Frame(2);
		Assert.Null(GameObject.Find("ui"));
	}

	// The island: the pool, six crystal slots, the player and Online.
	static Online Island() {
		var prefabs = Pool();
		var item = new GameObject("ITEM");
		for (int i = 0; i < 6; i++) {
			var slot = new GameObject("slot").transform;
			slot.parent = item.transform;
			slot.position = new Vector3(i * 10 + 10, 0, 0);
		}
		var online = Make<Online>("Online");
		online.items = Enumerable.Repeat(prefabs[3], 6).ToArray();
		online.menu = new GameObject("menu");
		online.menu.SetActive(false);
		online.fireaddbutton = new GameObject("fireadd");
		Player().weapons = new[] { prefabs[0], prefabs[2] };
		return online;
	}

	[Fact]
	public void Online_lays_out_the_crystals_the_same_for_the_same_room() {
		Island();
		Engine.Frame();
		// Each crystal value is a multiple of 100 from 400 to 1000. Building the island a second
		// time yields the same list, so the layout does not change between runs of the same room.
		var values = Enumerable.Range(0, 6).Select(i => GameObject.Find("ItemPick" + i).GetComponent<bingjing>().var).ToList();
		Assert.All(values, v => Assert.True(v % 100 == 0 && v >= 400 && v <= 1000));
		Assert.Null(GameObject.Find("ITEM"));
		Engine.Reset();
		Island();
		Engine.Frame();
		Assert.Equal(values, Enumerable.Range(0, 6).Select(i => GameObject.Find("ItemPick" + i).GetComponent<bingjing>().var));
	}

	[Fact]
	public void Online_sends_a_keep_alive_every_25_steps_while_connected() {
		Island();
		// Nothing is sent during the first 24 steps. The 25th sends one empty message. After
		// disconnecting, 25 more steps add nothing.
		Engine.Frame(24);
		Assert.Empty(NanoServer.sent);
		Engine.Frame();
		Assert.Empty(Assert.Single(NanoServer.sent));
		NanoClient.disconnect();
		Engine.Frame(25);
		Assert.Single(NanoServer.sent);
	}

	[Fact]
	public void Online_buttons_reach_the_player() {
		var online = Island();
		Engine.Frame();
		var p = GameObject.FindWithTag("Player").GetComponent<move>();
		// Switching to weapon 1 plays sounds[11]. Firing for 30 steps takes powernums[1] from 25
		// down to 5 and shows the fire-add button.
		online.changeweapon(1);
		Assert.Equal(1, p.weaponmode);
		Assert.Same(p.sounds[11], p.GetComponent<AudioSource>().clip);
		p.powernums[1] = 25;
		online.monifiring(true);
		Engine.Frame(30);
		Assert.True(online.fireaddbutton.activeSelf);
		Assert.Equal(5f, p.powernums[1]);
		online.monifiring(false);
		online.changeweapon(0);
		// With weapon 0 and speed-up on, 50 steps leave powernums[0] at 2000, play sounds[10],
		// hide the fire-add button and carry the player to z = 20.
		online.monispeedup(true);
		Engine.Frame(50);
		Assert.False(online.fireaddbutton.activeSelf);
		Assert.Equal(2000f, p.powernums[0]);
		Assert.Same(p.sounds[10], p.GetComponent<AudioSource>().clip);
		Near(new Vector3(0, 0, 20), p.transform.position);
	}

	[Fact]
	public void Online_scores_a_touched_crystal_and_carries_out_the_peers_picks_and_creates() {
		var online = Island();
		Engine.Frame();
		var p = GameObject.FindWithTag("Player");
		var crystal = GameObject.Find("ItemPick1");
		int value = crystal.GetComponent<bingjing>().var;
		// Placing the player on the crystal scores its value, hides it and sends a pick message
		// carrying its id.
		p.transform.position = crystal.transform.position;
		Engine.Frame();
		Assert.Equal(value, Online.score);
		Assert.False(crystal.activeSelf);
		Assert.Equal("ItemPick1", Sent(0)["id"]);
		online.createEvent("crystal", new Vector3(1, 2, 3));
		Assert.Equal("create", Sent(1)["name"]);
		Assert.Equal(new Vector3(1, 2, 3), Sent(1)["position"]);
		// A peer's pick removes ItemPick2. A peer's create with id "crystal" produces an object
		// found under the name ItemPick1 at the relayed position.
		Relay(1, "name", "pick", "id", "ItemPick2");
		Relay(1, "name", "create", "id", "crystal", "position", new Vector3(5, 5, 5));
		Engine.Frame();
		Assert.Null(GameObject.Find("ItemPick2"));
		Near(new Vector3(5, 5, 5), GameObject.Find("ItemPick1").transform.position);
	}

	[Fact]
	public void Online_ends_the_round_at_hp_0_and_on_pause() {
		var online = Island();
		Engine.Frame();
		// Death at hp 100 opens the round menu. RequireReceiver makes SendMessage fail if no
		// script handles the pause message.
		GameObject.FindWithTag("Player").GetComponent<move>().death(100, true);
		Assert.True(online.menu.activeSelf);
		online.gameObject.SendMessage("OnApplicationPause", true, SendMessageOptions.RequireReceiver);
		Assert.False(NanoClient.isConnected());
		Assert.Equal("launcher", SceneManager.GetActiveScene().name);
		Assert.Equal("你中途退出了游戏~~", GClient.nowstate);
	}

	[Fact]
	public void displayPlayers_shows_a_slot_while_its_client_was_heard_within_2_s() {
		var slots = Make<displayPlayers>("slots");
		slots.players = new GameObject[10];
		// Slots are matched to objects named player-0 … player-9.
		for (int i = 0; i < 10; i++) new GameObject("player-" + i);
		Make<Online>("Online");
		Engine.Frame();
		Relay(3, "name", "chat", "contents", "hi");
		Engine.Frame(10);
		// Slot 0 shows without any message, and slot 3 shows because client 3 was just heard.
		// After 110 steps in total, which is 2.2 s, slot 3 hides again.
		Assert.Equal(new[] { true, false, false, true, false }, slots.players.Take(5).Select(g => g.activeSelf));
		Engine.Frame(100);
		Assert.False(slots.players[3].activeSelf);
	}

	[Fact]
	public void fireforward_bullets_hit_what_they_should_and_chase() {
		Pool();
		var p = Player();
		p.transform.position = new Vector3(0, 0, 3.05f);
		var own = Player();
		own.transform.position = new Vector3(10, 0, 3.05f);
		var monster = Make<monsteraction>("monster", "monster");
		// The monster is disabled so it does not shoot during the test.
		monster.enabled = false;
		monster.gameObject.AddComponent<Collider>().radius = 1;
		monster.transform.position = new Vector3(20, 0, 3.05f);
		// Bullets start at x = 0, 10, 20 and 40, in line with the player, the owner's own player
		// and the monster at z = 3.05.
		var shots = new[] { 0, 10, 20, 40 }.Select(x => pool.Get("bullet", new Vector3(x, 0, 0), Quaternion.identity)).ToArray();
		// Bullet 1 belongs to "Player", so it passes through own without harm. After 20 steps it
		// stands at z = 1.9, and after 150 more it has been retired.
		shots[1].GetComponent<fireforward>().fatherobjname = "Player";
		var chaser = shots[3].GetComponent<fireforward>();
		chaser.chaseobj = new GameObject("target");
		chaser.chaseobj.transform.position = new Vector3(70, 0, 0);
		chaser.chasefrequent = 0.1f;
		Engine.Frame(20);
		Assert.True(chaser.transform.forward.x > 0.9f);
		// Bullet 0 takes 40 from p, bullet 2 takes one hit from the monster, and the chaser has
		// turned toward the target at x = 70.
		Assert.Equal((60f, 100f, 2), (p.hp, own.hp, monster.hp));
		Assert.Equal(new[] { false, true, false, true }, shots.Select(s => s.activeSelf));
		Assert.Equal(0.6f, GameObject.Find("burn").transform.position.z, 3);
		Near(new Vector3(10, 0, 1.9f), shots[1].transform.position);
		Engine.Frame(150);
		Assert.False(shots[1].activeSelf);
	}

	[Fact]
	public void fireforward_online_hurts_a_Peer_and_is_destroyed() {
		Pool();
		// Online, a bullet that hits a "Peer" deals the same 40 damage and its object is
		// destroyed, not just hidden.
		Online.isonline = true;
		var peer = Player("Peer");
		peer.transform.position = new Vector3(0, 0, 3.05f);
		var shot = pool.Get("bullet", Vector3.zero, Quaternion.identity);
		Engine.Frame(20);
		Assert.Equal(60f, peer.hp);
		Assert.False((bool)shot);
	}

	static firstName Prompt() {
		// The WEBSITE object carries the base url, and the chosen name is appended to it. The
		// frame lets firstName read any saved name.
		var t = Make<TestInterface>("WEBSITE");
		t.gameObject.AddComponent<WebMediator>();
		t.url = "http://localhost/player/";
		var fn = Make<firstName>("prompt");
		fn.my = fn.gameObject;
		fn.myt = t;
		fn.note = Make<Text>("note");
		fn.myinput = Make<InputField>("FNInput");
		Engine.Frame();
		return fn;
	}

	[Fact]
	public void firstName_saves_a_name_of_3_to_9_and_shows_its_page() {
		var fn = Prompt();
		// A name of 2 characters and one of 10 are both rejected with the note, and nothing is
		// saved. A 6-character name is saved, hides the prompt and is percent-escaped into the
		// url.
		foreach (var wrong in new[] { "阿明", "abcdefghij" }) {
			fn.myinput.text = wrong;
			fn.entername();
			Assert.Equal("名字长度不合法,请改至3到9字以内", fn.note.text);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayerName"));
		}
		fn.myinput.text = "小明明abc";
		fn.entername();
		Assert.Equal("小明明abc", PlayerPrefs.GetString("PlayerName"));
		Assert.False(fn.my.activeSelf);
		Assert.Equal("http://localhost/player/%E5%B0%8F%E6%98%8E%E6%98%8Eabc", fn.myt.GetComponent<WebMediator>().url);
	}

	[Fact]
	public void firstName_with_a_saved_name_skips_the_prompt() {
		// With a saved name, the input becomes read-only, the prompt hides and the web view shows.
		PlayerPrefs.SetString("PlayerName", "abc");
		var fn = Prompt();
		Assert.True(fn.myinput.readOnly);
		Assert.False(fn.my.activeSelf);
		Assert.True(fn.myt.GetComponent<WebMediator>().visible);
	}

	[Fact]
	public void fpshow_gives_the_frames_of_the_last_50_steps() {
		var text = Make<Text>("fps");
		text.gameObject.AddComponent<fpshow>();
		// Counts steps per second of game time: 50 steps at scale 1 and 100 at scale 0.5.
		Engine.Frame(50);
		Assert.Equal("fps:50", text.text);
		Time.timeScale = 0.5f;
		Engine.Frame(100);
		Assert.Equal("fps:100", text.text);
	}

	[Fact]
	public void heightbar_follows_hp_water_and_power_and_drowns_by_depth() {
		var p = Player();
		// With hp 50 and power 1000 the bars read 0.5 (so power is full at 2000), and the height
		// bar also reads 0.5 at 10 above the water at y = 425.
		p.hp = 50;
		p.powernums[0] = 1000;
		var water = new GameObject("water");
		water.transform.position = new Vector3(0, 425, 0);
		p.transform.position = new Vector3(0, 435, 0);
		var wave = Make<DistortEffect>("Main Camera");
		var hp = Make<Image>("HPbar");
		var power = Make<Image>("ENbar");
		var bar = Make<Image>("bar");
		bar.gameObject.AddComponent<heightbar>();
		Engine.Frame();
		Assert.Equal((0.5f, 0.5f, 0.5f, 0f), (hp.fillAmount, bar.fillAmount, power.fillAmount, wave.DistortStrength));
		// Each pair holds the offset from the water and the hp after one step. Going from 3 to 0.2
		// costs nothing, going to −1 costs 1.5, going to −100 costs 4.5 and going to −150 costs
		// 10.5.
		foreach (var (delta, hpafter, strength) in new[] { (3f, 50f, 0.023f), (0.2f, 50f, 0.023f), (-1f, 48.5f, 0.023f), (-100f, 44f, 0.023f), (-150f, 33.5f, 0.023f) }) {
			p.transform.position = new Vector3(0, 425 + delta, 0);
			Engine.Frame();
			Assert.Equal((hpafter, strength), (p.hp, wave.DistortStrength));
		}
		Assert.Same(p.sounds[13], p.GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void intrgame_shows_the_texts_at_0_1_speed_until_Space() {
		var text = Make<Text>("intro");
		text.gameObject.AddComponent<intrgame>();
		// The intro slows time to 0.1. After 3000 steps only the first part is shown, and after
		// 6000 the later part has appeared.
		Engine.Frame();
		Assert.Equal(0.1f, Time.timeScale);
		Engine.Frame(3000);
		Assert.StartsWith("你在一次海外探险", text.text);
		Assert.DoesNotContain("高处", text.text);
		Engine.Frame(3000);
		Assert.Contains("高处", text.text);
		// Space clears the text, restores scale 1 and removes the component.
		Input.held.Add(KeyCode.Space);
		Engine.Frame(10);
		Assert.Equal((string.Empty, 1f), (text.text, Time.timeScale));
		Assert.Null(text.GetComponent<intrgame>());
	}

	[Fact]
	public void jianting_reports_a_press_and_a_release() {
		var j = Make<jianting>("button");
		var log = new StringWriter();
		var before = Console.Out;
		// Console output is captured and restored before the check, so later tests write to the
		// real console again.
		Console.SetOut(log);
		j.OnPointerDown(new PointerEventData());
		j.OnPointerUp(new PointerEventData());
		Console.SetOut(before);
		Assert.Equal("Pointer Down..\nPointer Up..\n", log.ToString());
	}

	[Fact]
	public void lineshoot_hits_ends_at_the_hit_with_a_burn_or_draws_50_ahead() {
		Pool();
		var p = Player();
		p.transform.position = new Vector3(0, 0, 10);
		var monster = Make<monsteraction>("monster", "monster");
		monster.enabled = false;
		monster.gameObject.AddComponent<Collider>();
		monster.transform.position = new Vector3(10, 0, 10);
		// Laser 0 stops at z = 9 on the player's collider of radius 1 and leaves a burn there.
		// Laser 1 hits the monster. Laser 2 hits nothing and draws 50 ahead.
		var lasers = new[] { 0, 10, 20 }.Select(x => pool.Get("laser", new Vector3(x, 0, 0), Quaternion.identity)).ToArray();
		Engine.Frame();
		Assert.Equal((60f, 2), (p.hp, monster.hp));
		Near(new Vector3(0, 0, 9), lasers[0].GetComponent<LineRenderer>().GetPosition(1));
		Near(new Vector3(0, 0, 9), GameObject.Find("burn").transform.position);
		Near(new Vector3(20, 0, 50), lasers[2].GetComponent<LineRenderer>().GetPosition(1));
		// The laser stays active for 18 more steps and is gone 3 steps later.
		Engine.Frame(18);
		Assert.True(lasers[2].activeSelf);
		Engine.Frame(3);
		Assert.False(lasers[2].activeSelf);
	}

	[Fact]
	public void monsteraction_mode_1_fires_every_70_steps_and_dies_on_the_third_hit() {
		Pool();
		// In mode 1 the first shot comes on step 50. It is handed back with pool.disvisible, and
		// the next comes 70 steps later, owned by "monster".
		Make<monsteraction>("monster", "monster").shootobj = GameObject.Find("pool").GetComponent<pool>().prefabs[0];
		Engine.Frame(49);
		Assert.Null(GameObject.Find("bullet"));
		Engine.Frame();
		pool.disvisible(GameObject.Find("bullet"));
		Engine.Frame(69);
		Assert.Null(GameObject.Find("bullet"));
		Engine.Frame();
		Assert.Equal("monster", GameObject.Find("bullet").GetComponent<fireforward>().fatherobjname);
		var m = GameObject.Find("monster").GetComponent<monsteraction>();
		// Two deaths leave the monster alive, and the third removes it on the next frame.
		m.death();
		m.death();
		Engine.Frame();
		Assert.True((bool)m.gameObject);
		m.death();
		Engine.Frame();
		Assert.False((bool)m.gameObject);
	}

	[Fact]
	public void monsteraction_mode_2_aims_at_the_player_within_400() {
		Pool();
		var p = Player();
		var m = Make<monsteraction>("monster", "monster");
		m.atkmode = 2;
		m.shootobj2 = GameObject.Find("pool").GetComponent<pool>().prefabs[0];
		// At distance 400 it never fires within 300 steps. At 300 it fires a bullet that chases
		// the player and faces −z, toward the player at the origin.
		m.transform.position = new Vector3(0, 0, 400);
		Engine.Frame(300);
		Assert.Null(GameObject.Find("bullet"));
		m.transform.position = new Vector3(0, 0, 300);
		Engine.Frame(250);
		var shot = GameObject.Find("bullet").GetComponent<fireforward>();
		Assert.Same(p.gameObject, shot.chaseobj);
		Near(new Vector3(0, 0, -1), shot.transform.forward);
	}
}
