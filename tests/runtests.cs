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
	}
}
