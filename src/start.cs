/*
 * Sets up and drives one run of play. awaken resets the counters, spawn thresholds and lists kept
 * in g, and picks the starting background and voice lines from the chosen character and
 * background. started records this transform in g.start and launches cekempty, which watches for
 * empty ground ahead. Each frame, loop refreshes the camera's x range and then calls one spawner
 * chosen by g.bgnow. The spawners share a pattern: a threshold such as g.nextperson is compared
 * with the camera edge or a counter, one object is made, and the threshold is pushed ahead or
 * parked at infinity until something else sets it again.
 */
using UnityEngine;
using System.Collections;

public class start:foxmovieclip
{
	override public void awaken()
	{		
		fox.cekscreenextents();

		fox.pausegame(false);		

		g.afterflying=0;
		g.avoidcount=0;	
		
		g.wordcount=0;
		g.thingcount=0;
		g.headcount=0;
		g.duckcount=0;
		g.flyd=0;
		
		g.voidenemycount=0;
		g.enemycount=0;



		// bg start
		g.bgslicewhitewallindex=0;
		g.bgslicefair2index=0;
		g.bgslicefair1index=0;
		g.bgslicespaceindex=0;
		g.bgslicedeserthillsindex=0;
		g.bgslicedesertland2index=0;
		g.bgslicedesertland1index=0;
		g.bgslicedesertroadindex=0;		
		g.bgsliceparktrees2index=0;		
		g.bgsliceparktrees1index=0;		
		g.bgsliceparkgrass2index=0;		
		g.bgsliceparkgrass1index=0;		
		g.bgsliceparkpathindex=0;		
		g.bgslicevoidindex=0;
		g.bgslicefenceindex=0;
		g.bgslicestreetindex=0;
		// bg end

		g.housecount=0;



		g.jumpcount=0;
		g.score=0;
		g.got=0;
		
		g.endgame=0;
		
		
		g.nexttrap=0;
		g.nexthelicopter=0;
		g.xnow=0;
		g.landingspot=0;
		
		g.trampoline = g.adatrampoline ? 1 : 0;

		// tina
		g.energy1 = g.energy1max = 100;
		g.multiplier=1;
		g.energyless=1;
		g.energyadd=0.2f;
		
		g.nextperson= 12.3f;
		g.nextbigcoin= 30;	
		g.bigcoinspacing= 60;
		g.nextline=50;
		g.nextmovingenemy=120;
		g.nextbonus = 50;

		g.nextcoach = 12;
		g.coachspacing = 50;
		// The first rocky comes 25 units after the first coach: 12 + 25 = 37.
		g.nextrocky = g.nextcoach + 25;
		g.rockyspacing = 50;

		// The first line of people and firstlinecount share one random length. makepeople only
		// allows random side-by-side gaps once enemycount passes firstlinecount.
		g.linetotal = g.firstlinecount = 15 + fox.random(8);
		
		g.nextduck = 40;
		

		g.nextcart = 16;
		g.cartspacing = 80;
		g.cartskipcount = 0;

		// Infinity means no plane is scheduled.
		g.nextplane = float.PositiveInfinity;		
		g.helicopterspacing = 70;
		g.helicopterspacingmin = 30;

		g.trapspacing=50;
		g.trapspacingmin=20;
		g.movingenemyspacing=30;
		
		g.prevmultiplier = 0;
		g.nextmultiplier = 200;
		g.multiplierspacing = 250;
		
		g.closerange=1;
		g.bouncerange=17;

		g.bonusspacing=120;
		g.duckspacing = 100;

		g.tinaroarframes=90;
		g.alantime = 400;
		g.boberttime = 500;
		
		// tina

		g.allcoins.Clear();
		g.misc.Clear();

		g.enfly.Clear();
		g.en.Clear();

		g.tina = null;
		g.portal = null;

		g.ylandnormal=0.1f;
		g.ylandspace=-3;

		// Example: chosenbackground 12 with category counts of 5 and 4 gives 1 + 12 - 5 - 4 = 4.
		g.bgstart = 1 + g.chosenbackground - g.itemcategorycount[1]-g.itemcategorycount[2];
		// chosencharacter must be at least itemcategorycount[1], or the index is negative and the
		// lookup throws.
		g.playername = g.playernames[g.chosencharacter - g.itemcategorycount[1]];

		g.bgnow=g.bgstart;		

		// With ylandspace at -3 this gives -4.5.
		g.pencily = g.ylandspace - 1.5f;

		g.pts = 10;
		g.diff = 20;
		g.timeska = 1;

		g.targeted = null;
		
		g.adfail = false;

		g.uphigh = false;

		g.udainvaders = false;

		g.stopfollow = false;

		// The random picker for this list is reset before the list is refilled. The list holds two
		// names, or three when adalarry is set.
		fox.resetrandom("movingenemytype");
		g.movingenemytype.Clear();
		g.movingenemytype.Add("en35");
		g.movingenemytype.Add("en59");
		
		if(g.adalarry)
		{
			g.movingenemytype.Add("en29");
		}

		g.direction.Clear();		
		// Three unit vectors rotated -60, -59 and -61 degrees from the right direction, all
		// pointing down and to the right.
		g.direction.Add(Quaternion.Euler (0, 0, -60) * Vector3.right);
		g.direction.Add(Quaternion.Euler (0, 0, -59) * Vector3.right);
		g.direction.Add(Quaternion.Euler (0, 0, -61) * Vector3.right);

		// These checks are independent ifs, so a name containing several tags gets the voice lines
		// of the last one that matches. A name matching none keeps the previous VOhappy and
		// VOlose.
		if(g.playername.Contains("p1"))
		{
			g.VOhappy = g.VOhappy1;
			g.VOlose=g.VOlose1;
		}
		if(g.playername.Contains("p2"))
		{
			g.VOhappy = g.VOhappy2;
			g.VOlose=g.VOlose2;
		}
		if(g.playername.Contains("p3"))
		{
			g.VOhappy = g.VOhappy3;
			g.VOlose=g.VOlose3;
		}
		if(g.playername.Contains("p4"))
		{
			g.VOhappy = g.VOhappy4;
			g.VOlose=g.VOlose4;
		}
		if(g.playername.Contains("p5"))
		{
			g.VOhappy = g.VOhappy5;
			g.VOlose=g.VOlose5;
		}
	}

	override public void started()
	{
		fox.clearsortingorders();

		fox.fadescreen (0.02f, "#FFFFFF");
		

		g.start = tr;

		// cekempty runs for the life of this object; loop does the per-frame spawning separately.
		StartCoroutine(cekempty());
	}
	/// <summary>
	/// Waits for the first jump. After that, every fourth frame in areas up to 10, it decides
	/// whether the space just ahead of the player is empty enough to need a new person.
	/// </summary>
	private IEnumerator cekempty()
	{
		while(g.jumpcount == 0)
		{
			yield return null;
		}		
		while(true)
		{
			yield return null;
			yield return null;
			yield return null;
			yield return null;

			if (g.bgnow <= 10)
			{
				// cek if the area ahead near tina contains background
				bool need = false;

				// A check is only wanted while p.state is 4, or while the player is above 2.7,
				// falling and moving right.
				if(g.p.state==4 || (g.p.y>2.7f && g.p.ys<0 && g.p.xs >0))
				{
					need = true;

					for(int i=0;i<g.en.Count;i++)
					{
						// An en29 anywhere in the list cancels the need, but the scan continues so
						// the nudging below can still happen.
						if(g.en[i].nama == "en29")
						{
							need = false;
						}
						// d is the gap from the player to the enemy's left edge. Example: player
						// at 100, enemy at 115 with hwid 1 gives d = 14, which falls in the
						// far-ahead band.
						float d = g.en[i].x - g.en[i].hwid - g.p.x;
						if(d > 2 && d <= 12)
						{
							//someone is nearby
							need = false;
							break;
						}
						else if(d > 12 && d < 20)
						{
							// someone is just far ahead
							if(g.en[i].nama == "en11" || g.en[i].nama == "en31" || g.en[i].nama == "en35" || g.en[i].nama == "en58" || g.en[i].nama == "en59")
							{
								// move bowling ball and soap ahead closer
								fox.trace(g.en[i].nama + " distance : " + d);
								
								// Only en35 beyond 17 and en31 beyond 18 are nudged one unit left.
								// The other listed names just stop the search.
								if(d > 17 && g.en[i].nama == "en35")
								{
									fox.move(g.en[i].gameObject, -1, 0);
								}
								if(d > 18 && g.en[i].nama == "en31")
								{
									fox.move(g.en[i].gameObject, -1, 0);
								}

								need = false;
								break;
							}
						}
					}
				}

				// check if we indeed need to make someone
				if(need == true)
				{
					// get the last out of range
					enemy e = null;					
					// Only the last enemy in the list is considered, and only when its left edge
					// lies past the camera's right edge. It is picked before removepeopleafter
					// runs.
					if(g.en.Count>0 && g.en[g.en.Count-1].x - g.en[g.en.Count-1].hwid > g.camxmax)
					{
						e = g.en[g.en.Count-1];
					}

					//remove anyone after the camxmax
					commonclass.removepeopleafter(g.camxmax);

					if(e != null)
					{
						// move the last out of range closer
						e.x = g.camxmax + e.hwid;
						// The left edge now sits on camxmax, and the next person comes 2.5 past
						// its right edge. Example: camxmax 120 and hwid 0.75 give e.x 120.75 and
						// nextperson 124.
						g.nextperson = e.x + e.hwid + 2.5f;

						fox.trace(e.nama + " shifted closer");
					}
					else
					{
						// With no enemy to reuse, the next person is placed 11 units ahead of the
						// player.
						g.nextperson = g.p.x + 11;
					}
					if(g.en.Count>0)
					{
						fox.trace("make one after " + commonclass.lastperson().nama);
					}
				}
			}
		}		
	}
	public override void loop() 
	{
		// Updated first so that every spawner in this frame sees the current camera range.
		updatelimits();

		if(g.bgnow == 11)
		{
			// void wander
			if(g.p.state != 6)
			{
				makevoidballs();
			}
		}
		else if(g.bgnow == 12)
		{
			// space invaders
			if(!g.udainvaders)
			{
				makespaceinvaders();
			}
		}
		else if(g.bgnow == 13)
		{
			// alphabet
			makealphabets();
		}
		else if(g.bgnow == 14)
		{
			// pencils
			makepencils();
		}
		else if(g.bgnow == 15)
		{
			// butterflies
			makebutterflies();
		}
		else
		{
			// regular play
			makepeople();
			makeduck();
			makeobstacle();
			makebigcoin();
		}
	}
	/// <summary>
	/// Helicopters appear only from multiplier 3 upward, once xnow passes nexthelicopter and no
	/// flying enemy remains.
	/// </summary>
	private void makeobstacle()
	{
		if(g.multiplier>=3
			&& g.nexthelicopter < g.xnow
			&& g.enfly.Count == 0) // no more helicopter flying
		{
			bool canmake = true;

			// nexthelicopter starts at 0 from awaken, so the first qualifying call only schedules
			// a retry 8 units later.
			if(g.nexthelicopter == 0)
			{
				// very first helicopter
				canmake = false;
			}

			if(g.bgnow>10 || GameObject.Find("bonus4fly(Clone)") || GameObject.Find("bonus5run(Clone)"))
			{
				canmake=false;
			}


			//check if any person running near top, dont make helicopter now
			if(canmake)
			{
				// Any bonus person, or any name from movingenemytype, on screen blocks the
				// helicopter.
				for(int i=0;i<g.en.Count;i++)
				{
					enemy e=g.en[i];
					if(e.nama.Contains("bonus"))
					{
						canmake=false;
						break;
					}
					//other characters are moving as well. dont make yet
					if(g.movingenemytype.Contains(e.nama))
					{
						canmake=false;
						break;
					}
				}
			}

			
			if(canmake)
			{
				fox.make (fox.getrandom<string>(g.flyingenemytype, "flyingenemytype"), g.camxmax+3, 4.8f);
				// Spacing shrinks by 2 per helicopter down to helicopterspacingmin. Starting from
				// 70, it reaches the floor of 30 after 20 helicopters. A random 0 to 20 extra is
				// added to each interval.
				g.nexthelicopter = g.xnow + g.helicopterspacing + fox.randomf(20);
				g.helicopterspacing = Mathf.Max(g.helicopterspacingmin, g.helicopterspacing - 2);
			}
			else
			{
				// A blocked helicopter retries 8 units further on.
				g.nexthelicopter = g.xnow + 8;
			}
		}

	}
	/// <summary>
	/// Makes a single duck once more enemies than nextduck have been counted, which is 40 at the
	/// start.
	/// </summary>
	private void makeduck()
	{
		if(g.adaduck && g.nextduck < g.enemycount)
		{
			bool canmake = true;
			// A flying enemy, a bonus due within 20, or a bonus person already present blocks the
			// duck.
			if(commonclass.adaflyingenemy() || g.nextbonus<20)
			{
				canmake=false;
			}
			for(int i=0;i<g.en.Count;i++)
			{
				enemy e=g.en[i];
				if(e.nama.Contains("bonus"))
				{
					canmake=false;
					break;
				}
			}
			if(canmake)
			{
				fox.make ("duck", g.camxmax+1, g.yland + 4);
				// Infinity stops any further ducks. Line spacing is reset so that a line of 10
				// follows, and the next line is set 30 or more people later.
				g.nextduck = float.PositiveInfinity;
				g.linetotal = 10;
				g.nextline = g.linetotal + 20 + fox.random(8);
				g.duckcount = 0;
			}
			else
			{
				// A blocked duck retries after 5 more enemies.
				g.nextduck = g.enemycount + 5;
			}
		}
	}
	/// <summary>
	/// Like makepencils and makebutterflies, this makes one object once nextperson is within one
	/// unit past the camera's right edge. It then parks nextperson at infinity.
	/// </summary>
	private void makealphabets()
	{
		if(g.nextperson<g.camxmax+1)
		{
			fox.make ("alphabet", g.nextperson, g.ylandnormal + 1);
			g.nextperson = float.PositiveInfinity;
		}
	}
	private void makepencils()
	{
		if(g.nextperson<g.camxmax+1)
		{
			fox.make ("pencil2", g.nextperson, g.pencily);
			g.nextperson = float.PositiveInfinity;
		}
	}
	private void makebutterflies()
	{
		if(g.nextperson<g.camxmax+1)
		{
			fox.make ("butterfly", g.nextperson, g.ylandnormal + 1);
			g.nextperson = float.PositiveInfinity;
		}
		
		// Counts down one per frame and stops at 0.
		g.nobutterflysfx = Mathf.Max(0, g.nobutterflysfx - 1);
	}
	/// <summary>
	/// Builds two rows starting 18 units behind the player: 16 invaders spaced 1 apart, then 15
	/// invaders half a step over and 1.2 higher. Each row is built right to left. Each invader
	/// follows the one made just before it, so the first in a row has no leader. Example: a player
	/// at 100 gives the first row at 98 down to 83.
	/// </summary>
	private void makespaceinvaders()
	{		
		int count = 16;
		float x = g.p.x - 18;
		float spacing = 1;

		GameObject prev = null;
		for(int j=count;j>0;j--)
		{
			GameObject go = fox.make ("en101", x + j*spacing, g.ylandnormal + 0.6f);
			if(prev)
			{
				go.GetComponent<movinginvader>().leader = prev;
			}
			prev = go;
		}
		
		prev = null;
		for(int j=count-1;j>0;j--)
		{
			GameObject go = fox.make ("en101", x + j*spacing + 0.5f*spacing, g.ylandnormal + 1.8f);
			if(prev)
			{
				go.GetComponent<movinginvader>().leader = prev;
			}
			prev = go;
		}
		
		// This flag stops loop from building the rows again.
		g.udainvaders = true;
	}
	private void makepeople()
	{
		// No people are made while p.state is above 5.
		if(g.p.state>5)
		{
			return;
		}

		if(g.uphigh && g.p.y > 7 && g.duckcount > 1 && g.bgnow < 10)
		{
			// The net effect is a short line of 5, with the next line coming after 25 people plus
			// random(8).
			g.nextline=0;
			g.linetotal=5;
			g.nextline = g.linetotal + 20 + fox.random(8);
		}

		bool inline = false;
		
		bool newline = false;
		
		// A person is due once nextperson is within 2 units past the camera's right edge.
		if(g.nextperson<g.camxmax+2)
		{
			string nama = commonclass.getrandomperson();
		
			if(g.multiplier>=2)
			{
				// kick the nerd out for multiplier
				if(nama == "en12")
				{
					// From multiplier 2 upward, en12 is rerolled until a different name comes
					// back.
					bool notnerd = false;
					while(!notnerd)
					{
						nama = commonclass.getrandomperson();
						if(nama != "en12")
						{
							// wah, not nerd
							notnerd = true;
						}
					}
				}
			}
			
			// nextline counts down one per person made. At zero a new line starts, with 8 plus
			// random(10) people, or 15 more when p.state is 4 or 5.
			g.nextline--;
			if(g.nextline<=0)
			{
				g.linetotal = 8 + fox.random(10);

				if(g.p.state==4 || g.p.state==5)
				{
					g.linetotal += 15;
				}

				g.nextline = g.linetotal + 20 + fox.random(8);
				
				newline = true;
				
				enemy e = commonclass.lastperson();

				// lets start from the back end of last person
				if(e!=null)
				{
					// last person's x, add a random 
					g.nextperson = e.x + e.hwid + 3 + fox.randomf(1);
				}
			}
			
			if(g.linetotal>0)
			{
				// line style
				g.linetotal--;
				
				bool fitsline = false;
				// en9, en36 and en37 are rerolled, so they never stand in a line.
				while(!fitsline)
				{
					if(nama=="en9" || nama=="en36" || nama == "en37")
					{
						nama=commonclass.getrandomperson();
					}
					else
					{
						fitsline=true;
					}
				}
				
				
				inline = true;

			}
			else
			{
				// may two man side by side
				if(g.enemycount>g.firstlinecount)
				{

					// After the first line, there is a diff-percent chance of a wider gap. With
					// diff 20 the gap grows by 2 plus up to 1.4, and this never happens while the
					// player is uphigh.
					if(fox.random(100) < g.diff && !g.uphigh)
					{
						g.nextperson+=2 + fox.randomf(1 + 2*(g.diff*0.01f));
					}
				} 

				// Special people replace the random name only when p.state is not 2 and nothing
				// flies. The order is bonus, coach, rocky, moving enemy, then cart. Each one
				// pushes the other thresholds ahead with Mathf.Max, so they never come earlier and
				// specials stay at least 10 to 15 units apart.
				if(g.p.state != 2 && !commonclass.adaflyingenemy())
				{
					if(g.bonustype.Count > 0 && g.nextbonus<g.xnow && g.p.ys>0.08f)
					{
						// special bonus person
						g.nextbonus = g.xnow + g.bonusspacing;
						g.nextcart = Mathf.Max(g.xnow + 10, g.nextcart);
						g.nextrocky = Mathf.Max(g.xnow + 11, g.nextrocky);
						g.nextcoach = Mathf.Max(g.xnow + 12, g.nextcoach);

						g.nextmovingenemy = Mathf.Max(g.nextmovingenemy, g.enemycount + 10);

						nama = fox.getrandom<string>(g.bonustype, "bonustype");

						// A set newbonus overrides the random bonus pick.
						if(g.newbonus != null)
						{
							nama = g.newbonus;
						}
					}
					else if(g.adacoach && g.nextcoach < g.xnow)
					{
						nama = "en36";
						g.nextcoach = g.xnow + g.coachspacing;
						g.nextbonus = Mathf.Max(g.xnow + 10, g.nextbonus);
						g.nextrocky = Mathf.Max(g.xnow + 15, g.nextrocky);
					}
					else if(g.adarocky && g.nextrocky < g.xnow)
					{
						nama = "en37";
						g.nextrocky = g.xnow + g.rockyspacing;
						g.nextbonus = Mathf.Max(g.xnow + 10, g.nextbonus);
						g.nextcoach = Mathf.Max(g.xnow + 15, g.nextcoach);
					}
					else if(g.enemycount >= g.nextmovingenemy && g.p.ys>0.08f)
					{
						g.nextmovingenemy =  g.enemycount + g.movingenemyspacing + fox.random(10);

						g.nextbonus = Mathf.Max(g.nextbonus, g.xnow+12);
						g.nextrocky = Mathf.Max(g.xnow + 13, g.nextrocky);
						g.nextcoach = Mathf.Max(g.xnow + 14, g.nextcoach);

						g.nextcart = Mathf.Max(g.xnow + 10, g.nextcart);

						nama = fox.getrandom<string>(g.movingenemytype, "movingenemytype");
					}
					else if(g.adacart && g.nextcart < g.xnow)
					{
						// A cart is given only below 70% energy or after three skips. Example:
						// energy 65 of 100 passes. A skipped cart retries 0.4 times cartspacing
						// later, which is 32 with a spacing of 80.
						if(g.energy1 < 0.7f * g.energy1max || g.cartskipcount>2)
						{
							g.nextcart += g.cartspacing;
							g.cartskipcount = 0;

							g.nextbonus = Mathf.Max(g.xnow+10, g.nextbonus);
							g.nextrocky = Mathf.Max(g.xnow + 11, g.nextrocky);
							g.nextcoach = Mathf.Max(g.xnow + 12, g.nextcoach);
							g.nextmovingenemy = Mathf.Max(g.nextmovingenemy, g.enemycount + 5);

							nama = "bonus9";
						}
						else
						{
							g.cartskipcount++;
							g.nextcart += 0.4f * g.cartspacing;
						}
					}
				}


				
				
				
			}

			// Widths missing from allwid default to 1.5. The person is centred half a width past
			// nextperson, so its left edge sits on nextperson.
			float wid = 1.5f;
			if(g.allwid.ContainsKey(nama))
			{
				wid = g.allwid[nama];
			}
			
			
			GameObject go = fox.make(nama, g.nextperson + 0.5f*wid, g.ylandnormal);
			enemy e2 = go.GetComponent<enemy>();
			e2.inline=inline;
			// linenum stores how many people of the line remain after this one.
			e2.linenum = g.linetotal;
			
			g.nextperson = float.PositiveInfinity;
		}
	}
	private void makebigcoin()
	{
		// Big coins need adasoap, more enemies than nextbigcoin (30, then every 60), an upward
		// speed above 0.1 and no flyers.
		if(g.adasoap && g.enemycount > g.nextbigcoin && g.p.ys > 0.1f && g.enfly.Count == 0)
		{				
			float offset = fox.randomf(1); // create distance			
			fox.make ("bigcoins", g.camxmax + offset + 0.5f, 5);

			g.nextbigcoin = g.enemycount + g.bigcoinspacing;
		}
	}
	private void makevoidballs()
	{
		if(g.nextperson<g.camxmax+1)
		{			
			// voidball.begin sets nextperson again, which keeps this chain going.
			fox.make (fox.getrandom<string>(g.voidenemytype, "voidenemytype"), g.nextperson, g.ylandnormal + 1);
			g.nextperson = float.PositiveInfinity;
		}
	}
	private void updatelimits()
	{
		g.camxmin = fox.x(g.camera.gameObject);
		// The right edge is the camera's x plus the screen's xMax extent.
		g.camxmax = g.camxmin + g.camera.ScreenExtents.xMax;
	}
	protected void OnApplicationPause(bool pause)
	{
		// The pause screen appears only when the app pauses during an unpaused, unfinished game
		// with no adreward window open.
		if (pause && g.paused == 0 && g.endgame == 0 && GameObject.Find("adreward(Clone)") == null)
		{
			fox.make ("pausescreen", 0, 0, g.stats);
		}
	}
}
