using UnityEngine;

// the rules the game's scripts share
public static class commonclass
{
	// a badge is won once: kept in PlayerPrefs, shown with a notification
	public static void achievement(int idx)
	{
		if (PlayerPrefs.GetInt("achievement" + idx) == 1) return;
		PlayerPrefs.SetInt("achievement" + idx, 1);
		PlayerPrefs.Save();
		fox.make("popachievementnotification", 0, 3.5f).GetComponent<popachievementnotification>().idx = idx;
	}

	public static bool adaflyingenemy()
	{
		return g.enfly.Count > 0;
	}

	public static void clearenemies()
	{
		foreach (enemy e in g.en.ToArray()) e.die();
		foreach (enemy e in g.enfly.ToArray()) e.die();
		g.en.Clear();
		g.enfly.Clear();
	}

	public static string getrandomperson()
	{
		return fox.getrandom<string>(g.enemytype, "enemytype");
	}

	public static void highlight(enemy e)
	{
		e.highlight = fox.make("highlight", 0, e.hei + 0.5f, e.tr);
	}

	// the person furthest ahead
	public static enemy lastperson()
	{
		enemy last = null;
		foreach (enemy e in g.en) if (last == null || e.x > last.x) last = e;
		return last;
	}

	// the person right behind the last one
	public static enemy onebeforelast()
	{
		enemy last = lastperson(), before = null;
		foreach (enemy e in g.en) if (e != last && (before == null || e.x > before.x)) before = e;
		return before;
	}

	// coins got in this run
	public static void makecoins(GameObject from, int total, float delay)
	{
		g.got += total;
		fox.playsound("zcoin", 1f, delay);
	}

	public static void popcoins(int total, float xx, float yy)
	{
		fox.make("popcoins", xx, yy).GetComponent<popcoins>().total = total;
	}

	// the bonus for a perfect line of num heads, over the player
	public static void popscoremessage(int num, float scale, float pivotx, float pivoty)
	{
		GameObject pop = fox.make("popscoremessage", g.p.x + pivotx, g.p.y + 1f + pivoty);
		fox.setscale(pop, scale, scale);
		popscoremessage m = pop.GetComponent<popscoremessage>();
		m.num = num;
		m.waktu = 1f;
	}

	// a tap while the game is paused is for the pause screen, not a jump
	public static bool pressingpause()
	{
		return g.paused == 1;
	}

	public static void removeobject(string nama, float delay)
	{
		GameObject it = fox.find(nama);
		if (it != null) Object.Destroy(it, delay);
	}

	// everyone whose back is past xx goes
	public static void removepeopleafter(float xx)
	{
		foreach (enemy e in g.en.ToArray())
		{
			if (e.x - e.hwid <= xx) continue;
			e.die();
			g.en.Remove(e);
		}
	}

	public static void savehighscore()
	{
		PlayerPrefs.SetInt("highscore", g.highscore);
		PlayerPrefs.SetInt("coins", g.coins);
		PlayerPrefs.Save();
	}

	// a voice line: it waits for the one playing unless it interrupts
	public static void say(string nama, float volume, bool interrupt)
	{
		AudioSource voice = fox.source("voice");
		if (voice.isPlaying && !interrupt) return;
		voice.clip = fox.sound(nama);
		voice.volume = volume;
		voice.Play();
	}

	public static void setnextperson(float xx)
	{
		g.nextperson = xx;
	}
}
