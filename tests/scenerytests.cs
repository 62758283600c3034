/*
 * Checks the scenery from two sources. Trees and clouds are made by the started game. Story pieces
 * are made by hand under a background object that is then moved. Small components are attached to
 * objects that scene builds. count tallies the active Transforms by clone name, since
 * FindObjectsOfType skips inactive ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the scenery pieces: each makes the next and goes when it is past
public class scenerytests : play
{
	static int count(string nama)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == nama);
	}

	[Fact]
	public void clouds_and_trees_make_the_next_ahead_of_the_camera_and_die_behind_it()
	{
		runin();
		frames(2);
		Assert.True(count("tree1(Clone)") > 1 && count("tree2(Clone)") > 1 && count("simplecloud(Clone)") > 0);
		tree1 first = UnityEngine.Object.FindObjectsOfType<tree1>().OrderBy(t => t.wx).First();
		Assert.Contains(first.sprite.spriteName, g.treetype);
		tree1 next = UnityEngine.Object.FindObjectsOfType<tree1>().Where(t => t.x > first.x).OrderBy(t => t.x).First();
		// The next tree starts where the first ends, at x + wid, to two decimals.
		Assert.Equal(first.x + first.wid, next.x, 2);
		// No tree stands past camxmax + 3 + its own width, with a 0.2 margin.
		Assert.All(UnityEngine.Object.FindObjectsOfType<tree1>(), t => Assert.True(t.wx < g.camxmax + 3 + t.wid + 0.2f));
		simplecloud cloud = UnityEngine.Object.FindObjectsOfType<simplecloud>().OrderBy(c => c.wx).First();
		until(() => first == null, 600);
		Assert.True(g.camxmin > 0);
		// aloft keeps the player going until the camera's left edge is past 60 and the first cloud
		// is gone.
		until(() => aloft() && cloud == null && g.camxmin > 60, 900);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<simplecloud>(), c => c.wx > g.camxmin && c.wx < g.camxmax);

		// Background 16 loads as bgnow 4, with fair trees at half scale.
		g.chosenbackground = 16;
		scene.load();
		frames(2);
		Assert.Equal(4, g.bgnow);
		tree1 fair = UnityEngine.Object.FindObjectsOfType<tree1>()[0];
		Assert.Contains(fair.sprite.spriteName, g.fairtreetype);
		Assert.Equal(0.5f, fair.sprite.scale.x);
	}

	[Fact]
	public void story_pieces_under_the_background_make_the_next_and_die_past_the_screen()
	{
		frames(1);
		GameObject bg = scene.obj("background", null);
		string[] story = { "storyfence", "storyhouse", "storypeople", "storystreet", "storytree" };
		// One of each piece, made under bg at the origin. Within five frames each has made at
		// least one more.
		GameObject[] first = story.Select(nama => fox.make(nama, 0, 0, bg.transform)).ToArray();
		frames(5);
		Assert.All(story, nama => Assert.True(count(nama + "(Clone)") > 1));
		Assert.Equal("house1_1", first[1].GetComponent<storyhouse>().sprite.spriteName);
		for (int i = 0; i < 200; i++)
		{
			// 200 steps of 0.1 move bg 20 along x, past the screen for every first piece.
			fox.move(bg, 0.1f, 0);
			frames(1);
		}
		Assert.All(first, f => Assert.True(f == null));
		Assert.All(story, nama => Assert.True(count(nama + "(Clone)") > 1));
	}

	[Fact]
	public void small_pieces_sway_fit_their_collider_face_their_parent_and_label_a_person()
	{
		runin();
		GameObject o = scene.obj("flag", null);
		scene.sprite(o);
		randomrotation sway = o.AddComponent<randomrotation>();
		sway.maxangle = 10;
		GameObject w = scene.obj("wall", null);
		scene.sprite(w, 2, 3);
		w.AddComponent<BoxCollider2D>();
		w.AddComponent<wall>();
		GameObject preacher = scene.obj("preacher", null);
		preacherbody body = scene.obj("body", scene.obj("parts", preacher)).AddComponent<preacherbody>();
		enemyinfo info = scene.obj("info", null, g.camxmin + 5).AddComponent<enemyinfo>();
		info.txt = scene.text(info.gameObject, "text");
		info.num = 3;
		info.inline = info.firstinline = true;
		info.nama = "en3";
		frames(30);
		float angle = sway.tr.localEulerAngles.z;
		// The sway stays within 10 degrees either way: a negative angle reads as 350 or more.
		Assert.True(angle > 0 && angle <= 10 || angle >= 350);
		Assert.Equal(new Vector2(2, 3), w.GetComponent<BoxCollider2D>().size);
		Assert.Equal("preacherbody1", body.act);
		// Flipping the preacher's x scale switches the body's act from preacherbody1 to
		// preacherbody2.
		fox.setscale(preacher, -1, 1);
		frames(1);
		Assert.Equal("preacherbody2", body.act);
		// The label shows num in white, then a line with nama in small green type.
		Assert.Equal("<color=white>3\n<size=0.4><color=green>en3", info.txt.text);
		until(() => info == null, 300);
	}
}
