using UnityEngine;
using Xunit;

public class runtests : play
{
	[Fact]
	public void a_run_lands_on_a_head_rides_a_line_and_crashes_into_the_end_screen()
	{
		runin();
		Assert.True(g.p.x >= 8.3f);
		enemy e = taphead();
		Assert.Equal(10, g.score);
		Assert.True(g.got > 0);
		Assert.True(e.uda);
		taphead(60, true);
		Assert.True(g.headcount > 1);
		until(() => g.p.state == 1 && g.p.nojump == 0 && aim().collider.tag == "ground");
		tap();
		Assert.Equal(80, g.p.state);
		until(() => g.p.popend.activeSelf);
		Assert.Equal(1, g.endgame);
		endinfo end = g.p.popend.GetComponent<endinfo>();
		until(() => end.txt1.text == g.score.ToString());
		Assert.Equal(g.score, PlayerPrefs.GetInt("highscore"));
	}
}
