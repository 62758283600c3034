/*
 * Drives whole runs from play's fresh scene. runtests follows one run from the first head to the
 * end screen. jumptests places people, bins, signs and trampolines where a tap will reach them,
 * then checks the player's state, the score, the sounds and the saved prefs. As the waits read it,
 * state 1 is bouncing, 2 is riding a line and 80 is crashed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class runtests : play
{
	[Fact]
	public void a_run_lands_on_a_head_rides_a_line_and_crashes_into_the_end_screen()
	{
		runin();
		Assert.True(g.p.x >= 8.3f);
		// The first head landed on scores 10 and marks the person uda with its hit act, which
		// returns to the plain act within 3 frames.
		enemy e = taphead();
		Assert.Equal(10, g.score);
		Assert.True(g.got > 0);
		Assert.True(e.uda);
		Assert.Equal(e.nama + "hit", e.act);
		until(() => e.act == e.nama, 3);
		taphead(60, true);
		Assert.True(g.headcount > 1);
		// A tap aimed at open ground crashes the player into state 80.
		until(() => g.p.state == 1 && g.p.nojump == 0 && aim().collider.tag == "ground");
		tap();
		Assert.Equal(80, g.p.state);
		until(() => g.p.popend.activeSelf);
		Assert.Equal(1, g.endgame);
		endinfo end = g.p.popend.GetComponent<endinfo>();
		// The end screen counts txt1 up to the final score, and by then the score is saved as the
		// high score.
		until(() => end.txt1.text == g.score.ToString());
		Assert.Equal(g.score, PlayerPrefs.GetInt("highscore"));
	}
}

// the player's rules: lines, multiplier, obstacles, and what a crash leads to
public class jumptests : play
{
	// people standing ahead at the given distances from the player
	static enemy[] people(params float[] ahead)
	{
		// Each person is made at ylandnormal, d past the player's x.
		enemy[] them = ahead.Select(d => fox.make("en3", g.p.x + d, g.ylandnormal).GetComponent<enemy>()).ToArray();
		frames(2);
		return them;
	}

	[Fact]
	public void a_perfect_line_is_ridden_to_its_end_with_beams_and_the_line_bonus()
	{
		runin();
		nocrowd();
		// People 1.75 apart, so each stands close behind the one before and taphead's line check
		// can hold.
		people(12, 13.75f, 15.5f);
		taphead(1, true);
		ride();
		Assert.Equal(3, g.headcount);
		Assert.True(g.energy1 < g.energy1max);
		until(() => g.score > 10, 3);
		// 10 for the first landing plus 2 * 10 * (1 + 2 + 3) = 120 for the line gives 130.
		Assert.Equal(10 + 2 * 10 * (1 + 2 + 3), g.score);
		Assert.Equal("Nice!", UnityEngine.Object.FindObjectsOfType<popscoremessage>()[0].txt1.text);
		beam[] beams = UnityEngine.Object.FindObjectsOfType<beam>();
		Assert.Equal(3, beams.Length);
		frames(10);
		Assert.All(beams, b => Assert.True(b.scaleY > 1.5f));
	}

	[Fact]
	public void the_multiplier_rises_past_each_goal_and_changes_the_moving_enemies()
	{
		runin();
		// The expected moving enemy types after reaching x2, x3, x4 and x5, read at index m - 2.
		string[][] moving = { new[] { "en11" }, new[] { "en31" }, new[] { "en58" }, new[] { "en11", "en31", "en35", "en58", "en59" } };
		for (int m = 2; m <= 5; m++)
		{
			float goal = g.nextmultiplier;
			// Putting xnow on the goal passes it within two frames, and the goal becomes
			// prevmultiplier.
			g.xnow = goal;
			frames(2);
			Assert.Equal(m, g.multiplier);
			Assert.Equal(goal, g.prevmultiplier);
			Assert.Equal(moving[m - 2], g.movingenemytype);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<popmultiplier>(), p => p.txt.text == "x" + m);
		}
		// Reaching x5 also wins achievement 3 within 200 frames.
		until(() => PlayerPrefs.GetInt("achievement3") == 1, 200);
	}

	// taps when the tap would hit something tagged so
	static void tapat(string tag)
	{
		until(() => g.p.state == 1 && g.p.nojump == 0 && aim().collider.tag == tag);
		tap();
	}

	[Fact]
	public void a_garbage_bin_ends_the_run_a_sign_crashes_and_a_high_obstacle_knocks_down()
	{
		runin();
		nocrowd();
		// The bin is set 3 past where a tap would land, so the aim meets it before the ground.
		enemy bin = fox.make("garbage", landing() + 3, g.ylandnormal).GetComponent<enemy>();
		tapat("obstacle");
		Assert.Equal(80, g.p.state);
		Assert.True(bin.uda);
		Assert.Equal(string.Empty, g.p.act);
		Assert.False(g.p.trail.activeSelf);
		until(() => g.endgame == 1);

		// play's constructor runs once per test, so each later part reloads the scene itself.
		scene.load();
		runin();
		nocrowd();
		fox.make("cop2", landing() + 3, g.ylandnormal);
		tapat("obstacle");
		Assert.Equal(80, g.p.state);
		Assert.False(g.p.coll.activeSelf);
		Assert.Contains(Host.sounds, s => g.VOlose.Contains(s.Replace("sounds/", "")));
		until(() => g.camera.transform.position.y > 0, 20);

		scene.load();
		runin();
		nocrowd();
		// aloft keeps the player bouncing, and the wait catches it rising between y 1.5 and 2.5.
		// The high obstacle, dropped from enemytype in play, is then made 1 ahead.
		until(() => aloft() && g.p.nojump == 0 && g.p.ys > 0 && g.p.y > 1.5f && g.p.y < 2.5f);
		fox.make("en15", g.p.x + 1, g.ylandnormal);
		until(() => g.p.xs == 0, 30);
		Assert.False(g.p.coll.activeSelf);
		Assert.Contains("sounds/zpunch4", Host.sounds);
		until(() => g.p.state == 80);
	}

	[Fact]
	public void a_trampoline_throws_the_player_back_up_once()
	{
		g.adatrampoline = true;
		scene.load();
		runin();
		Host.pause(true);
		// The pause screen opens and is closed by its close button before the tap.
		GameObject.Find("pausescreen(Clone)").transform.Find("close").GetComponent<tk2dUIItem>().SimulateClick();
		nocrowd();
		tapat("ground");
		// The ground tap uses the trampoline, so the count drops to 0. The game pauses while it
		// shows and then resumes with the player rising in state 1.
		Assert.Equal(0, g.trampoline);
		until(() => GameObject.Find("trampoline(Clone)").transform.Find("trampoline/whitesquare") != null, 2);
		Assert.Equal(1, g.paused);
		until(() => g.paused == 0 && g.p.ys > 0);
		Assert.Equal(1, g.p.state);
		crowd();
		until(() => GameObject.Find("trampoline(Clone)") == null, 120);
		nocrowd();
		// With the trampoline used up, a second ground tap crashes.
		tapat("ground");
		Assert.Equal(80, g.p.state);
	}

	[Fact]
	public void with_an_ad_ready_the_continue_countdown_respawns_on_a_click_or_ends_the_game()
	{
		AdMob.isReady = true;
		runin();
		tapat("ground");
		Assert.True(g.p.popgoal.activeSelf);
		until(() => g.p.buttoncontinue.activeSelf);
		Assert.Equal("Continue? 5", g.p.continuetext.text);
		until(() => g.p.continuetext.text == "Continue? 4");
		// The bin is placed ahead before the click, and the respawn leaves it not uda.
		enemy bin = fox.make("garbage", g.p.x + 5, g.ylandnormal).GetComponent<enemy>();
		g.p.buttoncontinue.GetComponent<tk2dUIItem>().SimulateClick();
		until(() => g.p.state == 1);
		Assert.False(bin.uda);
		Assert.True(g.p.popgoal == null);
		Assert.Equal(0, g.endgame);

		scene.load();
		runin();
		tapat("ground");
		// Without a click the countdown reaches 1 within 400 frames and the game ends.
		until(() => g.p.continuetext.text == "Continue? 1", 400);
		until(() => g.endgame == 1);
		until(() => g.p.popend.activeSelf);
	}

	[Fact]
	public void the_end_screen_counts_up_a_new_best_and_wins_the_25000_badge()
	{
		// A stored best of 100 makes 25000 a new best. That score wins achievement 5, and got 7 is
		// saved as 7 coins.
		g.highscore = 100;
		runin();
		g.score = 25000;
		g.got = 7;
		tapat("ground");
		endinfo end = g.p.popend.GetComponent<endinfo>();
		until(() => end.newbestscore.activeSelf);
		Assert.Equal("25000", end.txt1.text);
		Assert.True(end.confetti.activeSelf);
		Assert.Equal(25000, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement5"));
		until(() => end.txt2.text == "7");
		Assert.Equal(7, PlayerPrefs.GetInt("coins"));
	}
}
