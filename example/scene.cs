// The host's part: what Unity does when it loads the game's main scene. It builds the scene's objects and the
// prefabs that fox.make asks for, as the game's scene and prefabs would hold them, with blank placeholder art.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds the main scene for Host.load: the objects the game's scripts start with, wired to one
/// another through their fields, plus the prefab assets that fox.make copies, made once per
/// process.
/// </summary>
public static class scene
{
	/// <summary>
	/// Prefabs are registered as assets, which Host.load does not destroy, so later loads keep the
	/// first set and skip building another.
	/// </summary>
	static bool prefabsmade;

	public static void load()
	{
		// Host.load destroys the previous scene's unkept roots and runs build while loading is
		// raised, so no Awake or OnEnable fires mid-build. Every field set below, such as
		// follow.pl or p.coll, is in place before the first script wakes.
		Host.load(build);
	}

	static void build()
	{
		if (!prefabsmade) prefabs();
		prefabsmade = true;
		// Guarded by name, so a load adds no second foxcall object when one of that name already
		// exists.
		if (GameObject.Find("__foxcall") == null) obj("__foxcall", null).AddComponent<foxcall>();

		GameObject cam = obj("camera", null);
		cam.AddComponent<tk2dCamera>();
		followplayer follow = cam.AddComponent<followplayer>();

		GameObject pl = obj("player", null);
		sprite(pl, 0.8f, 1.4f);
		pl.AddComponent<Rigidbody2D>();
		player p = pl.AddComponent<player>();
		follow.pl = pl;
		// Each player box spans y 0 to 1.2 and x -0.3 to 0.3 (centre 0.6, height 1.2), inside the
		// 1.4-tall sprite.
		p.coll = box(obj("coll", pl), "Untagged", 0, 0.6f, 0.6f, 1.2f).gameObject;
		p.flycoll = box(obj("flycoll", pl), "Untagged", 0, 0.6f, 0.6f, 1.2f).gameObject;
		p.coll.layer = p.flycoll.layer = 2;
		p.flycoll.SetActive(false);
		p.trail = obj("trail", pl);
		p.trail.AddComponent<TrailRenderer>();
		p.trail.SetActive(false);
		// pendulum.awaken finds the player through tr.parent, so this object must stay a direct
		// child of the player object.
		obj("pendulum", pl).AddComponent<pendulum>();
		p.groundcollider = obj("groundcollider", null);
		p.groundcollider.tag = "ground";
		// The ground is 1,000,000 wide and 1 tall, shifted down half its height, so it spans y -1
		// to 0. Its top is the line at y 0 that sprites stand on.
		p.groundcollider.AddComponent<BoxCollider2D>().size = new Vector2(1000000, 1);
		p.groundcollider.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.5f);

		p.background = obj("background", null);
		p.background1 = obj("background1", null);
		p.clouds1 = layer(p.background1, "clouds1", null, 0, 0);
		p.clouds2 = layer(p.background1, "clouds2", null, 0, 0);
		p.houses = layer(p.background1, "houses", null, 0, 0);
		p.fences = layer(p.background1, "fences", null, 0, 0);
		p.trees1 = layer(p.background1, "trees1", "tree1", 0, 1);
		p.trees2 = layer(p.background1, "trees2", "tree2", 0, 2);
		p.background2 = obj("background2", null);
		p.parkclouds1 = layer(p.background2, "parkclouds1", null, 0, 0);
		p.parkclouds2 = layer(p.background2, "parkclouds2", null, 0, 0);
		p.parkgrass1 = layer(p.background2, "parkgrass1", null, 0, 0);
		p.parkgrass2 = layer(p.background2, "parkgrass2", null, 0, 0);
		p.parktrees1 = layer(p.background2, "parktrees1", "tree1", 0, 1);
		p.parktrees2 = layer(p.background2, "parktrees2", "tree2", 0, 2);
		p.background3 = obj("background3", null);
		p.desertclouds1 = layer(p.background3, "desertclouds1", null, 0, 0);
		p.desertclouds2 = layer(p.background3, "desertclouds2", null, 0, 0);
		p.deserthills = layer(p.background3, "deserthills", null, 0, 0);
		p.desertland1 = layer(p.background3, "desertland1", null, 0, 0);
		p.desertland2 = layer(p.background3, "desertland2", null, 0, 0);
		p.background4 = obj("background4", null);
		p.fairclouds1 = layer(p.background4, "fairclouds1", null, 0, 0);
		p.fairclouds2 = layer(p.background4, "fairclouds2", null, 0, 0);
		p.fair1 = layer(p.background4, "fair1", null, 0, 0);
		p.fairtree1 = layer(p.background4, "fairtree1", "tree1", 0, 1);
		p.fairtree2 = layer(p.background4, "fairtree2", "tree2", 0, 2);
		p.background5 = obj("background5", null);
		// the clouds of each earth background stand still in its sky, which the player's background moves leave alone
		foreach (GameObject bg in new[] { p.background1, p.background2, p.background3, p.background4, p.background5 }) layer(bg, "sky", "simplecloud", 0, 0);
		p.backgroundvoid = obj("backgroundvoid", null);
		p.void1 = layer(p.backgroundvoid, "void1", "voidrock", 0, 2);
		p.backgroundspace = obj("backgroundspace", null);
		p.space = layer(p.backgroundspace, "space", null, 0, 0);
		p.backgroundpaper = obj("backgroundpaper", null);
		p.backgrounddrawing = obj("backgrounddrawing", null);
		p.drawings = layer(p.backgrounddrawing, "drawings", null, 0, 0);
		p.backgroundbutterflies = obj("backgroundbutterflies", null);

		GameObject bar = obj("energybar", null, 1, 6);
		energybar e = bar.AddComponent<energybar>();
		e.frame = obj("frame", bar).AddComponent<tk2dSlicedSprite>();
		e.barbg = obj("barbg", bar).AddComponent<tk2dSprite>();
		e.bar = obj("bar", bar).AddComponent<tk2dSprite>();
		p.energybar = bar.transform;

		// Children of the camera keep their place on screen. Built inactive, they are skipped by
		// the load's wake-up, so their scripts get Awake only when first shown.
		p.popgoal = obj("popgoal", cam, 5, 4);
		popgoal goal = p.popgoal.AddComponent<popgoal>();
		goal.bar = obj("bar", p.popgoal).AddComponent<tk2dSlicedSprite>();
		goal.txt = text(p.popgoal, "text");
		p.popgoal.SetActive(false);
		p.buttoncontinue = obj("buttoncontinue", cam, 5, 2);
		button(p.buttoncontinue, pl, "respawn");
		p.continuetext = text(p.buttoncontinue, "text");
		p.continueterm.mTerm = "continue";
		p.buttoncontinue.SetActive(false);
		p.popend = obj("popend", cam, 5, 3);
		endinfo end = p.popend.AddComponent<endinfo>();
		end.txt1 = text(p.popend, "score");
		end.txt2 = text(p.popend, "coins");
		end.txt3 = text(p.popend, "highscore");
		end.newbestscore = obj("newbestscore", p.popend);
		end.confetti = obj("confetti", p.popend);
		end.newbestscore.SetActive(false);
		end.confetti.SetActive(false);
		p.popend.SetActive(false);

		obj("start", null).AddComponent<start>();
		GameObject stats = obj("statistics", null);
		stats.AddComponent<statistics>();
		text(stats, "score");
		text(stats, "coins");
		text(stats, "multiplier");
	}

	// a scene object; under a parent it keeps its local place
	public static GameObject obj(string nama, GameObject parent, float xx = 0, float yy = 0)
	{
		// SetParent keeps local values, and localPosition is set after it, so xx and yy are always
		// relative to the parent, or world coordinates for a root.
		GameObject o = new GameObject(nama);
		if (parent != null) o.transform.SetParent(parent.transform, false);
		o.transform.localPosition = new Vector3(xx, yy, 0);
		return o;
	}

	// blank placeholder art: the "a" child a foxmovieclip draws with, wid x hei, standing on the object's origin
	public static tk2dSprite sprite(GameObject o, float wid = 1, float hei = 1)
	{
		// The child sits at half the height, so a centred sprite scaled to hei covers y 0 to hei.
		// The player's 1.4 runs from 0 to 1.4, centred at 0.7.
		tk2dSprite s = obj("a", o, 0, hei / 2).AddComponent<tk2dSprite>();
		s.scale = new Vector3(wid, hei, 1);
		return s;
	}

	public static BoxCollider2D box(GameObject o, string tag, float xx, float yy, float wid, float hei)
	{
		// The tag goes on the object holding the collider. Every box is a trigger, which
		// Host.physics needs from at least one collider of each pair it reports.
		o.tag = tag;
		BoxCollider2D b = o.AddComponent<BoxCollider2D>();
		b.isTrigger = true;
		b.offset = new Vector2(xx, yy);
		b.size = new Vector2(wid, hei);
		return b;
	}

	public static TextMeshPro text(GameObject parent, string nama)
	{
		GameObject o = obj(nama, parent);
		o.AddComponent<I2.Loc.Localize>();
		return o.AddComponent<TextMeshPro>();
	}

	// a tk2d button that tells target to run method when clicked
	public static tk2dUIItem button(GameObject o, GameObject target, string method)
	{
		tk2dUIItem b = o.AddComponent<tk2dUIItem>();
		b.sendMessageTarget = target;
		b.SendMessageOnClickMethodName = method;
		return b;
	}

	static GameObject layer(GameObject background, string nama, string scenery, float xx, float yy)
	{
		GameObject l = obj(nama, background);
		if (scenery != null) piece(obj(scenery, l, xx, yy), scenery);
		return l;
	}

	public static GameObject prefab(string nama)
	{
		GameObject o = new GameObject(nama);
		Host.asset("prefabs/" + nama, o);
		return o;
	}

	// a piece of scenery with its script
	static void piece(GameObject o, string nama)
	{
		sprite(o);
		// The script is looked up by the scenery's own name in the assembly that holds player, so
		// every name passed here needs a class of exactly that name.
		o.AddComponent(typeof(player).Assembly.GetType(nama));
	}

	// a person, standing, with the head collider on top
	static T person<T>(string nama) where T : enemy
	{
		// Sizes come from g.allwid and g.allhei, with 1.5 by 1.8 for names they lack. pencil2,
		// alphabet and butterfly are such names, because g's static constructor adds them to its
		// list only after setting sizes.
		GameObject o = prefab(nama);
		float wid = g.allwid.ContainsKey(nama) ? g.allwid[nama] : 1.5f, hei = g.allhei.ContainsKey(nama) ? g.allhei[nama] : 1.8f;
		sprite(o, wid, hei);
		// At 1.8 tall, the head box is centred at 1.7 with height 0.2, covering 1.6 to 1.8 and 1.2
		// of the 1.5 width. The en15 and en40 box, centred at 2.7 with height 1.8, spans 1.8 to
		// 3.6, right on top. The pencil2 body spans 0 to 1.6 and ends where the head box begins.
		box(obj("headcollider", o), "head", 0, hei - 0.1f, 0.8f * wid, 0.2f);
		// the high obstacle stands tall above the head
		if (nama == "en15" || nama == "en40") box(obj("attack", o), "enemyattack", 0, 1.5f * hei, 0.5f * wid, hei);
		// a pencil's body under its tip is the pencil world's high obstacle
		if (nama == "pencil2") box(obj("attack", o), "enemyattack", 0, 0.5f * hei - 0.1f, 0.5f * wid, hei - 0.2f);
		return o.AddComponent<T>();
	}

	static void prefabs()
	{
		// These are the same names that g's static constructor gives hit animations, each built as
		// a plain enemy.
		List<string> people = new List<string>(g.enemytype) { "en11", "en28", "en29", "en31", "en35", "en36", "en37", "en58", "en59",
			"bonus9", "pencil2", "alphabet", "butterfly" };
		people.AddRange(g.bonustype);
		foreach (string nama in people) person<enemy>(nama);
		foreach (string nama in g.voidenemytype) person<voidball>(nama);
		foreach (string nama in g.flyingenemytype) person<flyingenemy>(nama);
		person<flyingenemy>("duck");
		person<movinginvader>("en101");
		foreach (string nama in new[] { "garbage", "cop2" })
		{
			// For these two, the trigger box sits on the root itself, tagged obstacle, and covers
			// 0 to hei. cop2, at 0.6 by 1, is centred at 0.5. Both names must be in g.allwid and
			// g.allhei, which are indexed here with no fallback.
			GameObject o = prefab(nama);
			sprite(o, g.allwid[nama], g.allhei[nama]);
			box(o, "obstacle", 0, g.allhei[nama] / 2, g.allwid[nama], g.allhei[nama]);
			o.AddComponent<enemy>();
		}
		foreach (string nama in new[] { "simplecloud", "tree1", "tree2", "voidrock", "storyfence", "storyhouse", "storypeople", "storystreet", "storytree",
			"beam", "trampoline", "voidportal" })
			piece(prefab(nama), nama);
		// Only a sprite, with no script: commonclass.highlight places a copy above a person.
		sprite(prefab("highlight"));
		foreach (string nama in new[] { "UFO", "alanflyaway", "bonus4fly", "bigcoins", "coinrain", "fxbounce", "fxbounce2", "fxhit", "fxhitpencil",
			"fxexplosion1", "fxboost", "fxbutterflies", "fxheart", "fxtrampoline", "fxrotatingrays2" })
		{
			// Each effect copy gets the placeholder script and is removed a second after it
			// starts.
			GameObject o = prefab(nama);
			sprite(o);
			o.AddComponent<placeholder>();
		}
		popups();
	}

	static void popups()
	{
		GameObject o = prefab("popmultiplier");
		popmultiplier pm = o.AddComponent<popmultiplier>();
		pm.txt = text(o, "text");
		pm.multiplier.mTerm = "multiplier";
		o = prefab("popscoremessage");
		popscoremessage ps = o.AddComponent<popscoremessage>();
		ps.txt1 = text(o, "message");
		ps.txt2 = text(o, "bonus");
		message<popmessage>("popmessage");
		message<pophint>("pophint");
		message<popcoins>("popcoins");
		message<popscore>("popscore");
		o = prefab("pophits");
		o.AddComponent<pophits>();
		text(o, "hits");
		text(o, "text");
		o = prefab("popearning");
		popearning pe = o.AddComponent<popearning>();
		pe.tmp1 = text(o, "score");
		pe.tmp2 = text(o, "tips");
		obj("fxflash", o).SetActive(false);
		o = prefab("popbonusname");
		o.AddComponent<popbonusname>();
		text(o, "text1");
		o = prefab("popstageclear");
		o.AddComponent<popstageclear>().txt = text(o, "text");
		o = prefab("popachievementnotification");
		popachievementnotification pn = o.AddComponent<popachievementnotification>();
		pn.txt = text(o, "text");
		pn.pic = obj("pic", o).AddComponent<tk2dSprite>();
		pn.box = obj("box", o).AddComponent<tk2dSlicedSprite>();
		o = prefab("popallbadges");
		popallbadges pa = o.AddComponent<popallbadges>();
		// Ten buttons, select1 to select10, each send their own name to this popup. They match
		// badges 1 to 10 in g's achievement lists, whose index 0 is blank.
		for (int i = 1; i <= 10; i++) button(obj("select" + i, o), o, "select" + i);
		button(obj("close", o), o, "close");
		GameObject info = obj("popachievementinfo", o);
		pa.popinfo = info.AddComponent<popachievementinfo>();
		pa.popinfo.txt = text(info, "text");
		pa.popinfo.button1 = button(obj("close", info), info, "close");
		o = prefab("popcredits");
		// A null target and an empty method name send nothing on click. Instead, the popup script
		// is handed the button itself.
		o.AddComponent<popcredits>().buttonclose = button(obj("close", o), null, "");
		o = prefab("popexit");
		popexit px = o.AddComponent<popexit>();
		px.button1 = button(obj("exit", o), null, "");
		px.button2 = button(obj("cancel", o), null, "");
		o = prefab("popweblink");
		popweblink pw = o.AddComponent<popweblink>();
		pw.button1 = button(obj("open", o), null, "");
		pw.button2 = button(obj("cancel", o), null, "");
		o = prefab("pausescreen");
		o.AddComponent<pausescreen>();
		// This button reaches pausescreen.close, which unpauses the game and removes the screen.
		button(obj("close", o), o, "close");
		o = prefab("shopcoins");
		o.AddComponent<shopcoins>().txt = text(o, "text");
	}

	// a message popup: its text and the box behind it
	static void message<T>(string nama) where T : popmessage
	{
		GameObject o = prefab(nama);
		// The constraint makes each of these popups a popmessage, so all share the tmp and txt
		// fields set next: the text component and its object.
		T m = o.AddComponent<T>();
		m.tmp = text(o, "text");
		m.txt = m.tmp.gameObject;
		obj("box", o).AddComponent<tk2dSlicedSprite>();
	}
}

// an effect's blank placeholder: shown for a second, as long as its animation would play, then gone
public class placeholder : MonoBehaviour
{
	void Start()
	{
		// Host.destroy puts the object on its doomed list, due at Time.time plus 1. The end of the
		// first frame whose time reaches that point destroys it, about 60 frames at the example's
		// rate.
		Destroy(gameObject, 1f);
	}
}
