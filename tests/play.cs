using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test loads the example's scene afresh, with nothing bought, no ad ready and nothing saved
public class play
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one.
	/// </summary>
	public play()
	{
		PlayerPrefs.DeleteAll();
		AdMob.isReady = false;
		// these flags and counts are static in g and carry over between tests.
		g.adatrampoline = g.adacoach = g.adarocky = g.adalarry = g.adaduck = g.adasoap = g.adacart = g.adaburger = false;
		g.highscore = g.coins = 0;
		g.chosenbackground = 13;
		Host.errors.Clear();
		// the notifications are listed in g and so carry over between tests.
		foreach (GameObject n in g.notifications) UnityEngine.Object.Destroy(n);
		g.notifications.Clear();
		scene.load();
		// the high obstacles crash a player who flies into them: only the tests that make them meet them
		g.enemytype.Remove("en15");
		g.enemytype.Remove("en40");
	}

	public static void frames(int n, bool press = false)
	{
		for (int i = 0; i < n; i++)
		{
			Host.mouse = press;
			Host.frame();
		}
		// the mouse is always let go after, so a press never leaks into the next call.
		Host.mouse = false;
		// any error the game logged fails the test at the frame it came in.
		Assert.Empty(Host.errors);
	}

	public static void tap()
	{
		frames(1, true);
	}

	// runs until done() holds, at most max frames
	public static void until(Func<bool> done, int max = 1200)
	{
		for (int i = 0; i < max && !done(); i++) frames(1);
		// on failure the message shows the player's state.
		Assert.True(done(), $"paused {g.paused} x {g.p?.x} xs {g.p?.xs} state {g.p?.state} y {g.p?.y} ys {g.p?.ys} next {g.nextperson} camxmax {g.camxmax} linetotal {g.linetotal}");
	}

	// what the game traced while it ran
	public static string traced(System.Action run)
	{
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	// the run-in is over and the player bounces
	public static void runin()
	{
		until(() => g.p != null && g.p.state == 1);
	}

	// keeps the player bouncing though no one is under it
	public static bool aloft()
	{
		// falling below height 2 gives the jump speed back; it returns true so it can be and-ed
		// into an until condition, which runs it every frame.
		if (g.p.ys < 0 && g.p.y < 2) g.p.ys = g.p.jumpspeed;
		return true;
	}

	// no more people are made, and those there go; crowd() brings start back
	public static void nocrowd()
	{
		g.start.gameObject.SetActive(false);
		commonclass.clearenemies();
		frames(1);
	}

	public static void crowd()
	{
		g.start.gameObject.SetActive(true);
	}

	// where a tap now would land on open ground
	public static float landing()
	{
		// a tap goes down at 60 degrees: with y - yland - rayradius at 1.732, tan 60 = 1.732 and
		// the landing lies 1 ahead.
		return g.p.x + (g.p.y - g.yland - g.p.rayradius) / (float)Math.Tan(Math.PI / 3);
	}

	// what a tap now would hit, cast as the player casts it: the first head along any of its directions, else the last hit
	public static RaycastHit2D aim()
	{
		RaycastHit2D hit = default;
		foreach (Vector2 d in g.direction)
		{
			hit = Physics2D.CircleCast(g.p.tr.position, g.p.rayradius, d);
			if (hit.collider.tag == "head") break;
		}
		return hit;
	}

	// waits until a tap would land on a head (one with someone right behind it, for a line), and presses for frames
	public static enemy taphead(int press = 1, bool line = false)
	{
		// a line is only waited for at full energy.
		until(() => g.p.state == 1 && g.p.nojump == 0 && aim().collider.tag == "head" && (!line || inline(aimed()) && g.energy1 == g.energy1max));
		enemy e = aimed();
		frames(press, true);
		return e;
	}

	// holds on while riding a line
	public static void ride()
	{
		// at most 600 frames.
		for (int i = 0; i < 600 && g.p.state == 2; i++) frames(1, true);
	}

	static enemy aimed()
	{
		return aim().collider.transform.parent.GetComponent<enemy>();
	}

	static bool inline(enemy e)
	{
		// someone ahead whose left edge lies within closerange of e's right edge.
		return g.en.Any(n => n.x > e.x && n.x - n.hwid - (e.x + e.hwid) <= g.closerange);
	}
}
