/*
 * Each test makes a popup from its prefab through fox.make, sets its public fields before the next
 * frame runs, then steps frames and checks its texts, sounds, sorting and whether it was
 * destroyed. Buttons are named children clicked through tk2dUIItem.SimulateClick. A destroyed
 * popup is checked with == null, which Unity's overloaded equality reports for destroyed objects.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// the popups, each made from its prefab as the game makes them, and clicked
public class popuptests : play
{
	/// <summary>
	/// The popup is made at the origin. The tests set its fields between this call and their next
	/// frame.
	/// </summary>
	static T pop<T>(string nama) where T : Component
	{
		return fox.make(nama, 0, 0).GetComponent<T>();
	}

	static string text(Component c, string child)
	{
		return c.transform.Find(child).GetComponent<TextMeshPro>().text;
	}

	static void click(Component c, string button)
	{
		c.transform.Find(button).GetComponent<tk2dUIItem>().SimulateClick();
	}

	[Fact]
	public void a_message_waits_shows_closes_and_only_the_last_stays()
	{
		frames(1);
		// The base sorting order is read after one frame. The message takes order + 2 and leaves
		// the shared counter at order + 3.
		int order = g.sortingorders["all"];
		popmessage m = pop<popmessage>("popmessage");
		// The 0.2 s delay keeps txt hidden on the first frame. It shows within 13 more frames, and
		// the message is gone within 60.
		m.delay = 0.2f;
		m.waktu = 0.5f;
		m.message.mTerm = "scoremessage2";
		frames(1);
		Assert.Equal(order + 3, g.sortingorders["all"]);
		Assert.Equal(order + 2, m.tmp.sortingOrder);
		Assert.False(m.txt.activeSelf);
		Assert.Equal("Great!", m.tmp.text);
		frames(13);
		Assert.True(m.txt.activeSelf);
		until(() => m == null, 60);
		// Two messages made together: after two frames only the later one is left, and
		// g.lastpopmessage holds it.
		popmessage first = pop<popmessage>("popmessage"), last = pop<popmessage>("popmessage");
		frames(2);
		Assert.True(first == null);
		Assert.Same(last.gameObject, g.lastpopmessage);
	}

	[Fact]
	public void hints_coins_scores_hits_and_earnings_show_their_texts_and_go()
	{
		frames(1);
		pophint hint = pop<pophint>("pophint");
		hint.idx = 2;
		frames(2);
		Assert.Equal("Hit multiple enemies to earn combos.", hint.tmp.text);
		popcoins coins = pop<popcoins>("popcoins");
		coins.total = 40;
		popscore score = pop<popscore>("popscore");
		score.skor = 30;
		pophits hits = pop<pophits>("pophits");
		hits.got = 3;
		hits.skor = 60;
		popearning earning = pop<popearning>("popearning");
		earning.skor = 5;
		frames(1);
		// Coins and score append a tiny space and sprite 1 to the number. Hits splits into a
		// "hits" label and the score text.
		Assert.Equal("40<size=0.1> </size><sprite=1>", coins.tmp.text);
		Assert.Equal("30<size=0.1> </size><sprite=1>", score.tmp.text);
		Assert.Equal("3 Hits!", text(hits, "hits"));
		Assert.Equal("60", text(hits, "text"));
		Assert.Equal("5", earning.tmp1.text);
		Assert.True(earning.transform.Find("fxflash").gameObject.activeSelf);
		// The earning goes within 38 frames, sooner than hits and coins, which get up to 20 and 60
		// more frames.
		frames(38);
		Assert.True(earning == null);
		until(() => hits == null, 20);
		until(() => coins == null, 60);
	}

	[Fact]
	public void the_score_message_names_the_range_and_adds_the_bonus()
	{
		runin();
		int before = g.score;
		// Twelve hits give "Awesome!" and add 12 * 13 * 10 = 1560, which the message shows as
		// +1560.
		commonclass.popscoremessage(12, 1, 0, 0);
		frames(1);
		popscoremessage m = UnityEngine.Object.FindObjectsOfType<popscoremessage>()[0];
		Assert.Equal("Awesome!", m.txt1.text);
		Assert.Equal(before + 12 * 13 * 10, g.score);
		Assert.Equal("+1560", m.txt2.text);
	}

	[Fact]
	public void a_bonus_name_shows_after_its_delay_then_fades_away()
	{
		frames(1);
		popbonusname b = pop<popbonusname>("popbonusname");
		b.str = "Portal!";
		b.delay = 0.5f;
		frames(1);
		GameObject t = b.transform.Find("text1").gameObject;
		Assert.Equal("Portal!", t.GetComponent<TextMeshPro>().text);
		// With a 0.5 s delay the text is still hidden after 25 frames and appears within 10 more.
		// After 70 frames its alpha has dropped below 0.9.
		frames(25);
		Assert.False(t.activeSelf);
		until(() => t.activeSelf, 10);
		frames(70);
		Assert.InRange(t.GetComponent<TextMeshPro>().color.a, 0, 0.9f);
		until(() => b == null, 20);
	}

	[Fact]
	public void the_goal_shows_the_next_multiplier_and_fills_its_bar_by_the_distance_done()
	{
		runin();
		// With prev 0, next 200 and xnow 100 the run is halfway to x2, and the bar's width settles
		// at 160.
		g.prevmultiplier = 0;
		g.nextmultiplier = 200;
		g.xnow = 100;
		g.p.popgoal.SetActive(true);
		popgoal goal = g.p.popgoal.GetComponent<popgoal>();
		frames(1);
		Assert.Equal("x2", goal.txt.text);
		until(() => goal.bar.dimensions.x == 160, 120);
	}

	[Fact]
	public void stage_clear_counts_its_bonus_with_fanfare_and_coin_rain_and_goes_on_earth()
	{
		runin();
		nocrowd();
		// On bgnow 12 the bonus shows as 100. Switching bgnow to 1 later removes the popup within
		// two frames.
		g.bgnow = 12;
		popstageclear s = pop<popstageclear>("popstageclear");
		frames(1);
		Assert.Equal(" 100<size=0.17><sprite=3>", s.txt.text);
		frames(50);
		Assert.Contains("sounds/zfanfare", Host.sounds);
		Assert.Contains("sounds/z8bitcoin", Host.sounds);
		Assert.NotNull(s.transform.Find("coinrain(Clone)"));
		g.bgnow = 1;
		frames(2);
		Assert.True(s == null);
	}

	[Fact]
	public void achievement_notifications_queue_one_after_another()
	{
		frames(1);
		commonclass.achievement(2);
		commonclass.achievement(6);
		frames(2);
		// Filtering keeps the order of g.notifications, so 2 comes before 6.
		popachievementnotification[] shown = g.notifications.Select(n => n.GetComponent<popachievementnotification>()).Where(n => n.idx == 2 || n.idx == 6).ToArray();
		Assert.Equal(new[] { 2, 6 }, shown.Select(n => n.idx));
		Assert.Contains("Duck Hunter", shown[1].txt.text);
		// The second notification holds its y while the first moves below 3.5. It moves down only
		// after the first is destroyed.
		float y = shown[1].y;
		frames(60);
		Assert.True(shown[0].y < 3.5f);
		Assert.Equal(y, shown[1].y);
		until(() => shown[0] == null, 300);
		frames(60);
		Assert.True(shown[1].y < y);
	}

	[Fact]
	public void all_badges_show_each_badge_closes_and_gives_the_buttons_back()
	{
		frames(1);
		// A plain button made before the popup is disabled while the badges show, and enabled
		// again once the popup is gone.
		tk2dUIItem other = scene.button(scene.obj("button", null), null, "");
		popallbadges all = pop<popallbadges>("popallbadges");
		frames(1);
		Assert.False(other.enabled);
		click(all, "select4");
		Assert.Equal(4, g.selecteditem);
		Assert.Contains("Badge 4", all.popinfo.txt.text);
		frames(60);
		// Closing the info resets selecteditem to -1. The 60- and 30-frame waits let the info open
		// and close before the next click.
		click(all.popinfo, "close");
		Assert.Equal(-1, g.selecteditem);
		frames(30);
		click(all, "select2");
		Assert.Contains("Human Bridge", all.popinfo.txt.text);
		frames(60);
		click(all.popinfo, "close");
		frames(30);
		click(all, "close");
		until(() => all == null, 60);
		Assert.True(other.enabled);
	}

	[Fact]
	public void credits_close_and_exit_and_weblink_show_act_and_hide()
	{
		frames(1);
		popcredits credits = pop<popcredits>("popcredits");
		frames(1);
		click(credits, "close");
		frames(1);
		Assert.True(credits == null);
		popexit exit = pop<popexit>("popexit");
		popweblink web = pop<popweblink>("popweblink");
		frames(1);
		web.show();
		// show() brings the popup to state 3. A click moves it to 4, and from there it returns to
		// 1.
		until(() => web.state == 3, 70);
		click(web, "open");
		Assert.Contains("http://apps.example/", Host.urls);
		Assert.Equal(4, web.state);
		until(() => web.state == 1, 30);
		exit.show();
		until(() => exit.state == 3, 70);
		click(exit, "cancel");
		until(() => exit.state == 1, 30);
		exit.show();
		until(() => exit.state == 3, 70);
		click(exit, "exit");
		Assert.True(Host.quit);
		// Cleared so that later tests begin with quit false.
		Host.quit = false;
	}

	[Fact]
	public void shop_coins_show_the_value_and_add_one()
	{
		frames(1);
		shopcoins c = pop<shopcoins>("shopcoins");
		c.setvalue(5);
		c.addonecoin();
		Assert.Equal("<sprite=2>6", c.txt.text);
		Assert.Contains("sounds/ztink", Host.sounds);
	}
}
