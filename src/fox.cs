/*
 * Static helpers that the game's scripts call to create objects through foxgrid.call, build clips,
 * animations and pictures, draw random values, read and move transforms, colour and sort sprites,
 * flash and fade on coroutines, sample the tap, switch buttons on and off, and play sounds. Shared
 * state lives in static fields: one random generator, a draw bag per key, a list of turned-off
 * buttons per level, flash counts and saved colours per sprite, and a fade counter that lets a
 * newer fade end an older one. Many helpers read or write fields of g, such as paused,
 * sortingorders, camera, mousepress and resourcesdir.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// The callback type taken by coroutine and emulateupdate.
/// </summary>
public delegate void mydelegate();

// the fox framework's helpers
public static class fox
{
	static System.Random rnd = new System.Random();
	/// <summary>
	/// Each key's items not yet drawn, kept as object so one dictionary serves every T.
	/// </summary>
	static Dictionary<string, List<object>> bags = new Dictionary<string, List<object>>();
	/// <summary>
	/// Per level, the buttons that disableallbuttons turned off, kept so enableallbuttons can turn
	/// back exactly those.
	/// </summary>
	static Dictionary<int, List<tk2dUIItem>> offbuttons = new Dictionary<int, List<tk2dUIItem>>();
	/// <summary>
	/// Raised by each fadescreen; a running fade stops as soon as it sees a newer id.
	/// </summary>
	static int fadeid;

	public static void AddMany<T>(this List<T> list, params T[] items)
	{
		list.AddRange(items);
	}

	public static void trace(string s)
	{
		Debug.Log(s);
	}

	// make and wait, through the scene's foxcall
	public static GameObject make(string nama, float xx, float yy, Transform myparent = null, string sortinglayer = "all", int sortingorder = 0)
	{
		return foxgrid.call.make(nama, xx, yy, myparent, sortinglayer, sortingorder);
	}

	public static void coroutine(mydelegate thefunction, float delay, bool delayInFrames = false)
	{
		foxgrid.call.coroutine(thefunction, delay, delayInFrames);
	}

	/// <summary>
	/// It has no end of its own, so whoever runs it must stop it; while g.paused is not 0 or mb is
	/// inactive it still yields each step but skips loop.
	/// </summary>
	public static IEnumerator<float> emulateupdate(mydelegate loop, MonoBehaviour mb)
	{
		while (true)
		{
			if (g.paused == 0 && mb.isActiveAndEnabled) loop();
			yield return 0f;
		}
	}

	// acts: a clip, an animation or a picture as a child
	static GameObject attach(string nama, float xx, float yy, Transform myparent, bool withsprite)
	{
		// With withsprite, the sprite goes on a child named a, which setpivot later offsets;
		// SetParent with false keeps local values, so xx and yy end up local to myparent.
		GameObject mc = new GameObject(nama);
		if (withsprite)
		{
			GameObject a = new GameObject("a");
			a.transform.SetParent(mc.transform, false);
			a.AddComponent<tk2dSprite>();
		}
		mc.transform.SetParent(myparent, false);
		mc.transform.localPosition = new Vector3(xx, yy, 0);
		return mc;
	}

	static GameObject setlayer(foxmovieclip mc, string sortinglayer, int sortingorder)
	{
		mc.sortinglayer = sortinglayer;
		mc.sortingorder = sortingorder;
		return mc.go;
	}

	public static GameObject attachmovie(string nama, float xx, float yy, Transform myparent, string sortinglayer = "all", int sortingorder = 0)
	{
		return setlayer(attach(nama, xx, yy, myparent, true).AddComponent<foxclip>(), sortinglayer, sortingorder);
	}

	public static GameObject attachani(string nama, float xx, float yy, Transform myparent, string sortinglayer = "all", int sortingorder = 0, bool playing = true)
	{
		foxanimation ani = attach(nama, xx, yy, myparent, false).AddComponent<foxanimation>();
		ani.aniname = nama;
		ani.playing = playing;
		return setlayer(ani, sortinglayer, sortingorder);
	}

	public static GameObject attachpic(string nama, float xx, float yy, Transform myparent, string sortinglayer, int sortingorder, float pivotx, float pivoty)
	{
		foxpicture pic = attach(nama, xx, yy, myparent, true).AddComponent<foxpicture>();
		pic.pivotX = pivotx;
		pic.pivotY = pivoty;
		return setlayer(pic, sortinglayer, sortingorder);
	}

	// random
	public static int random(int num)
	{
		// Gives 0 to num - 1, and 0 instead of an exception when num is 0 or less.
		return num > 0 ? rnd.Next(num) : 0;
	}

	public static float randomf(float num)
	{
		return (float)rnd.NextDouble() * num;
	}

	// draws without repeats: each key has a bag that refills from the list when it is empty
	public static T getrandom<T>(List<T> list, string key)
	{
		// Items dropped from the list since the last draw are removed from the bag, and an empty
		// bag is refilled from the list, so with a, b, c each comes once in random order before
		// any repeats; an item listed twice is drawn twice per round, and an empty list gives
		// default(T).
		if (!bags.ContainsKey(key)) bags[key] = new List<object>();
		List<object> bag = bags[key];
		bag.RemoveAll(o => !list.Contains((T)o));
		if (bag.Count == 0) foreach (T o in list) bag.Add(o);
		if (bag.Count == 0) return default(T);
		int i = random(bag.Count);
		T pick = (T)bag[i];
		bag.RemoveAt(i);
		return pick;
	}

	public static void resetrandom(string key)
	{
		// The next draw for this key then starts from a full bag.
		bags.Remove(key);
	}

	public static T shift<T>(List<T> list)
	{
		// An empty list throws here.
		T first = list[0];
		list.RemoveAt(0);
		return first;
	}

	public static bool isEven(int num)
	{
		// For negative odd numbers % gives -1, so they count as odd too.
		return num % 2 == 0;
	}

	public static Color hex2color(string hex)
	{
		hex = hex.TrimStart('#');
		// Needs six hex digits after any leading #; alpha is 1, so "#ff8000" gives red 1, green
		// about 0.5, blue 0.
		return new Color(System.Convert.ToInt32(hex.Substring(0, 2), 16) / 255f, System.Convert.ToInt32(hex.Substring(2, 2), 16) / 255f, System.Convert.ToInt32(hex.Substring(4, 2), 16) / 255f);
	}

	public static Quaternion quaternion(float angle)
	{
		return Quaternion.Euler(0, 0, angle);
	}

	// position and scale of a GameObject or a Transform
	static Transform t(Object obj)
	{
		// Anything that is not a GameObject is cast to Component, so other kinds of Object throw.
		return obj is GameObject ? ((GameObject)obj).transform : ((Component)obj).transform;
	}

	/// <summary>
	/// x and y are local to the parent; wx and wy are in world space.
	/// </summary>
	public static float x(Object obj) { return t(obj).localPosition.x; }
	public static float y(Object obj) { return t(obj).localPosition.y; }
	public static float wx(Object obj) { return t(obj).position.x; }
	public static float wy(Object obj) { return t(obj).position.y; }
	public static float scaleX(Object obj) { return t(obj).localScale.x; }

	public static void move(Object obj, float xs, float ys)
	{
		t(obj).localPosition += new Vector3(xs, ys, 0);
	}

	public static void setpos(Object obj, float nx, float ny)
	{
		t(obj).localPosition = new Vector3(nx, ny, t(obj).localPosition.z);
	}

	public static void sety(Object obj, float ny)
	{
		setpos(obj, x(obj), ny);
	}

	public static void setro(Object obj, float r)
	{
		t(obj).localEulerAngles = new Vector3(0, 0, r);
	}

	public static void setscale(Object obj, float sx, float sy)
	{
		t(obj).localScale = new Vector3(sx, sy, t(obj).localScale.z);
	}

	// the bounds of every renderer under it
	public static Bounds getbounds(Object obj)
	{
		// With no renderers it is a zero-size box at the object's world position; the first
		// renderer's bounds replace it, so that position is not forced into the result.
		Bounds bs = new Bounds(t(obj).position, Vector3.zero);
		bool first = true;
		foreach (Renderer r in t(obj).GetComponentsInChildren<Renderer>())
		{
			if (first) bs = r.bounds;
			else bs.Encapsulate(r.bounds);
			first = false;
		}
		return bs;
	}

	public static float getwid(Object obj) { return getbounds(obj).size.x; }
	public static float gethei(Object obj) { return getbounds(obj).size.y; }

	// sorting
	public static void setsortinglayer(tk2dBaseSprite sprite, string layer)
	{
		sprite.GetComponent<Renderer>().sortingLayerName = layer;
	}

	public static void setsortingorder(tk2dBaseSprite sprite, int order)
	{
		sprite.SortingOrder = order;
	}

	public static void sortinggroup(GameObject go, string layer, int order)
	{
		SortingGroup sg = go.GetComponent<SortingGroup>() ?? go.AddComponent<SortingGroup>();
		sg.sortingLayerName = layer;
		sg.sortingOrder = order;
	}

	public static void clearsortingorders()
	{
		// The loop runs over a copy of the keys, so the dictionary is written only outside its own
		// enumeration.
		foreach (string layer in new List<string>(g.sortingorders.Keys)) g.sortingorders[layer] = 0;
	}

	public static void cekdepthlimit(string layer)
	{
		// Wraps a layer's counter to 0 once past 30000, below the 32767 top of Unity's 16-bit
		// sorting order; a layer not in the dictionary throws.
		if (g.sortingorders[layer] > 30000) g.sortingorders[layer] = 0;
	}

	// pictures and colours
	public static void setpic(tk2dBaseSprite sprite, string nama)
	{
		sprite.SetSprite(nama);
	}

	public static void setpic(GameObject go, string nama)
	{
		// Takes the first sprite in the hierarchy, inactive ones included; with none it throws.
		setpic(go.GetComponentsInChildren<tk2dBaseSprite>(true)[0], nama);
	}

	// a picture in several pieces: nama_1, nama_2, ...
	public static void setpicmulti(GameObject go, string nama)
	{
		tk2dBaseSprite[] sprites = go.GetComponentsInChildren<tk2dBaseSprite>(true);
		// Sprites in hierarchy order get nama_1, nama_2 and so on: three sprites and "door" give
		// door_1 to door_3.
		for (int i = 0; i < sprites.Length; i++) setpic(sprites[i], nama + "_" + (i + 1));
	}

	public static void setpivot(Transform tr, float pivotx, float pivoty)
	{
		Transform a = tr.Find("a");
		// Moving child a by minus the pivot puts the pivot at the parent's origin, so rotation and
		// scale turn about it.
		if (a != null) a.localPosition = new Vector3(-pivotx, -pivoty, 0);
	}

	public static void switchshader(tk2dBaseSprite sprite, Shader shader)
	{
		// Reading material gives this renderer its own copy, so other sprites keep their shader.
		if (shader != null) sprite.GetComponent<Renderer>().material.shader = shader;
	}

	public static void tint(tk2dBaseSprite sprite, Color c)
	{
		sprite.color = new Color(c.r, c.g, c.b, sprite.color.a);
	}

	public static void setalpha(tk2dBaseSprite sprite, float alpha)
	{
		Color c = sprite.color;
		c.a = alpha;
		sprite.color = c;
	}

	// the colour a sprite had before the flashes on it began, and how many of them run
	static Dictionary<tk2dBaseSprite, Color> flashback = new Dictionary<tk2dBaseSprite, Color>();
	/// <summary>
	/// flashback holds the colour from before the first of the overlapping flashes on a sprite,
	/// flashes how many run on it.
	/// </summary>
	static Dictionary<tk2dBaseSprite, int> flashes = new Dictionary<tk2dBaseSprite, int>();

	// flashes between two tints for a while, then back to the colour it had
	public static void tintflash(tk2dBaseSprite sprite, Color c1, Color c2, float waktu)
	{
		foxgrid.call.StartCoroutine(flash(sprite, c1, c2, waktu));
	}

	static IEnumerator flash(tk2dBaseSprite sprite, Color c1, Color c2, float waktu)
	{
		// Only the first of overlapping flashes records the colour, so a later one does not save a
		// tint as the colour to return to.
		if (!flashes.ContainsKey(sprite))
		{
			flashes[sprite] = 0;
			flashback[sprite] = sprite.color;
		}
		flashes[sprite]++;
		Color back = flashback[sprite];
		// Swaps tint every 0.1 s while i * 0.1 < waktu: waktu 0.35 gives c1, c2, c1, c2, then the
		// restore 0.4 s after the start; a destroyed sprite ends it early.
		for (int i = 0; i * 0.1f < waktu && sprite; i++)
		{
			tint(sprite, isEven(i) ? c1 : c2);
			yield return new WaitForSeconds(0.1f);
		}
		// Only the last flash still running restores the colour and clears the entries.
		if (--flashes[sprite] > 0) yield break;
		flashes.Remove(sprite);
		flashback.Remove(sprite);
		if (sprite) sprite.color = back;
	}

	// a pop: from a little smaller to its scale times animation, with an elastic ease
	public static void jiggle(Transform objek, float tweenduration, float animation, float easeovershoot, int cekfx = 1, bool rel = false, float delay = 0)
	{
		// Completing earlier tweens first lets the scale be read at their end value, not
		// mid-tween, before it is multiplied.
		objek.DOKill(true);
		Vector3 ska = objek.localScale * animation;
		// Scale 1, animation 1 and easeovershoot 0.8 jump to 0.8, then spring back to 1.
		objek.localScale = ska * easeovershoot;
		objek.DOScale(ska, tweenduration).SetEase(Ease.OutElastic).SetDelay(delay);
	}

	// a screen of one colour over the camera: speed > 0 fades it out from full, speed < 0 fades it in
	public static void fadescreen(float speed, string hex)
	{
		// One fadescreen object is reused, or made under the camera the first time.
		GameObject screen = GameObject.Find("fadescreen");
		if (screen == null)
		{
			screen = new GameObject("fadescreen");
			screen.AddComponent<tk2dSprite>();
			screen.transform.SetParent(g.camera.transform, false);
		}
		tk2dBaseSprite sprite = screen.GetComponent<tk2dBaseSprite>();
		sprite.color = hex2color(hex);
		setalpha(sprite, speed > 0 ? 1 : 0);
		foxgrid.call.StartCoroutine(fade(sprite, speed, ++fadeid));
	}

	static IEnumerator fade(tk2dBaseSprite sprite, float speed, int id)
	{
		while (id == fadeid && sprite && (speed > 0 ? sprite.color.a > 0 : sprite.color.a < 1))
		{
			// speed is the alpha change per frame, not per second: 0.05 clears full alpha in 20
			// frames.
			setalpha(sprite, Mathf.Clamp01(sprite.color.a - speed));
			yield return null;
		}
	}

	public static void cekscreenextents()
	{
		g.camera = tk2dCamera.Instance;
		g.screenwid = g.camera.ScreenExtents.width;
		g.hscreenwid = g.screenwid / 2f;
	}

	public static void pausegame(bool pause)
	{
		g.paused = pause ? 1 : 0;
		// Time scale 0 stops everything driven by Time.deltaTime, and g.paused stops emulateupdate
		// loops.
		Time.timeScale = pause ? 0 : 1;
	}

	// the tap: mouseclick on the frame it is pressed, mousepress counts the frames it is held
	public static void cekinput()
	{
		g.mouseclick = Input.GetMouseButtonDown(0);
		// Held frames count up from 1 on the first frame and drop to 0 on release, so this must
		// run once every frame.
		g.mousepress = Input.GetMouseButton(0) ? g.mousepress + 1 : 0;
	}

	// buttons: disableallbuttons turns off every button on, under a level that enableallbuttons turns back on
	public static void disableallbuttons(int level)
	{
		List<tk2dUIItem> off = new List<tk2dUIItem>();
		foreach (tk2dUIItem b in Object.FindObjectsOfType<tk2dUIItem>())
		{
			// Buttons already off are not recorded, so enableallbuttons leaves them off; a second
			// call at the same level replaces that level's list.
			if (!b.enabled) continue;
			b.enabled = false;
			off.Add(b);
		}
		offbuttons[level] = off;
	}

	public static void enableallbuttons(int level)
	{
		if (!offbuttons.ContainsKey(level)) return;
		// Buttons destroyed since are skipped.
		foreach (tk2dUIItem b in offbuttons[level]) if (b != null) b.enabled = true;
		offbuttons.Remove(level);
	}

	public static void enablebutton(tk2dUIItem b)
	{
		b.enabled = true;
	}

	public static void enablebuttonsinchildren(GameObject go)
	{
		setbuttons(go, true);
	}

	public static void disablebuttonsinchildren(GameObject go)
	{
		setbuttons(go, false);
	}

	static void setbuttons(GameObject go, bool on)
	{
		if (go == null) return;
		foreach (tk2dUIItem b in go.GetComponentsInChildren<tk2dUIItem>(true)) b.enabled = on;
	}

	public static GameObject find(string nama)
	{
		// The second try matches a copy named by Instantiate, which adds (Clone) to the name.
		return GameObject.Find(nama) ?? GameObject.Find(nama + "(Clone)");
	}

	public static void setactivechildren(GameObject go, bool on)
	{
		// Only direct children, not deeper ones.
		foreach (Transform c in go.transform) c.gameObject.SetActive(on);
	}

	// the box around a text, margin pixels wider on each side
	public static void fitbox(tk2dSlicedSprite box, TMPro.TextMeshPro tmp, int margin)
	{
		Vector2 size = tmp.GetPreferredValues();
		// Text size 2 by 0.5 with margin 10 gives a box of 220 by 70.
		box.dimensions = new Vector2(size.x * 100 + 2 * margin, size.y * 100 + 2 * margin);
	}

	// sounds, from Resources/sounds, on audio sources under foxcall
	internal static AudioClip sound(string nama)
	{
		// Resources.Load gives null when no clip has that path.
		return Resources.Load<AudioClip>(g.resourcesdir + "sounds/" + nama);
	}

	internal static AudioSource source(string nama)
	{
		// Each name has one child source under foxgrid.call, made the first time, so voice, sfx
		// and music each keep reusing theirs.
		Transform s = foxgrid.call.transform.Find(nama);
		if (s == null)
		{
			s = new GameObject(nama).transform;
			s.SetParent(foxgrid.call.transform);
			s.gameObject.AddComponent<AudioSource>();
		}
		return s.GetComponent<AudioSource>();
	}

	public static void playsound(string nama, float volume = 1f, float delay = 0f)
	{
		// With a delay the sound is handed to a new foxdelayedsound object with its name, volume
		// and delay.
		if (delay > 0)
		{
			foxdelayedsound later = new GameObject("foxdelayedsound").AddComponent<foxdelayedsound>();
			later.nama = nama;
			later.volume = volume;
			later.delay = delay;
			return;
		}
		// PlayOneShot lets several effects overlap on the one sfx source.
		source("sfx").PlayOneShot(sound(nama), volume);
	}

	public static void playbuttonsfx()
	{
		playsound("zbutton");
	}

	// the looping music: the same one goes on unless restart; fadein brings it up after delay
	public static void playbackgroundmusic(string nama, float volume, bool restart, float delay, bool fadein, float fadetime)
	{
		AudioSource music = source("music");
		AudioClip clip = sound(nama);
		// The same clip already playing goes on uninterrupted unless restart is set.
		if (!restart && music.isPlaying && music.clip.name == clip.name) return;
		// Stops a fade-in still running on this source, found by the id that SetId gives it below.
		DOTween.Kill(music);
		music.clip = clip;
		music.loop = true;
		music.volume = fadein ? 0 : volume;
		music.Play();
		// The clip plays at volume 0 through the delay, then rises to volume over fadetime.
		if (fadein) DOTween.To(() => music.volume, v => music.volume = v, volume, fadetime).SetDelay(delay).SetId(music);
	}
}
