// The example stands in for Unity loading the game's main scene and playing it: it builds the scene, then runs it
// at 60 frames a second of game time, fed by commands typed on standard input:
//   wait N   run N frames        tap      press for one frame
//   hold N   press for N frames  quit     stop
// After each command it prints: frame, background, player state, x, y, score, coins got, multiplier, energy,
// headcount, people alive. It ends at the end of input or when the game quits.
using System;
using UnityEngine;

scene.load();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length == 0) continue;
	int n = word.Length > 1 && int.TryParse(word[1], out int k) ? k : 1;
	if (word[0] == "quit") break;
	else if (word[0] == "wait") run(n, false);
	else if (word[0] == "tap") run(1, true);
	else if (word[0] == "hold") run(n, true);
	else
	{
		Console.WriteLine("commands: wait N, tap, hold N, quit");
		continue;
	}
	Console.WriteLine($"frame {Time.frameCount} bg {g.bgnow} state {g.p.state} x {g.p.x:0.00} y {g.p.y:0.00} score {g.score} coins {g.got} "
		+ $"multiplier {g.multiplier} energy {g.energy1:0} headcount {g.headcount} people {g.en.Count}");
}

static void run(int frames, bool press)
{
	for (int i = 0; i < frames && !Host.quit; i++)
	{
		Host.mouse = press;
		Host.frame();
	}
	Host.mouse = false;
}
