/*
 * Checks the HUD against the game's state: the energy bar's scale and colours as energy changes,
 * the score, coin and multiplier texts, and the camera's follow and shake.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the energy bar, the statistics and the camera
public class hudtests : play
{
	[Fact]
	public void the_energy_bar_restores_scales_and_tints_by_the_energy_left()
	{
		runin();
		energybar bar = UnityEngine.Object.FindObjectsOfType<energybar>()[0];
		g.energy1 = 10;
		frames(1);
		// Energy restores 0.2 a frame, so 10 becomes 10.2.
		Assert.Equal(10.2f, g.energy1, 3);
		frames(10);
		Assert.InRange(bar.bar.scale.x, 0.2f, 0.3f);
		Assert.Equal(fox.hex2color("FF4E25").g, bar.bar.color.g);
		Assert.Equal(0.7f, bar.bar.color.a);
		g.energy1 = 99.9f;
		frames(60);
		Assert.Equal(g.energy1max, g.energy1);
		// Full energy gives a full-width bar tinted 58FF2E at full alpha; low energy gives FF4E25
		// at 0.7 alpha.
		Assert.Equal(1f, bar.bar.scale.x, 2);
		Assert.Equal(fox.hex2color("58FF2E").g, bar.bar.color.g);
		Assert.Equal(1f, bar.bar.color.a);
		// a boost while the last one still flashes the frame leaves it as it was
		Color frame = bar.frame.color;
		bar.energyboost();
		frames(40);
		bar.energyboost();
		frames(120);
		Assert.Equal(frame, bar.frame.color);
	}

	[Fact]
	public void the_energy_bar_grows_on_a_line_and_shakes_when_energy_is_short()
	{
		runin();
		energybar bar = UnityEngine.Object.FindObjectsOfType<energybar>()[0];
		taphead(1, true);
		for (int i = 0; i < 100 && g.headcount < 2; i++) frames(1, true);
		frames(60, true);
		// After the second head the bar is scaled between 1.3 and 1.7 and its frame turns FFDD00;
		// a ride brings the scale back to 1.
		Assert.InRange(bar.tr.localScale.x, 1.3f, 1.7f);
		Assert.Equal(fox.hex2color("FFDD00").g, bar.frame.color.g);
		ride();
		frames(30);
		Assert.Equal(1f, bar.tr.localScale.x, 2);

		scene.load();
		runin();
		until(() => g.p.state == 1 && g.p.nojump == 0 && aim().collider.tag == "head");
		g.energy1 = 50;
		frames(40, true);
		Assert.Contains("sounds/zmiss", Host.sounds);
	}

	[Fact]
	public void statistics_show_score_coins_and_multiplier()
	{
		runin();
		GameObject stats = GameObject.Find("statistics");
		Transform multi = stats.transform.Find("multiplier");
		Vector3 size = multi.localScale;
		Assert.Equal(string.Empty, multi.GetComponent<TMPro.TextMeshPro>().text);
		taphead();
		g.multiplier = 2;
		frames(1);
		Assert.Equal("10", stats.transform.Find("score").GetComponent<TMPro.TextMeshPro>().text);
		Assert.Equal("<sprite=3>" + g.got, stats.transform.Find("coins").GetComponent<TMPro.TextMeshPro>().text);
		Assert.Equal("x2", multi.GetComponent<TMPro.TextMeshPro>().text);
		// a new multiplier before the last one's pop is over pops back to the same size
		frames(8);
		g.multiplier = 3;
		frames(100);
		// Eight frames into the x2 pop, x3 starts a new pop, and the text still settles back to
		// its starting scale.
		Assert.Equal(size.x, multi.localScale.x, 3);
	}

	[Fact]
	public void the_camera_follows_the_player_and_shakes()
	{
		frames(40);
		// After 40 frames the camera sits 2.5 units behind the player's wx, at height 0.
		Assert.Equal(g.p.wx - 2.5f, g.camera.transform.position.x, 3);
		Assert.Equal(0, g.camera.transform.position.y);
		g.camera.GetComponent<followplayer>().shakecam(10);
		until(() => g.camera.transform.position.y > 0, 3);
	}
}
