/*
 * starttests checks what a scene load resets and the first crowd. crowdtests drives start.loop by
 * hand: next() clears the markers in g so that only the rule a test sets can pick the next person,
 * then returns the one new person. Changes to the shared static g, such as enemytype, are restored
 * so that later tests see the usual types.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// start: a run begins, and the crowd comes
public class starttests : play
{
	[Fact]
	public void a_run_starts_reset_with_the_chosen_player_and_background_fading_in_from_white()
	{
		// The score set before the load must come back as 0.
		g.score = 500;
		g.adalarry = true;
		scene.load();
		frames(1);
		Assert.Equal(0, g.score);
		Assert.Equal(1, g.bgnow);
		Assert.Equal("p1", g.playername);
		Assert.Same(g.VOlose1, g.VOlose);
		Assert.Equal(new[] { "en35", "en59", "en29" }, g.movingenemytype);
		Assert.Same(GameObject.Find("start").transform, g.start);
		// The fade starts white, has alpha between 0.7 and 0.85 after 10 frames, and reaches 0.
		tk2dBaseSprite fade = GameObject.Find("fadescreen").GetComponent<tk2dBaseSprite>();
		Assert.Equal(Color.white.r, fade.color.r);
		frames(10);
		Assert.InRange(fade.color.a, 0.7f, 0.85f);
		until(() => fade.color.a == 0);
	}

	[Fact]
	public void people_come_in_lines_ahead_of_the_camera_and_go_behind_it()
	{
		runin();
		enemy first = g.en.OrderBy(e => e.x).First();
		Assert.All(g.en, e => Assert.Equal(e.name, e.nama + "(Clone)"));
		// digits holds just the digit characters of nama, so en35 gives 35.
		Assert.All(g.en, e => Assert.Equal(new string(e.nama.Where(char.IsDigit).ToArray()), e.digits));
		Assert.Contains(g.en, e => e.inline);
		Assert.All(g.en, e => Assert.True(e.x - e.hwid < g.camxmax + 3));
		until(() => first == null);
		Assert.True(g.camxmin > 0);
	}
}

// the people start.loop makes when the rules call for them
public class crowdtests : play
{
	// the next person made, at the camera's edge, with the rules set just before (null if it went at once, as
	// the nerd does beside a caterpillar); the player is kept aloft
	static enemy next(System.Action rules)
	{
		// The player is kept aloft and rising, and nextperson is finite, before the markers are
		// overwritten.
		until(() => aloft() && g.p.state == 1 && g.p.ys > 0.1f && g.nextperson != float.PositiveInfinity);
		// The next person comes at the camera's edge. linetotal 0 and nextline 100 start no line,
		// and every special marker at infinity stays out.
		g.nextperson = g.camxmax;
		g.linetotal = 0;
		g.nextline = 100;
		g.nextbonus = g.nextcoach = g.nextrocky = g.nextcart = g.nextmovingenemy = float.PositiveInfinity;
		rules();
		enemy[] before = g.en.ToArray();
		frames(2);
		// en28 is left out of the count. null means no one new, or someone who went at once.
		return g.en.SingleOrDefault(e => !before.Contains(e) && e.nama != "en28");
	}

	[Fact]
	public void bonus_people_coach_rocky_moving_enemies_and_the_cart_come_by_their_rules()
	{
		runin();
		Assert.StartsWith("bonus", next(() => g.nextbonus = g.xnow - 1).nama);
		// A bonus person moves nextbonus about bonusspacing ahead of xnow, within 1.
		Assert.InRange(g.nextbonus, g.xnow + g.bonusspacing - 1, g.xnow + g.bonusspacing);
		// Without adacoach the coach marker brings someone other than en36, or no one.
		Assert.NotEqual("en36", next(() => g.nextcoach = g.xnow - 1)?.nama);
		g.adacoach = g.adarocky = g.adacart = true;
		enemy coach = next(() => g.nextcoach = g.xnow - 1);
		Assert.Equal("en36", coach.nama);
		frames(1);
		Assert.NotNull(coach.highlight);
		Assert.Equal("en37", next(() => g.nextrocky = g.xnow - 1).nama);
		Assert.Contains(next(() => g.nextmovingenemy = g.enemycount).nama, g.movingenemytype);
		Assert.NotEqual("bonus9", next(() => g.nextcart = g.xnow - 1)?.nama);
		// The cart marker alone does not bring bonus9. With energy1 set to 10 it does.
		Assert.Equal("bonus9", next(() => { g.nextcart = g.xnow - 1; g.energy1 = 10; }).nama);
	}

	[Fact]
	public void the_duck_the_helicopter_and_big_coins_come_by_their_rules()
	{
		g.adaduck = g.adasoap = true;
		runin();
		// nextduck 0 brings the duck, and nextbonus 100 keeps a bonus person away. Linetotal is
		// then 10.
		g.nextduck = 0;
		g.nextbonus = 100;
		until(() => g.enfly.Count == 1);
		Assert.Equal("duck", g.enfly[0].nama);
		Assert.Equal(10, g.linetotal);
		commonclass.clearenemies();
		g.multiplier = 3;
		// With multiplier 3 and nexthelicopter 1, and big coins held off, the next flyer is the
		// helicopter.
		g.nexthelicopter = 1;
		g.nextbigcoin = float.PositiveInfinity;
		until(() => g.enfly.Count == 1);
		Assert.Equal("helicopter", g.enfly[0].nama);
		commonclass.clearenemies();
		g.nexthelicopter = float.PositiveInfinity;
		g.nextbigcoin = 0;
		until(() => GameObject.Find("bigcoins(Clone)") != null);
	}

	[Fact]
	public void the_nerd_is_never_made_from_multiplier_2()
	{
		var all = g.enemytype;
		// Only en12 and en3 are offered. The finally block restores the shared list for later
		// tests.
		g.enemytype = new System.Collections.Generic.List<string> { "en12", "en3" };
		try
		{
			runin();
			g.multiplier = 2;
			commonclass.clearenemies();
			until(() => g.en.Count >= 6);
			Assert.All(g.en, e => Assert.Equal("en3", e.nama));
		}
		finally { g.enemytype = all; }
	}

	[Fact]
	public void an_empty_road_ahead_of_a_falling_player_gets_someone_closer()
	{
		runin();
		// Falling from above 3 with no one ahead and nextperson at infinity, someone appears
		// within 10 frames, 11 to 17 past the player's x.
		until(() => g.p.ys < 0 && g.p.y > 3f);
		commonclass.clearenemies();
		g.nextperson = float.PositiveInfinity;
		float x = g.p.x;
		until(() => g.en.Count > 0, 10);
		Assert.InRange(g.en[0].x, x + 11, x + 17);
	}
}
