/*
 * Drives the game through its bonus people. Each test uses hit() to make one bonus enemy ahead of
 * the player and tap it, then steps frames and checks the player's state, the background index
 * bgnow, the enemy lists and the coins in g.got. Most waits use until() on a condition rather than
 * a fixed frame count. A scene.load() in the middle of a test starts a fresh scene, so a second
 * bonus can be tried from the same start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the bonus people, the worlds they lead to and back, and the enemies there
public class bonustests : play
{
	// the run-in is over, the road is cleared, and a tap lands on nama
	static enemy hit(string nama, float yy = 0.1f)
	{
		runin();
		nocrowd();
		enemy e = fox.make(nama, g.p.x + 12, yy).GetComponent<enemy>();
		// The tap only counts when it is aimed at the new enemy, so this waits until the player is
		// in the air in state 1, free to jump, and the aim's collider is a child of that enemy.
		until(() => aloft() && g.p.state == 1 && g.p.nojump == 0 && aim().collider.transform.parent == e.tr);
		crowd();
		tap();
		return e;
	}

	[Fact]
	public void bonus1_opens_a_portal_into_the_void_of_balls_and_rocks()
	{
		hit("bonus1");
		Assert.Equal(8, g.p.state);
		until(() => g.portal != null, 2);
		frames(5);
		Assert.Equal(g.p.x + 5, g.portal.x, 3);
		until(() => g.bgnow == 11);
		Assert.Equal(1, g.p.state);
		until(() => g.en.Count(e => e is voidball) > 3);
		Assert.True(g.voidenemycount > 3);
		voidrock rock = UnityEngine.Object.FindObjectsOfType<voidrock>()[0];
		float x = rock.x;
		frames(10);
		Assert.True(rock.x < x);
		voidball ball = (voidball)g.en.First(e => e is voidball);
		int got = g.got;
		ball.hit();
		// Each voidball pays 50 coins at once, but the object only reads as null after the next
		// frame.
		Assert.Equal(got + 50, g.got);
		frames(1);
		Assert.True(ball == null);
		Assert.NotNull(GameObject.Find("fxexplosion1(Clone)"));
	}

	[Fact]
	public void bonus2_lifts_the_player_into_space_onto_rows_of_invaders_that_pay_and_clear_the_stage()
	{
		hit("bonus2");
		Assert.Equal(7, g.p.state);
		until(() => g.bgnow == 12);
		frames(2);
		Assert.Equal(31, g.spaceenemycount);
		movinginvader[] rows = UnityEngine.Object.FindObjectsOfType<movinginvader>();
		Assert.Equal(2, rows.Count(i => i.leader == null));
		movinginvader follower = rows.First(i => i.leader != null);
		float gap = follower.leader.transform.position.x - follower.x;
		frames(30);
		Assert.Equal(gap, follower.leader.transform.position.x - follower.x, 3);
		int score = g.score, got = g.got;
		// Waits for the player's own hit on an invader: the score rises and state 2 is reached,
		// and one of the 31 is gone with 50 coins paid, all without leaving bgnow 12.
		until(() => g.score > score && g.p.state == 2);
		Assert.Equal(12, g.bgnow);
		Assert.Equal(30, g.spaceenemycount);
		Assert.Equal(got + 50, g.got);
		frames(1);
		rows = UnityEngine.Object.FindObjectsOfType<movinginvader>();
		Assert.Equal(30, rows.Length);
		foreach (movinginvader i in rows) i.hit();
		// Worked total: 50 for the first invader plus 30 × 50 for the rest gives 31 × 50, and
		// clearing the last one adds spaceclearbonus.
		Assert.Equal(got + 31 * 50 + g.spaceclearbonus, g.got);
		Assert.NotNull(GameObject.Find("popstageclear(Clone)"));
		until(() => g.bgnow == 1);
		frames(1);
		Assert.Null(GameObject.Find("popstageclear(Clone)"));
	}

	[Fact]
	public void bonus3_hangs_the_player_on_alan_swinging_until_he_flies_away()
	{
		hit("bonus3");
		Assert.Equal(4, g.p.state);
		Assert.True(g.p.flycoll.activeSelf);
		frames(10);
		float r = g.p.r;
		frames(10);
		// The swing shows as a change in the rotation r between two samples taken ten frames
		// apart.
		Assert.NotEqual(r, g.p.r);
		until(() => g.p.y > 6);
		frames(2);
		tap();
		Assert.True(g.p.ys < -0.3f);
		until(() => g.p.state == 1, 600);
		Assert.NotNull(GameObject.Find("alanflyaway(Clone)"));
		Assert.True(g.p.coll.activeSelf);
		Assert.Equal(0, g.p.r);
	}

	[Fact]
	public void bonus4_and_bonus9_bounce_on_and_bonus9_fills_the_energy()
	{
		hit("bonus4");
		Assert.Equal(1, g.p.state);
		Assert.True(g.p.ys > 0.1f);
		until(() => GameObject.Find("bonus4fly(Clone)") != null, 2);
		scene.load();
		g.energy1 = 20;
		hit("bonus9");
		Assert.Equal(1, g.p.state);
		until(() => g.energy1 == g.energy1max, 12);
	}

	[Fact]
	public void bonus5_rides_tina_for_her_roar_then_lets_go()
	{
		hit("bonus5");
		Assert.Equal(5, g.p.state);
		// State 5 must still hold after exactly tinaroarframes frames and be over within two more.
		frames(g.tinaroarframes);
		Assert.Equal(5, g.p.state);
		frames(2);
		Assert.Equal(1, g.p.state);
		Assert.True(g.p.y > g.yland + 2);
	}

	[Fact]
	public void bonus6_7_and_8_switch_to_butterflies_pencils_and_paper_whose_pencil_bodies_crash_back_to_earth()
	{
		hit("bonus6");
		Assert.Equal(10, g.p.state);
		until(() => g.bgnow == 15);
		frames(2);
		Assert.True(UnityEngine.Object.FindObjectsOfType<enemy>().Count(e => e.nama == "butterfly") >= 20);
		scene.load();
		hit("bonus7");
		Assert.Equal(6, g.p.state);
		until(() => g.bgnow == 14);
		frames(2);
		Assert.True(g.en.Count(e => e.nama == "pencil2") >= 20);
		float y = g.en.First(e => e.nama == "pencil2").y;
		until(() => g.en.Count(e => e.nama == "pencil2") > 25);
		// Once more than 25 exist, every pencil2 is at the first one's height, so they stand in
		// one row.
		Assert.All(g.en.Where(e => e.nama == "pencil2"), e => Assert.Equal(y, e.y));
		Assert.Equal("pencil2", taphead().nama);
		// taps that reach no tip but a pencil's body: one crashes (unless a tip bounces him first), drops straight and goes back to earth
		Host.sounds.Clear();
		// Runs for at most 1200 frames and stops as soon as the forward speed xs is 0; the second
		// argument is true only while the player can jump and aims at an enemyattack collider.
		for (int i = 0; i < 1200 && g.p.xs > 0; i++) frames(1, g.p.state == 1 && g.p.nojump == 0 && aim().collider.tag == "enemyattack");
		Assert.Contains("sounds/zpunch4", Host.sounds);
		Assert.Equal(0, g.p.xs);
		until(() => g.bgnow == g.bgstart);
		Assert.Contains("sounds/zback2earth", Host.sounds);
		runin();
		Assert.StartsWith("en", taphead().nama);
		scene.load();
		hit("bonus8");
		Assert.Equal(9, g.p.state);
		until(() => g.bgnow == 13);
		until(() => g.en.Any(e => e.nama == "alphabet"));
	}

	[Fact]
	public void hitting_the_ground_in_another_world_goes_back_to_earth_and_its_crowd()
	{
		hit("bonus6");
		until(() => g.bgnow == 15 && g.p.nojump == 0 && aim().collider.tag == "ground");
		tap();
		// Tapping while aimed at the ground in world 15 gives state 99, which leads back to bgnow
		// 1.
		Assert.Equal(99, g.p.state);
		until(() => g.bgnow == 1);
		until(() => g.p.state == 1);
		Assert.True(g.en.Count >= 2);
		Assert.All(g.en, e => Assert.StartsWith("en", e.nama));
	}

	[Fact]
	public void ducks_come_one_after_another_paying_more_and_seven_win_a_badge()
	{
		enemy duck = hit("duck", 1);
		Assert.Equal(1, g.duckcount);
		Assert.True(g.uphigh);
		Assert.Equal(2, g.got);
		frames(2);
		Assert.True(duck.highlight == null);
		Assert.Equal(2, g.enfly.Count);
		g.enfly[1].hit();
		Assert.Equal(2 + 4, g.got);
		// With the counter at 7 and uphigh cleared, one more head tap stores the achievement and
		// resets duckcount to 0.
		g.duckcount = 7;
		g.uphigh = false;
		taphead();
		until(() => PlayerPrefs.GetInt("achievement6") == 1, 2);
		Assert.Equal(0, g.duckcount);
	}

	[Fact]
	public void a_person_hit_by_a_car_flies_off_tumbling()
	{
		runin();
		enemy e = g.en[0];
		float x = e.x;
		e.hitcar();
		Assert.True(e.uda);
		frames(10);
		Assert.True(e.y > g.ylandnormal + 1);
		Assert.NotEqual(0, e.r);
		Assert.Null(e.tr.Find("headcollider"));
	}
}
