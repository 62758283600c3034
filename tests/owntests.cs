/*
 * Each test starts from the fresh scene that play's constructor loads, steps it with frames or
 * until, and then reads what the helpers leave in g, in the people list and in PlayerPrefs. The
 * bag test uses only the key "test", so its three phases share one bag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the rules of g, fox and commonclass that the game rests on
public class owntests : play
{
	[Fact]
	public void getrandom_draws_each_once_from_a_bag_that_follows_the_list_and_resetrandom_empties()
	{
		// Ten distinct names, so one full round of ten draws must return each name exactly once.
		List<string> list = Enumerable.Range(1, 10).Select(i => "en" + i).ToList();
		List<string> drawn = Enumerable.Range(0, 10).Select(i => fox.getrandom(list, "test")).ToList();
		Assert.Equal(list.OrderBy(s => s), drawn.OrderBy(s => s));
		// The first draw and eight more leave the bag part used. Only resetrandom can make the
		// next ten draws come out distinct.
		string first = fox.getrandom(list, "test");
		for (int i = 0; i < 8; i++) fox.getrandom(list, "test");
		fox.resetrandom("test");
		drawn = Enumerable.Range(0, 10).Select(i => fox.getrandom(list, "test")).ToList();
		Assert.Equal(10, drawn.Distinct().Count());
		// With first dropped from the list, twenty draws (two rounds of nine) never return it, so
		// the bag follows the list.
		list.Remove(first);
		Assert.DoesNotContain(first, Enumerable.Range(0, 20).Select(i => fox.getrandom(list, "test")));
	}

	[Fact]
	public void cekinput_clicks_on_the_frame_of_a_press_and_counts_the_frames_it_is_held()
	{
		// Two idle frames first, so the press on the next frame counts as a new press.
		frames(2);
		frames(1, true);
		Assert.True(g.mouseclick);
		Assert.Equal(1, g.mousepress);
		// The click lasts only for the frame of the press, while mousepress keeps counting: 1 plus
		// 2 held frames gives 3.
		frames(2, true);
		Assert.False(g.mouseclick);
		Assert.Equal(3, g.mousepress);
		frames(1);
		Assert.Equal(0, g.mousepress);
	}

	[Fact]
	public void the_last_people_are_the_furthest_ahead_and_removepeopleafter_takes_those_past_a_point()
	{
		// At least four people, so byx[1] is neither the first nor one of the last two.
		until(() => g.en.Count >= 4);
		List<enemy> byx = g.en.OrderBy(e => e.x).ToList();
		Assert.Same(byx[byx.Count - 1], commonclass.lastperson());
		Assert.Same(byx[byx.Count - 2], commonclass.onebeforelast());
		Assert.Same(byx[byx.Count - 1], g.lastperson);
		float xx = byx[1].x;
		// Anyone whose left edge, x - hwid, lies past xx goes. byx[0] stays because its x is at
		// most xx.
		commonclass.removepeopleafter(xx);
		Assert.All(g.en, e => Assert.True(e.x - e.hwid <= xx));
		Assert.Contains(byx[0], g.en);
		frames(1);
		// The removed last person is destroyed one frame later, and Unity's == then reports it as
		// null.
		Assert.True(byx[byx.Count - 1] == null);
	}

	[Fact]
	public void an_achievement_is_shown_once_and_kept()
	{
		frames(1);
		// Awarding achievement 3 twice must still show just one notification.
		commonclass.achievement(3);
		commonclass.achievement(3);
		frames(2);
		popachievementnotification shown = Assert.Single(g.notifications.Where(n => n != null).Select(n => n.GetComponent<popachievementnotification>()), n => n.idx == 3);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement3"));
		Assert.Contains("Double Up", shown.txt.text);
	}
}
