/*
 * Checks the fox framework piece by piece on objects it makes itself: acts on a foxmovieclip,
 * frame-by-frame animations, animator clips, pictures, and the foxcall helpers for making,
 * killing, callbacks and sounds. The last test checks the pause screen. Tests that add entries to
 * the shared g.foxani, g.nonloopingfoxani or g.foxclips take them out again in finally.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the fox framework: acts, animations, clips, pictures, foxcall, delayed sounds and pause
public class foxtests : play
{
	// a foxmovieclip of its own in the scene
	static foxmovieclip clip()
	{
		GameObject o = scene.obj("clip", null);
		scene.sprite(o);
		return o.AddComponent<foxmovieclip>();
	}

	[Fact]
	public void acts_are_set_up_once_switched_back_disabled_and_unknown_ones_traced()
	{
		frames(1);
		foxmovieclip mc = clip();
		// Setting act builds that act's object. Setting a known act again reuses the same object
		// and hides the previous one; an empty string hides it and clears actgo.
		mc.act = "whitesquare";
		Assert.Equal(Color.white, mc.sprite.color);
		GameObject pic = mc.actgo;
		Assert.NotNull(pic.GetComponent<foxpicture>());
		mc.act = "trampoline";
		Assert.NotNull(mc.actgo.GetComponent<foxanimation>());
		Assert.False(pic.activeSelf);
		mc.act = "whitesquare";
		Assert.Same(pic, mc.actgo);
		Assert.True(pic.activeSelf);
		mc.act = string.Empty;
		Assert.Null(mc.actgo);
		Assert.False(pic.activeSelf);
		Assert.Contains("clip: setup act failed! nothing not found!", traced(() => mc.act = "nothing"));
		frames(2);
		mc.act = "whitesquare";
		// Alpha and tint combine into the sprite colour, here red at half alpha, and the act's own
		// clip gets the same colour.
		mc.alpha = 0.5f;
		mc.tint = Color.red;
		Assert.Equal(new Color(1, 0, 0, 0.5f), mc.sprite.color);
		Assert.Equal(new Color(1, 0, 0, 0.5f), pic.GetComponent<foxmovieclip>().sprite.color);
	}

	[Fact]
	public void an_animation_plays_its_frames_looping_or_once_and_goes_to_a_frame()
	{
		Dictionary<string, object> data = (Dictionary<string, object>)g.foxani["trampoline"];
		// A copy of trampoline's whitesquare part, so the shared data stays as it was; its tracks
		// are replaced with three frames whose x is 0, 1 and 2.
		Dictionary<string, object> part = new Dictionary<string, object>((Dictionary<string, object>)data["whitesquare"]);
		part["x"] = new float[] { 0, 1, 2 };
		foreach (string k in new[] { "y", "ro" }) part[k] = new float[] { 0, 0, 0 };
		foreach (string k in new[] { "xska", "yska", "alpha" }) part[k] = new float[] { 1, 1, 1 };
		part["totalframes"] = 3;
		g.foxani["three"] = new Dictionary<string, object> { { "zindex", new[] { "whitesquare" } }, { "whitesquare", part } };
		// once shares the same data but is listed as non-looping.
		g.foxani["once"] = g.foxani["three"];
		g.nonloopingfoxani.Add("once");
		try
		{
			frames(1);
			foxanimation loop = fox.attachani("three", 0, 0, null).GetComponent<foxanimation>();
			foxanimation once = fox.attachani("once", 0, 0, null).GetComponent<foxanimation>();
			frames(1);
			Transform square = loop.getpart("whitesquare").transform;
			List<float> xs = new List<float>();
			for (int i = 0; i < 4; i++)
			{
				xs.Add(square.localPosition.x);
				frames(1);
			}
			// Sampling starts one frame in, so x reads 1 and 2, then wraps to 0 and 1. Meanwhile
			// once has stopped on its last frame, 2.
			Assert.Equal(new float[] { 1, 2, 0, 1 }, xs);
			Assert.False(once.playing);
			Assert.Equal(2, once.currentframe);
			loop.gotoandstop(0);
			frames(2);
			Assert.Equal(0, square.localPosition.x);
			// gotoandplay(1) moves on by a frame, so after one frame x is 2.
			loop.gotoandplay(1);
			frames(1);
			Assert.Equal(2, square.localPosition.x);
			loop.depth = 7;
			Assert.Equal(7, loop.getpart("whitesquare").GetComponent<foxmovieclip>().sprite.SortingOrder);
		}
		finally
		{
			g.foxani.Remove("three");
			g.foxani.Remove("once");
			g.nonloopingfoxani.Remove("once");
		}
	}

	[Fact]
	public void a_clip_plays_the_animator_and_pauses_with_the_game()
	{
		tk2dSpriteAnimation library = scene.obj("library", null).AddComponent<tk2dSpriteAnimation>();
		library.clips = new[] { new tk2dSpriteAnimationClip { name = "walk", fps = 60, frames = new[] { "w1", "w2", "w3" }.Select(n => new tk2dSpriteAnimationFrame { spriteName = n }).ToArray() } };
		g.foxclips["walk"] = library;
		try
		{
			frames(1);
			foxclip walk = fox.attachmovie("walk", 0, 0, null).GetComponent<foxclip>();
			frames(1);
			Assert.Equal(3, walk.totalframes);
			string shown = walk.sprite.spriteName;
			frames(1);
			Assert.NotEqual(shown, walk.sprite.spriteName);
			// While g.paused is 1 the clip stops and keeps its sprite; clearing it resumes the
			// animation on the next frame.
			g.paused = 1;
			frames(1);
			shown = walk.sprite.spriteName;
			frames(3);
			Assert.False(walk.playing);
			Assert.Equal(shown, walk.sprite.spriteName);
			g.paused = 0;
			frames(1);
			Assert.True(walk.playing);
			Assert.NotEqual(shown, walk.sprite.spriteName);
		}
		finally { g.foxclips.Remove("walk"); }
	}

	[Fact]
	public void a_picture_shows_its_sprite_in_its_layer_at_its_pivot()
	{
		frames(1);
		foxpicture pic = fox.attachpic("whitesquare", 1, 2, null, "m2", 5, 0.2f, 0.3f).GetComponent<foxpicture>();
		frames(1);
		Assert.Equal("whitesquare", pic.sprite.spriteName);
		Assert.Equal("m2", pic.sprite.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal(5, pic.sprite.SortingOrder);
		// The sprite is offset by the negated pivot (0.2, 0.3), while the picture itself sits at
		// (1, 2).
		Assert.Equal(new Vector3(-0.2f, -0.3f, 0), pic.sprite.transform.localPosition);
		Assert.Equal(new Vector3(1, 2, 0), pic.tr.localPosition);
	}

	[Fact]
	public void foxcall_makes_from_cached_prefabs_kills_and_calls_back_later()
	{
		frames(1);
		GameObject made = fox.make("fxhit", 3, 4);
		Assert.Equal("fxhit(Clone)", made.name);
		Assert.True(g.prefabs.ContainsKey("fxhit"));
		Assert.Contains("fox.make Error! 'nobody' not found!", traced(() => Assert.Null(fox.make("nobody", 0, 0))));
		foxgrid_kill(made);
		int seconds = 0, inframes = 0;
		fox.coroutine(() => seconds++, 0.5f);
		fox.coroutine(() => inframes++, 5, true);
		// After five frames the call made with true has fired once and the half-second one has not
		// yet fired.
		frames(5);
		Assert.Equal(1, inframes);
		Assert.Equal(0, seconds);
		until(() => seconds == 1, 30);
		fox.playsound("zlater", 1, 0.2f);
		// The sound delayed by 0.2 seconds is not heard within five frames, and no foxdelayedsound
		// object is left a frame after it plays.
		frames(5);
		Assert.DoesNotContain("sounds/zlater", Host.sounds);
		until(() => Host.sounds.Contains("sounds/zlater"), 15);
		frames(1);
		Assert.Null(GameObject.Find("foxdelayedsound"));
		// a track that fades in after another's fade-in began is silent until its own delay is over
		fox.playbackgroundmusic("zloop5", 1f, false, 0.3f, true, 0.3f);
		AudioSource music = GameObject.Find("__foxcall").transform.Find("music").GetComponent<AudioSource>();
		frames(27);
		fox.playbackgroundmusic("zloop2", 1f, false, 0.3f, true, 0.3f);
		frames(10);
		Assert.Equal(0, music.volume);
		until(() => music.volume == 1, 30);
	}

	static void foxgrid_kill(GameObject made)
	{
		GameObject.Find("__foxcall").GetComponent<foxcall>().kill(made, 0.1f);
		// A 0.1 second kill keeps the object through one frame and removes it within seven.
		frames(1);
		Assert.True(made != null);
		frames(6);
		Assert.True(made == null);
	}

	[Fact]
	public void leaving_the_app_opens_the_pause_screen_which_stops_the_game_until_it_is_closed()
	{
		runin();
		Host.pause(true);
		GameObject screen = GameObject.Find("pausescreen(Clone)");
		Assert.Equal(1, g.paused);
		// A second pause message must not open a second screen.
		Host.pause(true);
		Assert.Single(Object.FindObjectsOfType<pausescreen>());
		float x = g.p.x;
		frames(10);
		Assert.Equal(x, g.p.x);
		// The close button clears g.paused at once; the screen is gone after the next frame, when
		// the player is moving again.
		screen.transform.Find("close").GetComponent<tk2dUIItem>().SimulateClick();
		Assert.Equal(0, g.paused);
		frames(1);
		Assert.True(g.p.x > x);
		Assert.True(screen == null);
		g.endgame = 1;
		Host.pause(true);
		Assert.Null(GameObject.Find("pausescreen(Clone)"));
	}
}
