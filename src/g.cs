/*
 * Holds the game's shared state as static fields that the scripts read and write directly: the fox
 * framework's art tables, pause and input flags, shop choices, and the counters, spacings and
 * lists of the current run. PlayerPrefs seeds coins and highscore when the class is first used.
 * The name lists decide which prefabs scene.prefabs builds and which scripts they get. The static
 * constructor fills sizes, blank pictures and blank hit animations for those names before any of
 * them is read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// the game's global state
public static class g
{
	// fox framework
	public static string resourcesdir = "";
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	// the art data: the clips, animations and pictures of the full game are not here, only the blank placeholders
	public static Dictionary<string, object> foxclips = new Dictionary<string, object>();
	/// <summary>
	/// Pictures map a name to the white square. The static constructor adds one for each person and
	/// each player act.
	/// </summary>
	public static Dictionary<string, object> foxpic = new Dictionary<string, object> { { "whitesquare", "whitesquare" }, { "preacherbody1", "whitesquare" }, { "preacherbody2", "whitesquare" } };
	/// <summary>
	/// trampoline, duck and helicopter each get a blank one-frame animation, as do the hit acts the
	/// constructor adds.
	/// </summary>
	public static Dictionary<string, object> foxani = new Dictionary<string, object> { { "trampoline", blank() }, { "duck", blank() }, { "helicopter", blank() } };
	public static Dictionary<string, int> foxanidepth = new Dictionary<string, int>();
	public static List<string> nonloopingfoxani = new List<string>();
	public static Dictionary<string, int> sortingorders = new Dictionary<string, int> { { "all", 0 }, { "m2", 0 }, { "m3", 0 }, { "m4", 0 } };

	/// <summary>
	/// commonclass.pressingpause counts the game as paused when this is 1.
	/// </summary>
	public static int paused;
	public static bool mouseclick;
	public static int mousepress;
	public static tk2dCamera camera;
	public static float screenwid;
	public static float hscreenwid;
	public static float screenoffset;
	public static Transform start;
	public static Transform stats;
	public static GameObject lastpopmessage;
	public static List<GameObject> notifications = new List<GameObject>();
	public static int selecteditem = -1;

	// shop: what was bought with coins in the shop, and what is chosen
	public static int[] itemcategorycount = { 0, 8, 5, 5 };
	public static int chosencharacter = 8;
	public static int chosenbackground = 13;
	public static bool adatrampoline, adacoach, adarocky, adalarry, adaduck, adasoap, adacart, adaburger;
	/// <summary>
	/// Both are read from PlayerPrefs once, when g is first used, and are 0 when nothing was saved.
	/// commonclass.savehighscore writes both back.
	/// </summary>
	public static int coins = PlayerPrefs.GetInt("coins");
	public static int highscore = PlayerPrefs.GetInt("highscore");

	// the run
	public static player p;
	/// <summary>
	/// Walkers and flyers are kept apart. commonclass.clearenemies kills the members of both lists
	/// through copies, then clears them.
	/// </summary>
	public static List<enemy> en = new List<enemy>();
	public static List<enemy> enfly = new List<enemy>();
	public static enemy targeted;
	public static enemy lastperson;
	public static voidportal portal;
	public static foxmovieclip tina;
	public static List<GameObject> allcoins = new List<GameObject>();
	public static List<GameObject> misc = new List<GameObject>();
	public static List<Vector2> direction = new List<Vector2>();
	public static string playername;
	public static string newbonus;
	public static int bgstart, bgnow;
	/// <summary>
	/// got counts the coins of the current run and is raised by commonclass.makecoins.
	/// </summary>
	public static int score, got, endgame, pts, multiplier, trampoline;
	public static int jumpcount, headcount, duckcount, flyd, afterflying, avoidcount, wordcount, thingcount, housecount;
	/// <summary>
	/// spaceenemycount rises as each movinginvader starts and falls as each is hit. When it reaches
	/// 0, the stage clear pops up and spaceclearbonus is paid.
	/// </summary>
	public static int enemycount, voidenemycount, spaceenemycount;
	public static int linetotal, firstlinecount, nextline, cartskipcount, nobutterflysfx;
	public static int tinaroarframes, alantime, boberttime;
	public static int diff;
	public static int bgslicewhitewallindex, bgslicefair2index, bgslicefair1index, bgslicespaceindex, bgslicedeserthillsindex, bgslicedesertland2index,
		bgslicedesertland1index, bgslicedesertroadindex, bgsliceparktrees2index, bgsliceparktrees1index, bgsliceparkgrass2index, bgsliceparkgrass1index,
		bgsliceparkpathindex, bgslicevoidindex, bgslicefenceindex, bgslicestreetindex;
	public static float xnow, landingspot, camxmin, camxmax, timeska;
	public static float yland, ylandnormal, ylandspace, pencily;
	public static float energy1, energy1max, energyless, energyadd;
	public static float nextperson, nextbigcoin, bigcoinspacing, nextmovingenemy, movingenemyspacing, nextbonus, bonusspacing;
	public static float nextcoach, coachspacing, nextrocky, rockyspacing, nextduck, duckspacing, nextcart, cartspacing;
	public static float nextplane, nexthelicopter, helicopterspacing, helicopterspacingmin, nexttrap, trapspacing, trapspacingmin;
	public static float prevmultiplier, nextmultiplier, multiplierspacing, closerange, bouncerange;
	public static bool adfail, uphigh, udainvaders, stopfollow;
	public static int spaceclearbonus = 100;

	// who walks and flies
	public static List<string> enemytype = new List<string> { "en3", "en4", "en5", "en6", "en7", "en8", "en9", "en10", "en12", "en13", "en14", "en15",
		"en16", "en17", "en18", "en19", "en20", "en21", "en22", "en23", "en24", "en25", "en26", "en27", "en30", "en32", "en33", "en34", "en38", "en39",
		"en40", "en41", "en42", "en43", "en44", "en45", "en46", "en47", "en48", "en49", "en50", "en51", "en52", "en53", "en54", "en55", "en56", "en57" };
	public static List<string> movingenemytype = new List<string>();
	/// <summary>
	/// Each name here is built as a flyingenemy prefab, and each voidenemytype name as a voidball.
	/// </summary>
	public static List<string> flyingenemytype = new List<string> { "helicopter" };
	public static List<string> voidenemytype = new List<string> { "voidball1", "voidball2", "voidball3" };
	public static List<string> bonustype = new List<string> { "bonus1", "bonus2", "bonus3", "bonus4", "bonus5", "bonus6", "bonus7", "bonus8" };
	/// <summary>
	/// Only the two obstacles are sized here. The static constructor gives every walker 1.5 by 1.8,
	/// and scene.prefabs reads garbage and cop2 with no fallback.
	/// </summary>
	public static Dictionary<string, float> allwid = new Dictionary<string, float> { { "garbage", 1f }, { "cop2", 0.6f } };
	public static Dictionary<string, float> allhei = new Dictionary<string, float> { { "garbage", 1.2f }, { "cop2", 1f } };

	// the players and their voices
	public static List<string> playernames = new List<string> { "p1", "p2", "p3", "p4", "p5" };
	/// <summary>
	/// Not set in this class. The numbered lists below hold two lines per player.
	/// </summary>
	public static List<string> VOhappy, VOlose;
	public static List<string> VOhappy1 = new List<string> { "zvop1happy1", "zvop1happy2" };
	public static List<string> VOhappy2 = new List<string> { "zvop2happy1", "zvop2happy2" };
	public static List<string> VOhappy3 = new List<string> { "zvop3happy1", "zvop3happy2" };
	public static List<string> VOhappy4 = new List<string> { "zvop4happy1", "zvop4happy2" };
	public static List<string> VOhappy5 = new List<string> { "zvop5happy1", "zvop5happy2" };
	public static List<string> VOlose1 = new List<string> { "zvop1lose1", "zvop1lose2" };
	public static List<string> VOlose2 = new List<string> { "zvop2lose1", "zvop2lose2" };
	public static List<string> VOlose3 = new List<string> { "zvop3lose1", "zvop3lose2" };
	public static List<string> VOlose4 = new List<string> { "zvop4lose1", "zvop4lose2" };
	public static List<string> VOlose5 = new List<string> { "zvop5lose1", "zvop5lose2" };
	public static List<string> punchsfx = new List<string> { "zpunch1", "zpunch2", "zpunch3" };

	// scenery pictures
	public static List<string> simplecloudtype = new List<string> { "cloud1", "cloud2", "cloud3" };
	public static List<string> treetype = new List<string> { "tree01", "tree02", "tree03" };
	public static List<string> fairtreetype = new List<string> { "fairtree1", "fairtree2" };
	public static List<string> voidrocktype = new List<string> { "voidrock1", "voidrock2", "voidrock3" };
	public static List<string> housetype = new List<string> { "house1", "house2", "house3" };
	public static List<string> storyhouses = new List<string> { "house1" };
	public static List<string> storypeopletype = new List<string> { "storyperson1", "storyperson2", "storyperson3" };
	public static List<string> storypeopletypefirst = new List<string> { "storyperson1" };
	public static List<storypeople> stp = new List<storypeople>();

	// messages: the line bonus by the heads in it, and the badges
	public static List<int> scorerange = new List<int> { 5, 10, 15, 20, int.MaxValue };
	public static List<string> scoremessage = new List<string> { "scoremessage1", "scoremessage2", "scoremessage3", "scoremessage4", "scoremessage5" };
	/// <summary>
	/// Index 0 is blank, so the badge numbers 1 to 10 that commonclass.achievement stores in
	/// PlayerPrefs index both lists directly.
	/// </summary>
	public static List<string> achievementtitle = new List<string> { "", "achievement1title", "achievement2title", "achievement3title", "achievement4title",
		"achievement5title", "achievement6title", "achievement7title", "achievement8title", "achievement9title", "achievement10title" };
	public static List<string> achievementmessage = new List<string> { "", "achievement1message", "achievement2message", "achievement3message",
		"achievement4message", "achievement5message", "achievement6message", "achievement7message", "achievement8message", "achievement9message",
		"achievement10message" };

	// an animation of one frame: the white square
	static Dictionary<string, object> blank()
	{
		return new Dictionary<string, object> {
			{ "zindex", new string[] { "whitesquare" } },
			{ "whitesquare", new Dictionary<string, object> {
				{ "x", new float[] { 0 } }, { "y", new float[] { 0 } }, { "xska", new float[] { 1 } }, { "yska", new float[] { 1 } },
				{ "ro", new float[] { 0 } }, { "alpha", new float[] { 1 } }, { "pivotx", 0f }, { "pivoty", 0f }, { "totalframes", 1 } } } };
	}

	/// <summary>
	/// Runs before g's first use, so scene.person finds the sizes. The order of the steps decides
	/// which names get what.
	/// </summary>
	static g()
	{
		// everyone who walks has the same size
		List<string> people = new List<string>(enemytype);
		people.AddMany("en11", "en28", "en29", "en31", "en35", "en36", "en37", "en58", "en59");
		people.AddRange(bonustype);
		people.Add("bonus9");
		// Sizes go only to this first list. pencil2, alphabet and butterfly join later and keep
		// scene.person's default, also 1.5 by 1.8.
		foreach (string nama in people)
		{
			allwid[nama] = 1.5f;
			allhei[nama] = 1.8f;
		}
		// the acts' blank placeholders: the players', and each person's own act and its hit acts, which play once
		foreach (string nama in playernames)
			foreach (string act in new[] { "crash", "crash2", "roof", "land", "jump", "alan", "run" }) foxpic[nama + act] = "whitesquare";
		people.AddMany("pencil2", "alphabet", "butterfly");
		// Each person gets two non-looping hit animations; en3, for example, gets en3hit and
		// en3hitcar. Void balls, story people and en101 are added afterwards and get none.
		foreach (string act in people.SelectMany(nama => new[] { nama + "hit", nama + "hitcar" }))
		{
			foxani[act] = blank();
			nonloopingfoxani.Add(act);
		}
		people.AddRange(voidenemytype);
		people.AddRange(storypeopletype);
		people.Add("en101");
		// The final list, every walker plus the void balls, story people and en101, gets a plain
		// picture each.
		foreach (string nama in people) foxpic[nama] = "whitesquare";
	}
}
