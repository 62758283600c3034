/*
 * Controls the player character as a per-frame state machine: loop() reads input, cekstate() runs
 * the handler for the current state, and then nojump counts down toward zero. Most movement goes
 * through move(), which applies gravity to xs/ys. Taps and trigger contacts lead to hithead(),
 * hitground() or an obstacle handler. Head hits run cekspecials() first, which may pick a bonus
 * state, and then bounce(), which either starts a crouch-run across a line of people or launches a
 * jump. Bonus states end in prepare2switch() and switchbackground(), and the shared fields nx/ny,
 * d, nojump, ontop and the beams list carry progress between frames and coroutines.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using I2.Loc;
using TMPro;

public class player : foxmovieclip
{
	/// <summary>
	/// Selects the cekstate() branch. 1 runs and jumps, 2 crouch-runs on heads, 3 falls after a
	/// broken chain, 4 flies, 5 to 10 are bonus sequences, 80 crashes, and 99 only scrolls the
	/// background. Values 0, 100 and 1111 have no branch, so nothing moves while they are set.
	/// </summary>
	public int state;
	public int prevstate;
	/// <summary>
	/// Frames left before a tap or a head or obstacle contact is accepted. loop() lowers it by 1
	/// each frame down to 0, so 9999 blocks input until the code sets it again.
	/// </summary>
	public int nojump;
	/// <summary>
	/// Base lockout in frames. started() sets 12, so 3 * jumpdelay in switchbackground() is 36
	/// frames.
	/// </summary>
	public int jumpdelay;
	public int nd;
	public GameObject popgoal;
	public GameObject buttoncontinue;
	public GameObject spaceray;
	public GameObject coll;
	public GameObject flycoll;

	public GameObject groundcollider;
	
	public GameObject background;
	public GameObject backgroundvoid;
	public GameObject backgroundspace;
	public GameObject backgroundpaper;
	public GameObject backgrounddrawing;
	public GameObject backgroundbutterflies;
	public GameObject background1;
	public GameObject background2;
	public GameObject background3;
	public GameObject background4;
	public GameObject background5;
	public GameObject popend;
	public GameObject trail;
	
	
	// landing level
	public GameObject clouds1;
	public GameObject clouds2;
	public GameObject houses;
	public GameObject fences;
	public GameObject trees1;
	public GameObject trees2;

	// park level
	public GameObject parkgrass1;
	public GameObject parkgrass2;
	public GameObject parktrees1;
	public GameObject parktrees2;
	public GameObject parkclouds1;
	public GameObject parkclouds2;
	
	// desert level
	public GameObject desertroad;
	public GameObject desertland1;
	public GameObject desertland2;
	public GameObject deserthills;
	public GameObject desertclouds1;
	public GameObject desertclouds2;
	
	// fair level
	public GameObject fair1;
	public GameObject fairtree1;
	public GameObject fairtree2;
	public GameObject fairclouds1;
	public GameObject fairclouds2;
	

	// void level
	public GameObject void1;

	// space level
	public GameObject space;

	// pencil level
	public GameObject drawings;


	public GameObject NoAds;
	public GameObject NoInternet;

	[HideInInspector]
	public pendulum pend;
	
	/// <summary>
	/// Target point that crouchrunonpeople() eases toward, 1/10 of the remaining distance per
	/// frame. bounce() sets it to the head being stood on, or to the next person in a chain.
	/// </summary>
	[HideInInspector]
	public float nx;
	[HideInInspector]
	public float ny;
	
	[HideInInspector]
	public float oldx;
	[HideInInspector]
	public float oldy;

	/// <summary>
	/// Horizontal and vertical steps per frame, each scaled by g.timeska wherever they are applied
	/// to x and y.
	/// </summary>
	[HideInInspector]
	public float xs;

	public float runspeed;
	public float jumpspeed;


	
	[HideInInspector]
	public float ys;
	/// <summary>
	/// grav is added to ys each frame. gdiv scales it only while falling and grows up to 2, so each
	/// descent speeds up over time.
	/// </summary>
	[HideInInspector]
	public float grav;
	[HideInInspector]
	public float gdiv;
	/// <summary>
	/// Per-frame multiplier on xs during the crash slide. hitground() sets it to 0.99, and crash()
	/// lowers it by 0.01 per frame to a floor of 0.92.
	/// </summary>
	[HideInInspector]
	public float xdiv;

	public float rayradius;
	public float gravnormal;

	/// <summary>
	/// x at the last prepare2switch(). back2earth() shifts the restored background layers by x -
	/// bgswitchx so they match the distance run since the switch.
	/// </summary>
	public float bgswitchx;

	public float trailwid;
	public float trailypos;
	public float zoomvalue;

	/// <summary>
	/// Edge-to-edge distance between two people. A value at or below g.closerange counts as the
	/// same line.
	/// </summary>
	[HideInInspector]
	public float gap;

	public Transform energybar;
	

	RaycastHit2D hitinfo;
	RaycastHit2D mainraycast;
	
	/// <summary>
	/// Set by cekspecials() for bonuses that run their own motion, so that hithead() skips its
	/// normal bounce.
	/// </summary>
	[HideInInspector]
	public bool skipbounce;
	[HideInInspector]
	public bool canswoop;
	[HideInInspector]
	public bool riding;
	[HideInInspector]
	public bool onbus;
	[HideInInspector]
	public bool enteringportal;
	[HideInInspector]
	public bool abducted;
	/// <summary>
	/// Becomes true on the first respawn(). After that, both crash paths go to skipcontinue(), so
	/// only one continue is offered per run.
	/// </summary>
	[HideInInspector]
	public bool udacontinue;
	/// <summary>
	/// True from an accepted tap until g.mousepress reads 0. While it is true, crouchrunonpeople()
	/// keeps the chain going instead of jumping.
	/// </summary>
	[HideInInspector]
	public bool pressing;
	[HideInInspector]
	public bool onlastinline;
	/// <summary>
	/// perfectstart: the chain began with a gap before the first person. perfectend: the chain also
	/// ended with a gap after the last person. Only when both are true does an instant bounce show
	/// the score popup and grow the beams.
	/// </summary>
	[HideInInspector]
	public bool perfectstart;
	[HideInInspector]
	public bool perfectend;
	/// <summary>
	/// While true, OnTriggerEnter2D ignores every contact, so the trampoline launch cannot crash
	/// into people.
	/// </summary>
	[HideInInspector]
	public bool trampolining;

	/// <summary>
	/// Person whose head the player currently stands on. The chain logic measures gaps from it.
	/// </summary>
	private enemy ontop;

	private enemy closeby;
	private enemy prevperson;
	private enemy nextinline;
	
	/// <summary>
	/// Beams made during a perfect-start chain. They are grown or shrunk together when the chain
	/// ends and cleared when the next chain is established.
	/// </summary>
	List<beam> beams = new List<beam>();
	
	public TextMeshPro continuetext;
	public LocalizedString continueterm;
	
	
	/// <summary>
	/// Resets all run state for a new play. It overwrites the inspector values of runspeed,
	/// jumpspeed and the trail settings, and sets state to 0 so that begin() alone moves the player
	/// until it sets state 1.
	/// </summary>
	override public void started()
	{
		g.p = this;
		
		sortinglayer = "m3";
		sortingorder = 100;
		
		xs=runspeed = 0.12f;
		jumpspeed = 0.155f;
		
		ys = grav = 0f;
		
		y = g.ylandnormal;
		rayradius = 0.4f;
		
		gravnormal = -0.003f;
		
		// The chained assignment zeroes state, g.headcount, nojump and nd together.
		state = g.headcount = nojump = nd = 0;
		jumpdelay = 12;
		bgswitchx = 0f;

		
		trailwid = 0.3f;
		trailypos = 0.3f;
		zoomvalue = 0.4f;
		
		ontop = null;
		
		canswoop = riding = enteringportal = abducted = skipbounce = udacontinue = pressing = perfectstart = perfectend = onbus = trampolining = false;
		
		buttoncontinue.SetActive(false);

		// Turns every level background off first, so that switchbackground() leaves exactly the
		// one for g.bgnow active.
		background1.SetActive(false);
		background2.SetActive(false);
		background3.SetActive(false);
		background4.SetActive(false);
		background5.SetActive(false);
		
		backgroundvoid.SetActive(false);
		backgroundspace.SetActive(false);
		backgroundpaper.SetActive(false);
		switchbackground(g.bgnow);


		trail.GetComponent<TrailRenderer>().startWidth = trailwid;
		
		StartCoroutine(begin());
	}
	
	/// <summary>
	/// Sets act to each animation name for one frame, ending on run. It then waits 0.3 s and walks
	/// the player forward until x reaches 8.3. Once there, it enables the trail, sets state 1 and
	/// makes the first jump.
	/// </summary>
	IEnumerator begin()
	{
		act = g.playername + "crash";
		yield return null;
		act = g.playername + "crash2";
		yield return null;
		act = g.playername + "roof";
		yield return null;
		act = g.playername + "land";
		yield return null;
		act = g.playername + "jump";
		yield return null;
		act = g.playername + "alan";
		yield return null;
		act = g.playername + "run";
		

		yield return new WaitForSeconds(0.3f);
		
		bool flip = true;
		int stepdelay = 10;
		int step = 1;
		// At a g.timeska of 1, each frame adds runspeed (0.12). Because step starts at 1, the
		// first footstep sounds on the first frame, and after that zstep1 and zstep2 alternate
		// every 10 frames.
		while (x < 8.3f)
		{
			x += g.timeska * runspeed;
			
			step--;
			if (step==0)
			{
				step = stepdelay;
				if (flip)
				{
					fox.playsound("zstep1",1f,0f);
				}
				if (!flip)
				{
					fox.playsound("zstep2",1f,0f);
				}
				flip = !flip;
			}
			
			movebg();
			yield return null;
		}
		
		trail.SetActive(true);
		trail.GetComponent<TrailRenderer>().sortingLayerName = "m3";
		

		state = 1;
		
		// jumpdelay + 5 (17 frames) stops the opening jump from being cut short by an immediate
		// tap.
		nojump = jumpdelay + 5;
		bounce(null, true);
		StartCoroutine(zoomout());
	}
	
	/// <summary>
	/// Eases the camera zoom toward zoomvalue by 1/8 of the remaining difference per frame for 40
	/// frames, then snaps it. Going from 1.0 to 0.4, about 0.6 * (7/8)^40 ≈ 0.003 is left before
	/// the snap.
	/// </summary>
	IEnumerator zoomout()
	{
		int zd = 40;
		while (zd>0)
		{
			zd--;
			
			g.camera.ZoomFactor  = g.camera.ZoomFactor + ((zoomvalue - g.camera.ZoomFactor) / 8f);
			
			yield return null;
		}
		g.camera.ZoomFactor = zoomvalue;
		
	}
	
	
	override public void loop()
	{
		fox.cekinput();
		
		cekstate();
		
		nojump = Mathf.Max(0, nojump - 1);
	}
	
	/// <summary>
	/// Only states 1, 3 and 4 call cektap(), so taps are ignored during crouch-runs, bonus
	/// sequences and crashes.
	/// </summary>
	void cekstate()
	{
		if (state == 1)
		{
			move();
			
			cektap();
			
			movebg();
		}
		else if (state == 2)
		{
			crouchrunonpeople();
			movebg();
		}
		else if (state == 3)
		{
			fall2ground();
			cektap();
			movebg();
		}
		else if (state == 4)
		{
			// falling from alan
			flying();
			cektap();
			movebg();
		}
		else if (state == 5)
		{
			// hit bonus5 tina
			d--;
			if (d < 0)
			{
				ride();
				movebg();
			}
		}
		else if (state == 6)
		{
			// bonus7 transition to pencil world
			penciltransition();
			movebg();
		}
		else if (state == 7)
		{
			// bonus2 UFO abduction
			UFOabduction();
		}
		else if (state == 8)
		{
			// bonus1 enter portal into void
			enterportal();
			movebg();
		}
		else if (state == 9)
		{
			// bonus8 hit bonus8 bus
			hitchbus();
		}
		else if (state == 10)
		{
			// bonus6 butterflies instantly
			butterflytransition();
			movebg();
		}
		else if (state == 80)
		{
			// crash
			crash();
			movebg();
		}
		else if (state == 99)
		{
			
			movebg();
		}
		
		// g.afterflying counts down here once per frame. cektap() ignores ground hits while it is
		// above zero.
		g.afterflying = Mathf.Max(0, g.afterflying - 1);
	}
	
	/// <summary>
	/// Runs the bonus8 sequence, with d starting at 35. First the player moves under five times
	/// normal gravity, and move() holds it just above the ground in state 9. At d == 0 it is hidden
	/// 100 units below the ground with xs 1. After that, xs decays by 0.04 per frame to a floor of
	/// 0.05. At d == -80 it switches to background 13 and jumps.
	/// </summary>
	void hitchbus()
	{
		d--;
		
		if (d > 0)
		{
			grav = 5f * gravnormal;
			move();
			movebg();
		}
				
		if (d==0)
		{
			y=g.yland - 100f;
			ys = 0f;
			xs = 1f;
		}
		
		if (d < 0)
		{
			x += xs;
			xs = Mathf.Max(0.05f, xs - 0.04f);
		}
			
		if (d==-80)
		{
			prepare2switch();
			
			switchbackground(13);
			fox.fadescreen(0.01f,"#FFFFFF");
			
			y = g.yland + 6f;
			
			act = g.playername + "run";
			act = g.playername + "jump";
			
			state = 1;
			bounce(null, true);
		}
		
		// The zoom eases 1/40 of the way toward 0.7 on every frame of the sequence.
		g.camera.ZoomFactor = g.camera.ZoomFactor + ((0.7f - g.camera.ZoomFactor) / 40f);
	}

	
	
	
	/// <summary>
	/// Runs once per game and only before the end is declared. Destroying buttoncontinue is what
	/// makes showcontinue() stop its countdown without calling gameover(). State 100 has no
	/// handler, so the player freezes until back2life() runs next frame.
	/// </summary>
	public void respawn()
	{
		if (!udacontinue && g.endgame == 0)
		{
			udacontinue = true;
			
			Destroy(popgoal);
			Destroy(buttoncontinue);
			
			
			perfectstart = perfectend = false;
			
			state = 100;
			StartCoroutine(back2life());
		}
	}
	
	/// <summary>
	/// Restores the player after a continue: it reattaches and clears the trail, re-enables the
	/// ground collider, and sets nojump to 24 frames. It then bounces, rebuilds the crowd ahead,
	/// and pushes the bonus and enemy spawn points forward so nothing appears right on top of the
	/// player.
	/// </summary>
	IEnumerator back2life()
	{
		yield return null;
		
		trail.SetActive(true);
		trail.transform.SetParent(tr);
		trail.GetComponent<TrailRenderer>().Clear();
		trail.GetComponent<TrailRenderer>().startWidth = trailwid;
		fox.sety(trail.transform, trailypos);
		
		coll.SetActive(true);
		flycoll.SetActive(false);
		
		state = 1;
		nojump = 2 * jumpdelay;
		xs = runspeed;
		
		// An empty act is left only by hitlandobstacle(), so this branch lifts the player out of
		// the garbage object that caused the crash.
		if (act == string.Empty && GameObject.Find("garbage(Clone)"))
		{
			y = g.yland + 1f;
			GameObject.Find("garbage(Clone)").SendMessageUpwards("hit");
			fox.playsound("zgarbageburst", 1f,0f);
		}
		
		bounce(null, true);
		fox.playsound("zbonus", 1f,0f);
		clearandmakecrowd();

		g.nextbonus = Mathf.Max(g.nextbonus, g.xnow+15f);
		g.nextbigcoin = Mathf.Max(g.nextbigcoin, g.enemycount+10);
		g.nextmovingenemy = Mathf.Max(g.nextmovingenemy, g.enemycount + 12);
		
		StartCoroutine(zoomout());
	}
	
	
	
	/// <summary>
	/// Removes people more than 11 units ahead and restarts spawning at x + 12. It then picks a new
	/// line length, 9 plus fox.random(6), and pushes a pending trap or helicopter out of the way. A
	/// value of 0 or less means none is pending, and that value is left alone.
	/// </summary>
	void clearandmakecrowd()
	{
		commonclass.removepeopleafter(x + 11f);
		commonclass.setnextperson(x + 12f);
		
		g.linetotal = 9 + fox.random(6);
		g.nextline = g.linetotal + 20 + fox.random(8);
		
		if (g.nexttrap > 0f)
		{
			g.nexttrap = Mathf.Max(g.nexttrap, x + 25f);
		}
		
		if (g.nexthelicopter > 0f)
		{
			g.nexthelicopter = Mathf.Max(g.nexthelicopter, g.xnow+20f);
		}
	}
	
	/// <summary>
	/// Returns the enemy with the smallest x strictly greater than xx, or null if none is ahead.
	/// Ties keep the first one in g.en.
	/// </summary>
	enemy incomingperson(float xx) // find closest enemy at xx
	{
		enemy oke = null;
		for (int p = 0; p < g.en.Count; p++)
		{
			if (g.en[p].x > xx)
			{
				if (oke == null)
				{
					oke = g.en[p];
				}
				else if (g.en[p].x < oke.x)
				{
					oke = g.en[p];
				}
			}
		}
		return oke;
	}
	
	/// <summary>
	/// Mirror of incomingperson(): returns the nearest enemy strictly behind ontop, or behind the
	/// player when ontop is null. Returns null when nobody is behind.
	/// </summary>
	enemy passedperson()
	{
		enemy oke = null;
		
		float lastpos = ontop ? ontop.x : x; // if first on play, needed to detect perfect first
		
		for (int p = 0; p < g.en.Count; p++)
		{
			if (g.en[p].x < lastpos)
			{
				if (oke == null)
				{
					oke = g.en[p];
				}
				else if (g.en[p].x > oke.x)
				{
					oke = g.en[p];
				}
			}
		}
		return oke;
	}
	
	/// <summary>
	/// Runs state 2. Each frame x and y ease toward nx/ny while d counts down. At d &lt;= 0,
	/// releasing the tap bounces the player off. Holding it continues the chain: one decision is
	/// made at d == -5, when the player either rides to the next close person or breaks off.
	/// </summary>
	void crouchrunonpeople()
	{
		x = x + ((nx - x) / 10f);
		y = y + ((ny - y) / 10f);
		
		d--;
		if (d <= 0)
		{
			pressing = g.mousepress > 0;
			
			if (!pressing)
			{
				xs = runspeed;
				state = 1;
				
				bounce(null, true);
			}
			else
			{
				// keep pressing
				
				x = Mathf.Min(nx, x + xs);
				y = y + ((ny - y) / 5f);
				
				// harder to build in the past
				if (g.bgnow <= 10)
				{
					if (g.headcount == 2) // to drain more energy for 2 headcount on building
					{
						g.energy1 = Mathf.Max(0f, g.energy1 - (2f * g.energyless));
					}
					if (g.headcount > 2)
					{
						g.energy1 = Mathf.Max(0f, g.energy1 - g.energyless);
					}
				}
				
				nojump = jumpdelay;

				// Runs on the sixth frame after d reaches 0, because d keeps decreasing by 1 while
				// the tap is held.
				if (d == -5)
				{
					// upsert head on people
					
					bool noride = true;

					if (g.bgnow <= 10 || g.bgnow == 14) //landing&park&desert&fair&pencil
					{
						if (g.headcount == 0)
						{
							// on establish!

							prevperson = passedperson();
							
							// A head count of 0 marks a new chain, so the beams of the previous
							// chain are forgotten before this one is measured.
							beams.Clear();
							
							// establish
							if (prevperson == null)
							{
								// perfect first because there was no previous person
								perfectstart = true;
							}
							else
							{
								// Gap from ontop's left edge to the previous person's right edge.
								// If it is larger than g.closerange, the chain starts clean.
								gap = ontop.x-ontop.wid/2f - (prevperson.x+prevperson.wid/2f);
								perfectstart = gap > g.closerange;
							}
							
							g.headcount = 1;
						}
						
						float pos = ontop ? ontop.x : x; // if first
						
						closeby = incomingperson(pos); 
						
						if (closeby != null)
						{
							// Gap from ontop's right edge to the left edge of the next person. If
							// it is within g.closerange, the chain can continue.
							gap = closeby.x - closeby.hwid - (ontop.x + ontop.hwid);
							
							if (gap <= g.closerange)
							{
								// extend lines
								noride = false;
								
								// perfectend is decided now by looking one person further. It
								// stays true only if the person after closeby is missing or more
								// than g.closerange away.
								if (perfectstart)
								{
									nextinline = incomingperson(closeby.x);
									perfectend = true;
									if (nextinline != null)
									{
										gap = nextinline.x - (nextinline.wid / 2f) - (closeby.x + (closeby.wid / 2f));
										if (gap <= g.closerange)
										{
											perfectend = false;
										}
									}
								}
							}
							else
							{
								// The next person is too far away, so the current one is the last
								// in the line. With a head count of 1 there is no chain, so riding
								// is refused.
								onlastinline = true;
								
								if (g.headcount == 1)
								{
									noride = true;
									nd = 12;
								}
							}
						}
					}

					// A single head at background indices 10 or below needs a full energy bar to
					// start a chain. Otherwise the ride is refused and the energy bar shows its
					// warning.
					if (g.headcount == 1 && g.energy1 < g.energy1max && g.bgnow <= 10)
					{
						// force not to jump when building and energy zero
						noride = true;
						energybar.GetComponent<energybar>().ceknotifyenergynotenough();
					}
					
					// On normal ground, the player refuses to ride while more than 3 units above
					// the ground.
					if (y > g.yland + 3f && g.yland == g.ylandnormal)
					{
						noride = true;
					}
					
					if (!noride)
					{
						nx = closeby.x;
						ny = closeby.y + closeby.hei - 0.17f;
						
						// The ride speed is 1.5 * runspeed, or 0.01 * runspeed when onlastinline
						// is set. d is set to the frames needed to reach closeby minus 5, so the
						// next d == -5 decision lands on arrival. Example: 3 units at 0.18 per
						// frame gives floor(16.7) - 5 = 11, and 11 + 5 frames matches the 16
						// frames of travel.
						xs = onlastinline  ? 0.01f * runspeed : 1.5f * runspeed;
						d = Mathf.Max(0, (int) Mathf.Floor((closeby.x - x) / xs) - 5);
						
						// first, we have to make beam to ontop because iteration was after instantitate people
						if (g.headcount == 1 && perfectstart)
						{
							// With a head count of 1, the first person gets a beam here, because
							// the establish step above ran before any beam existed for it.
							makebeam(ontop);
						}
						
						ontop = closeby;
						ontop.hit();
						
						// mark where was there perfect part
						if (perfectstart)
						{
							// show beam until bouncing
							makebeam(ontop);
						}
						
						g.headcount++;
						if (g.headcount >= 20)
						{
							commonclass.achievement(2);
						}
					}
					else
					{
						// failed
						xs = runspeed;

						ontop = null;
						
						// if last 2 inline
						if (onlastinline && g.headcount > 1)
						{
							// Breaking off after the last person of a real chain drops the player
							// into state 3 with 8 frames to release the tap. Releasing in that
							// window still bounces the player away safely.
							state = 3;
							ys = -0.15f;
							d = 8;
						}
						else
						{
							state = 1;
							nojump = jumpdelay;
							bounce(null, true);
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Attaches a new beam object to the person's transform and records it, so growbeams() and
	/// shrinkbeams() can reach it later.
	/// </summary>
	void makebeam(enemy it)
	{
		GameObject newbeam = fox.make("beam", 0f, 0f, it.tr, "all", 0);
		beams.Add(newbeam.GetComponent<beam>());
	}
	
	/// <summary>
	/// Runs state 3 as a straight fall with no gravity added. While the chain had heads, the tap is
	/// released and d is still positive, the player bounces out. Otherwise touching the ground
	/// calls hitground().
	/// </summary>
	void fall2ground()
	{
		x += g.timeska * xs;
		y += g.timeska * ys;
		
		if (g.headcount > 0 && !pressing && d > 0)
		{
			state = 1;
			nojump = jumpdelay;
			bounce(null, true);
		}
		else if (y < g.yland)
		{
			hitground();
		}
		
		d--;
	}
	
	/// <summary>
	/// Returns the player to the starting level after hitting the ground in a future level. It
	/// fades out, clears enemies and blocks spawning. It restores background g.bgstart with its
	/// layers shifted by the distance run, places the player at y 20, and plants a big enemy where
	/// the player will land. After 20 frames the player falls at ys -0.8. g.uphigh stays true until
	/// a low head hit, so move() keeps catching the player above ground.
	/// </summary>
	IEnumerator back2earth()
	{
		// A straight drop happens only after a high-obstacle hit in background 14, which sets xs
		// to 0. In that case the landing person is placed directly below instead of 10 units
		// ahead.
		bool straightdrop = (g.bgnow == 14 && xs == 0f);
		
		g.uphigh = true;
		g.mouseclick = pressing = false;
		// nojump is set to 9999 again after switchbackground(), because switchbackground() resets
		// it to 36.
		nojump = 9999;

		fox.fadescreen(-0.05f,"#FFFFFF");
		
		yield return new WaitForSeconds(0.8f);

		commonclass.clearenemies();
		g.nextperson = float.PositiveInfinity;
		
		trail.SetActive(false);

		g.nextbonus = Mathf.Max(g.nextbonus, g.xnow+15f);
		g.nextbigcoin = Mathf.Max(g.nextbigcoin, g.enemycount+10);
		g.nextmovingenemy = Mathf.Max(g.nextmovingenemy, g.enemycount+10 + fox.random(10));
		
		if (g.nexthelicopter > 0f)
		{
			g.nexthelicopter = Mathf.Max(g.nexthelicopter, g.xnow+7f); // to prevent collision
		}
		
		if (g.nexttrap > 0f)
		{
			g.nexttrap = Mathf.Max(g.nexttrap, g.xnow+5f); // to prevent collision
		}
		
		g.nextduck = Mathf.Max(g.nextduck, g.enemycount+8);

		fox.sety(groundcollider, g.ylandnormal);
		
		
		fox.fadescreen(0.05f,"#FFFFFF");
		
		switchbackground(g.bgstart);
		
		nojump = 9999;
		

		yield return null;

		// Skipping the children whose names contain "sky" leaves those layers in place. Every
		// other layer moves by x - bgswitchx.
		foreach (Transform el in background.transform)
		{
			if (!el.name.Contains("sky"))
			{
				fox.move(el, x - bgswitchx, 0f);
			}
		}

		y = 20f;
		trail.GetComponent<TrailRenderer>().Clear();
		
		coll.SetActive(true);
		flycoll.SetActive(false);
		
		
		// to prevent overlap pedestrian appear and newperson (first appearance on level)
		float landx = straightdrop ? x : x + 10f; // last person on air position 
		commonclass.removepeopleafter(landx - 1f);
		g.nextperson = landx;

		g.linetotal = 5 + fox.random(5);
		g.nextline = g.linetotal + 20 + fox.random(8);

		string[] bigenemies = { "en3", "en5", "en21", "en24", "en25", "en26", "en30", "en32", "en39", "en40", "en48", "en50"};
		string pick = bigenemies[fox.random(8)];
		
		// Draws from g.enemytype up to its Count times and stops early when a draw equals pick.
		int c = g.enemytype.Count;
		while (c > 0)
		{
			if (fox.getrandom<string>(g.enemytype, "enemytype") == pick)
			{
				break;
			}
			c--;
		}
		
		fox.make(pick, g.nextperson, g.ylandnormal);
		
		if (straightdrop)
		{
			fox.make(fox.getrandom<string>(g.enemytype, "enemytype"), g.nextperson + 3f, g.ylandnormal);
			fox.make(fox.getrandom<string>(g.enemytype, "enemytype"), g.nextperson + 6f, g.ylandnormal);
		}
		else
		{
			fox.make(fox.getrandom<string>(g.enemytype, "enemytype"), g.nextperson - 4f, g.ylandnormal);
		}


		trail.GetComponent<TrailRenderer>().startWidth = trailwid;
		fox.sety(trail.transform, trailypos);
		
		for (int i=0;i<20;i++)
		{
			yield return null;
		}
		
		// xs 0.56 carries the player 10 units forward onto the planted person while falling. A
		// straight drop uses xs 0.
		ys = -0.8f;
		xs = straightdrop ? 0f : 0.56f;
		grav = gravnormal;
		gdiv = 0.1f;
		
		state = 1;
		
		for (int i=0;i<5;i++)
		{
			yield return null;
		}
		
		trail.SetActive(true);
		g.camera.ZoomFactor = zoomvalue;
		
	}

	/// <summary>
	/// Runs state 7. The player keeps moving while d counts down from the 15 set by cekspecials().
	/// At 0 it spawns the UFO and tweens the player 11 units up over 1.5 s. The trail is hidden
	/// above y 6, and above y 10.5 the space background takes over.
	/// </summary>
	void UFOabduction()
	{
		if (!abducted)
		{
			move();
			
			d--;
			if (d==0)
			{
				fox.playsound("zUFOray1",1f,0f);
				fox.playsound("zUFOfly",1f,1f);
				
				spaceray = fox.make("UFO", x, 11f);
				tr.DOMoveY(11f, 1.5f).SetRelative().SetEase(Ease.InQuart);
				
				abducted = true;
			}
		}
		else
		{
			if (y > 6f)
			{
				trail.SetActive(false);
			}

			if (y > 10.5f)
			{
				prepare2switch();
				switchbackground(12);

				Destroy(spaceray);
				
				fox.fadescreen(0.01f,"#FFFFFF");
				
				g.udainvaders = abducted = false;
				
				state = 1;
				ys = 0f;
				
				StartCoroutine(appearinspace());
			}
		}
	}
	
	/// <summary>
	/// Replays the UFO in space 5 units ahead and drops the player at ys -0.7 with xs 0.
	/// g.stopfollow is set for the whole descent. Taps are re-enabled 10 frames in. The loop ends
	/// once ys is no longer negative, which happens when a bounce sets it positive, and then the
	/// run speed is restored.
	/// </summary>
	IEnumerator appearinspace()
	{
		nojump = 9999;
		
		yield return new WaitForSeconds(1f);

		x += 5f;
		fox.make("UFO", x, 11f);
		fox.playsound("zUFOray2",1f,0f);

		act = g.playername + "jump";
		
		g.stopfollow = true;

		trail.SetActive(true);
		yield return null;
		
		xs = 0f;
		ys = -0.7f;
		
		d = 10;
		while (ys < 0f)
		{
			d--;
			if (d==0)
			{
				nojump = 0;
			}
			
			yield return null;
		}
		
		g.stopfollow = false;
		xs = runspeed;
	}
	
	
	/// <summary>
	/// Runs state 10 for the 100 frames set by cekspecials(). ys is clamped at 0 so the player
	/// never descends. After that it switches to background 15 and lays 20 butterflies 0.6 apart
	/// from x + 5 to x + 16.4. The next person is then placed at x + 21.
	/// </summary>
	void butterflytransition()
	{
		move();
		
		if (ys < 0f) ys = 0f;
		
		d--;
		
		if (d < 0)
		{
			prepare2switch();
			switchbackground(15);
			fox.fadescreen(0.05f,"#FFFFFF");

			// reset butterflysfx
			g.nobutterflysfx = 0;
			
			act = g.playername + "run";
			act = g.playername + "jump";
			
			state = 1;
			ys = 0f;
			xs = runspeed;
			
			float gap = 0.6f; // crowd density
			for (int i = 0; i < 20; i++)
			{
				fox.make("butterfly", x + 5f + i * gap, g.yland - 2f);
			}
			
			// to prevent overlapping with newperson
			g.nextperson = x + 15f + (10f * gap);
		}
	}
	
	
	/// <summary>
	/// Keeps moving until the fall passes ys -0.025, then switches to background 14. It places 20
	/// pencil2 objects 0.64 apart from x + 4 to x + 16.16, with the next person at x + 21.4.
	/// </summary>
	void penciltransition()
	{
		move();
				
		if (ys < -0.025f)
		{
			prepare2switch();
			switchbackground(14);
			Destroy(GameObject.Find("fxheart(Clone)"));
						
			fox.fadescreen(0.01f,"#FFFFFF");
			
			act = g.playername + "run";
			act = g.playername + "jump";
			
			state = 1;
			ys = 0f;
			xs = runspeed;
			
			g.pencily = g.yland - 1.5f;
			g.nextline = 20;
			g.linetotal = 0;
			
			float gap = 0.64f; // crowd density
			for (int i = 0; i < 20; i++)
			{
				fox.make("pencil2", x + 4f + i * gap, g.yland - 1.5f);
			}
			
			// to prevent overlapping with newperson
			g.nextperson = x + 15f + (10f * gap);
		}
		
	}
	
	/// <summary>
	/// Runs state 8. The player moves normally until it starts to fall. From then on it eases 1/4
	/// of the distance per frame toward a point 0.1 below the portal. Within 0.5 of the portal's x
	/// it switches to background 11 and destroys the portal.
	/// </summary>
	void enterportal()
	{
		if (!enteringportal)
		{
			move();
			if (ys < 0f)
			{
				enteringportal = true;
			}
		}
		else
		{
			x = x + ((g.portal.x - x) / 4f);
			y = y + ((g.portal.y - 0.1f -y) / 4f);
			
			if (x > g.portal.x - 0.5f)
			{
				prepare2switch();
				switchbackground(11);
				enteringportal = false;
				Destroy(g.portal.gameObject);
				
				fox.playsound("zenterportal",1f,0f);
				
				fox.fadescreen(0.01f,"#FFFFFF");
				
				
				act = g.playername + "run";
				act = g.playername + "jump";
				
				state = 1;
				ys = 0f;
			}
		}
	}

	/// <summary>
	/// Shared setup before any background switch: clears enemies, records bgswitchx, holds the next
	/// person 4 units ahead and zeroes the future-level enemy counts. switchbackground() then sets
	/// the ground collider height again for the new index.
	/// </summary>
	void prepare2switch()
	{
		commonclass.clearenemies();
		bgswitchx = x;
		
		g.nextperson = x + 4f; // to avoid walking between people
		g.voidenemycount = g.spaceenemycount = 0;
		fox.sety(groundcollider, g.ylandspace);
	}

	/// <summary>
	/// Deactivates the current background and activates the one for idx, for indices 1 to 5 and 11
	/// to 15. Indices 10 or below use the normal ground height, the first music loop and the energy
	/// bar. Higher indices use the space ground height, a music loop per index and no energy bar.
	/// The trail turns cyan only for 14, and every switch locks input for 3 * jumpdelay frames.
	/// </summary>
	void switchbackground(int idx)
	{
		g.bgnow = idx;
		
		background.SetActive(false);
		
		if (g.bgnow==1)
		{
			background1.SetActive(true);
			background = background1;
		}
		
		if (g.bgnow==2)
		{
			background2.SetActive(true);
			background = background2;
		}
		
		if (g.bgnow==3)
		{
			background3.SetActive(true);
			background = background3;
		}
		
		if (g.bgnow==4)
		{
			background4.SetActive(true);
			background = background4;
		}
		
		if (g.bgnow==5)
		{
			background5.SetActive(true);
			background = background5;
		}

		if (g.bgnow==11)
		{
			backgroundvoid.SetActive(true);
			background = backgroundvoid;
		}
		
		if (g.bgnow==12)
		{
			backgroundspace.SetActive(true);
			background = backgroundspace;
		}
		
		if (g.bgnow==13)
		{
			backgroundpaper.SetActive(true);
			background = backgroundpaper;
		}
		
		if (g.bgnow==14)
		{
			backgrounddrawing.SetActive(true);
			background = backgrounddrawing;
		}
		
		if (g.bgnow==15)
		{
			backgroundbutterflies.SetActive(true);
			background = backgroundbutterflies;
		}

		
		if (g.bgnow <= 10) // past: landing + park + desert + fair + pencil
		{
			fox.sety(groundcollider, g.ylandnormal);
			
			fox.playbackgroundmusic("zloop1",1f,false,0f,false,0.3f);
			
			energybar.gameObject.SetActive(true);
			g.yland = g.ylandnormal;
		}
		else // future
		{
			if (g.bgnow > 10)
			{
				fox.sety(groundcollider, g.ylandspace);
			}

			if (g.bgnow == 11)
			{
				fox.playbackgroundmusic("zloop5",1f,false,0.3f,true,0.3f);
			}
			
			if (g.bgnow == 12)
			{
				fox.playbackgroundmusic("zloop3",1f,true,0.3f,true,0.3f);
			}
			
			if (g.bgnow == 13)
			{
				fox.playbackgroundmusic("zloop4",1f,false,0.3f,true,0.3f);
			}
			
			if (g.bgnow == 14)
			{
				fox.playbackgroundmusic("zloop2",1f,false,0.3f,true,0.3f);
			}
			
			if (g.bgnow == 15)
			{
				fox.playbackgroundmusic("zloop6",1f,true,0.6f,true,0.3f);
			}
			

			
			energybar.gameObject.SetActive(false);
			g.yland = g.ylandspace;
		}
		
		trail.GetComponent<TrailRenderer>().startColor = g.bgnow == 14 ? Color.cyan : Color.white;

		// The zoom snaps back only once a jump has been made, so the intro zoom from zoomout() is
		// not cut short.
		if (g.jumpcount > 0)
		{
			g.camera.ZoomFactor = zoomvalue;
		}
		
		nojump = 3 * jumpdelay;
		g.thingcount = 0;
	}

	/// <summary>
	/// Runs the state 5 ride. While the object it follows exists, x copies that object's x. Once it
	/// is gone, the player reappears 0.5 ahead and 2.2 above the ground with a fresh jump,
	/// reattaches the trail and rebuilds the crowd.
	/// </summary>
	void ride()
	{
		if (!g.tina)
		{
			fox.setscale(tr, 1f, 1f);
			
			act = g.playername + "run";
			act = g.playername + "jump";
			
			fox.playsound("zbounce",1f,0f);
			
			// make exit
			x += 0.5f; // to prevent immediate collision with enemies after stop flying

			y = g.yland + 2.2f;
			
			xs = runspeed;
			ys = jumpspeed;
			grav = gravnormal;
			gdiv = 0.1f;
			
			trail.transform.SetParent(tr);
			fox.setpos(trail.transform, 0, trailypos);
						
			nojump = jumpdelay;
			
			clearandmakecrowd();
			
			state = 1;
		}
		else
		{
			x = g.tina.x;
		}
	}

	/// <summary>
	/// Shifts each parallax layer of the current level by a fixed fraction of the player's step
	/// this frame. For example, at xs 0.12 and g.timeska 1, clouds1 moves 0.084. Levels 11, 12 and
	/// 14 use negative fractions, and indices without a branch move nothing.
	/// </summary>
	void movebg()
	{
		if (g.bgnow == 1)
		{
			fox.move(clouds1, 0.7f * g.timeska * xs, 0f);
			fox.move(clouds2, 0.65f * g.timeska * xs, 0f);
			fox.move(trees2, 0.55f * g.timeska * xs, 0f);
			fox.move(trees1, 0.5f * g.timeska * xs, 0f);
			fox.move(houses, 0.4f * g.timeska * xs, 0f);
			fox.move(fences, 0.1f * g.timeska * xs, 0f);
		}
		else if (g.bgnow == 2)
		{
			fox.move(parkclouds1, 0.7f * g.timeska * xs, 0f);
			fox.move(parkclouds2, 0.65f * g.timeska * xs, 0f);
			fox.move(parktrees2, 0.65f * g.timeska * xs, 0f);
			fox.move(parktrees1, 0.6f * g.timeska * xs, 0f);
			fox.move(parkgrass2, 0.5f * g.timeska * xs, 0f);
			fox.move(parkgrass1, 0.25f * g.timeska * xs, 0f);
		}
		else if (g.bgnow == 3)
		{
			fox.move(desertclouds1, 0.7f * g.timeska * xs, 0f);
			fox.move(desertclouds2, 0.65f * g.timeska * xs, 0f);
			fox.move(deserthills, 0.65f * g.timeska * xs, 0f);
			fox.move(desertland2, 0.5f * g.timeska * xs, 0f);
			fox.move(desertland1, 0.25f * g.timeska * xs, 0f);
		}
		else if (g.bgnow == 4)
		{
			fox.move(fairclouds1, 0.8f * g.timeska * xs, 0f);
			fox.move(fairclouds2, 0.75f * g.timeska * xs, 0f);
			fox.move(fair1, 0.6f * g.timeska * xs, 0f);
			fox.move(fairtree2, 0.5f * g.timeska * xs, 0f);
			fox.move(fairtree1, 0.4f * g.timeska * xs, 0f);
		}
		else if (g.bgnow == 11)
		{
			fox.move(void1, -0.015f * g.timeska * xs, 0f);
		}
		else if (g.bgnow == 12)
		{
			fox.move(space, -0.02f * g.timeska * xs, 0f);
		}
		else if (g.bgnow == 14)
		{
			fox.move(drawings, -0.1f * g.timeska * xs, 0f);
		}
	}

	/// <summary>
	/// Applies xs/ys, then gravity. While rising, ys gains grav each frame: jumpspeed 0.155 with
	/// grav -0.003 tops out after about 52 frames. While falling, the step is scaled by gdiv, which
	/// starts at 0.1 and grows 3%, 3.5% or 4% per frame in faster speed bands, capped at 2.
	/// </summary>
	void move()
	{
		x += g.timeska * xs;
		y += g.timeska * ys;
		
		// ### with sinus pattern
		
		if (ys < 0f)
		{
			ys += g.timeska * gdiv * grav;
			
			if (ys < -0.01f && ys >= -0.02f)
			{
				gdiv = Mathf.Min(2f, gdiv * 1.03f);
			}
			
			if (ys < -0.02f && ys >= -0.03f)
			{
				gdiv = Mathf.Min(2f, gdiv * 1.035f);
			}
			
			if (ys < -0.03f)
			{
				gdiv = Mathf.Min(2f, gdiv * 1.04f);
			}
		}
		else
		{
			ys += g.timeska * grav;
		}
		

		if (y < g.yland)
		{
			// With g.uphigh set, hitting ground level never crashes. The player jumps to the next
			// person ahead and is held 0.8 above the ground, drifting down.
			if  (g.uphigh)
			{
				// u are safe at 30000 feet					
				enemy ahead = incomingperson(x);
				if (ahead != null)
				{
					x = ahead.x;
				}
				y = g.yland + 0.8f;
				ys = -0.05f;
			}
			else if (state == 9) // onbus
			{
				y = g.yland + 0.1f;
				ys = 0f;
			}
			else
			{
				hitground();
			}
		}
		
		
		// endless
		if (g.bgnow <= 10)
		{
			// Distance counts only at background indices 10 or below. Each time g.xnow passes
			// g.nextmultiplier, the multiplier rises, and the next threshold moves by a spacing
			// that itself grows by 50. With a spacing of 100, crossing 100 gives a next threshold
			// of 200 and a spacing of 150.
			g.xnow += g.timeska * xs;
			
			if (g.xnow > g.nextmultiplier)
			{
				g.prevmultiplier = g.nextmultiplier;
				g.nextmultiplier += g.multiplierspacing;
				g.multiplierspacing += 50f;
				
				g.multiplier++;

				// The types of moving enemy change at multipliers 2 to 4, and from 5 on all five
				// types are in the pool.
				if (g.multiplier == 2)
				{
					g.movingenemytype.Remove("en35"); // catepillar
					g.movingenemytype.Remove("en59"); // bee
					g.movingenemytype.Add("en11");
				}
				else if (g.multiplier == 3)
				{
					g.movingenemytype.Remove("en11");
					g.movingenemytype.Add("en31");
				}
				else if (g.multiplier == 4)
				{
					g.movingenemytype.Remove("en31");
					g.movingenemytype.Add("en58");
				}
				else if (g.multiplier == 5)
				{
					g.movingenemytype.Clear();
					g.movingenemytype.AddMany("en11", "en31", "en35", "en58", "en59");
				}
				
				fox.make("popmultiplier", 0f, 1.2f);
				fox.make("fxrotatingrays2", 0f, 1.2f);
			}
		}
	}

	/// <summary>
	/// Runs state 4. While descending without a swoop, ys decays by 0.9 per frame, and more steeply
	/// within 2 and 1 units of the ground. Once it is nearly 0, it snaps back to jumpspeed, which
	/// makes a rising and falling loop. Rising above y 6 allows a swoop. When a descent ends with a
	/// swoop allowed, or while rising above y 6, cekstopflying() is checked.
	/// </summary>
	void flying()
	{
		x += g.timeska * xs;
		y += g.timeska * ys;
		
		if (ys <= 0f)
		{
			if (!canswoop)
			{
				// fly with sinusoidal
				
				ys *= 0.9f;
				
				if (y < g.ylandnormal + 2f)
				{
					ys *= 0.7f;
				}
				
				if (y < g.ylandnormal + 1f)
				{
					ys *= 0.5f;
				}

				if (ys > -0.001f)
				{
					ys = jumpspeed; // push up if btw -0.1 and 0
				}					
			}
			else
			{
				ys = 0f;
				
				// stop flying
				cekstopflying(); 				
			}
		}
		else
		{
			ys += g.timeska * grav;
			
			if (y > 6f)
			{
				canswoop = true;

				ys *= 0.95f; 
				
				// stop flying
				cekstopflying();
			}
		}
		
		
		// g.landingspot stays 5 units ahead, and g.flyd counts the flight time down by one each
		// frame.
		g.landingspot = x + 5f;
		
		g.flyd--;
	}
	
	/// <summary>
	/// Once g.flyd is negative, the player lets go when an enemy is 13 to 14 units ahead in world
	/// x, or when g.flyd drops below -100. Letting go restores the normal collider and the trail,
	/// stops the pendulum, and sets g.afterflying to 150 frames of ground immunity in cektap().
	/// </summary>
	void cekstopflying()
	{
		if (g.flyd < 0)
		{
			bool someoneahead = false;
			for (int i = 0; i < g.en.Count; i++)
			{
				if (g.en[i] != null)
				{
					float gapx = g.en[i].wx - g.p.wx;
					if (gapx > 13f && gapx < 14f)
					{
						someoneahead = true;
						break;
					}
				}
			}
						
			if (someoneahead || g.flyd < -100)
			{
				act = g.playername + "jump";
				
				y -= 1.7f;
				ys = 0.2f*jumpspeed;
				
				coll.SetActive(true);
				flycoll.SetActive(false);

				fox.make("alanflyaway", x + 0.5f, y + 0.3f);
				
				fox.playsound("zbonus3b", 1f,0f);
				
				trail.SetActive(true);

				pend.stopswing();


				nojump = jumpdelay;
				g.afterflying = 150;

				r = 0f;
				
				state = 1;
			}
		}
	}


	/// <summary>
	/// Runs the state 80 slide. xs shrinks by xdiv each frame, so from 0.06 it goes to 0.0594 and
	/// then 0.0582. d counts down from 80: the trail is released at 0, and the zoom eases toward 1
	/// once d is below 50.
	/// </summary>
	void crash()
	{
		x += g.timeska * xs;
		
		xs *= xdiv;
		xdiv = Mathf.Max(0.92f, xdiv - 0.01f);
		
		d--;
		if (d == 0)
		{
			trail.transform.SetParent(null);
		}
		
		
		// ### zoom out
		if (d < 50)
		{
			g.camera.ZoomFactor = g.camera.ZoomFactor + ((1f - g.camera.ZoomFactor) / 80f);
		}
	}
	
	/// <summary>
	/// Handles one tap per press. A tap is accepted only when not already pressing, with nojump at
	/// 0 and the pause control not pressed. Every accepted tap resets the head count and the
	/// perfect flags before acting.
	/// </summary>
	void cektap()
	{
		if (!pressing)
		{
			// ### check from player
			
			
			if (g.mouseclick && nojump == 0 && !commonclass.pressingpause())
			{
				pressing = true;

				// reset headcount
				g.headcount = 0;
				
				perfectstart = perfectend = false;
				
				// ### flying mode
				if (state == 4)
				{
					if (canswoop)
					{
						ys = -0.4f;
						pend.punch(1f,true);
						canswoop = false;
					}
				}
				else if (g.targeted != null)
				{
					// When g.targeted is set, the player jumps straight onto that person's head
					// and skips the raycasts.
					tr.position = new Vector2(g.targeted.x, g.targeted.y + g.targeted.hei);
					hithead(g.targeted.transform.Find("headcollider").gameObject);
				}
				else
				{
					// Circle-casts in each of the g.direction directions and stops at the first
					// head hit. Otherwise mainraycast keeps the hit of the last direction, and
					// that hit decides the result.
					bool headfound=false;

					for (int i = 0; i < g.direction.Count; i++)
					{

						hitinfo = Physics2D.CircleCast(tr.position, rayradius, g.direction[i]);
						
						if (hitinfo.collider.tag == "head")
						{
							headfound = true;
							break;
						}
						
						if (!headfound)
						{
							mainraycast = hitinfo;
						}
					}
					
					if (!headfound)
					{
						hitinfo = mainraycast;
					}
					
					// ### hit things
					if (hitinfo.collider.tag == "head")
					{
						tr.position = hitinfo.point;
						hithead(hitinfo.collider.gameObject);
					}
					else if (hitinfo.collider.tag == "ground")
					{
						// Tapping at the ground does nothing during the bonus4 flight or the
						// after-flight window. With g.uphigh set, it creates a person to land on
						// instead of crashing.
						if (GameObject.Find("bonus4fly(Clone)") || g.afterflying>0)
						{
							// alan fly over this
						}
						else if (g.uphigh && state!=99)
						{
							// fake person only for past level
							StartCoroutine(makebumperperson(hitinfo.point));
						}
						else
						{
							tr.position = hitinfo.point;
							hitground();
						}
					}
					else if (g.bgnow==14 && hitinfo.collider.tag == "enemyattack") // high obstacle for pencil
					{
						tr.position = hitinfo.point;
						
						StartCoroutine(hithighobstacle());
					}
					else if (g.bgnow <= 10 && hitinfo.collider.tag == "obstacle") // landing trash bin && cop22 signs
					{
						// Obstacles count only at background indices 10 or below. The player snaps
						// to the obstacle. Garbage ends the run without touching the ground, and
						// names containing cop2 go through hitground().
						tr.position = hitinfo.collider.transform.position;
						hitinfo.collider.SendMessageUpwards("hit");
						
						if (hitinfo.transform.name.Contains("garbage"))
						{
							// ground high obstacle
							hitlandobstacle();
						}
						
						if (hitinfo.transform.name.Contains("cop2"))
						{
							// low ground obstacle
							hitground();
						}
					}
				}
			}
		}
		else if (g.mousepress == 0)
		{
			pressing = false;
		}
		
	}
	
	/// <summary>
	/// Freezes the player in state 99 and spawns a random person on the ground under the tapped
	/// point. It holds off other lines and spawns for a while. Next frame it fakes a fresh click
	/// and calls cektap() again, so the repeated tap lands on the new head.
	/// </summary>
	IEnumerator makebumperperson(Vector2 pos) // for past level, can not fall from sky
	{
		nojump = 9999;
		state = 99; // no movement

		fox.make(commonclass.getrandomperson(), pos.x, g.ylandnormal);
				
		g.linetotal = 0;
		g.nextline = 5;
		
		if (g.nexthelicopter > 0f)
		{
			g.nexthelicopter = Mathf.Max(g.nexthelicopter, g.xnow+12f);
		}
		
		g.nextbonus = Mathf.Max(g.nextbonus, g.xnow+20f);
		g.nextmovingenemy = Mathf.Max(g.nextmovingenemy, g.enemycount+10 + fox.random(10));
		
		yield return null;
		
		g.mouseclick = true;
		pressing = false;
		nojump = 0;
		
		state = 1;
		cektap();
	}
	
	/// <summary>
	/// Shared head-hit handler for taps and trigger contacts. cekspecials() runs first, so its
	/// state and skipbounce decide the bounce below.
	/// </summary>
	public void hithead(GameObject it)
	{
		it.SendMessageUpwards("hit");
		cekspecials(it);
		
		// A head hit within 2 units of the ground ends g.uphigh and delays the next line of people
		// by 50 plus a random amount.
		if (g.uphigh)
		{
			if (y < g.yland + 2f)
			{
				g.uphigh = false;
				
				g.linetotal = 0;
				g.nextline = 50 + fox.random(20);
			}
		}

		if (g.nextduck == float.PositiveInfinity)
		{
			g.nextduck = g.enemycount + g.duckspacing + fox.random(5);
		}
		
		// A low head hit after ducks resets the duck count, and awards the achievement when it
		// reached 7 or more.
		if (g.duckcount > 0 && g.p.y < g.yland + 2.5f)
		{
			if (g.duckcount >= 7)
			{
				commonclass.achievement(6);
			}

			g.duckcount = 0;
		}
		
		if (state == 4) // flying
		{
			// hit on fly
			fox.playsound(fox.getrandom<string>(g.punchsfx,"punchsfx"), 1f,0f);
			fox.make("fxbounce", fox.wx(it), fox.wy(it) + 0.1f);
		}
		else
		{
			g.afterflying = 0;
			
			if (!skipbounce)
			{
				fox.make("fxbounce", wx, wy);
				fox.playsound("zboing",1f,0f);

				nojump = jumpdelay;
				
				// States 6 to 14 were set by a bonus head just now, so the bounce is instant.
				// State 1111 from bonus4 or bonus9 returns to state 1 before bouncing.
				if (state > 5 && state < 15) // bonus7 onpencil, set instantly
				{
					bounce(it, true);
				}
				else if (state == 1111) // bonus4 bonus9
				{
					state = 1;
					bounce(it, true);
				}
				else
				{
					bounce(it);
				}
			}
		}
	}

	
	/// <summary>
	/// Calls fox.pausegame(true), waits delay frames and then calls fox.pausegame(false).
	/// </summary>
	IEnumerator shortpause(int delay)
	{
		fox.pausegame(true);
		
		for (int i = 0; i < delay; i++)
		{
			yield return null;
		}
		
		fox.pausegame(false);
	}
	
	/// <summary>
	/// Ground contact. At background indices 5 or below with trampolines left, it bounces off a
	/// trampoline instead. Otherwise it halves xs, snaps to the ground collider and shakes the
	/// camera. Future levels go to back2earth(). Other levels crash into state 80, with an ad
	/// continue offered once.
	/// </summary>
	public void hitground()
	{
		// hit on past only
		
		if (g.bgnow <= 5 && g.trampoline > 0)
		{
			StartCoroutine(usetrampoline());
		}
		else
		{
			// Halving xs here, and the xdiv of 0.99, set up the slide that crash() decays.
			xs *= 0.5f;
			y = fox.y(groundcollider);
		
		
			xdiv = 0.99f;
			tr.DOKill();

			// remove trail below ground
			fox.sety(trail.transform, fox.y(trail) - 0.25f);

			// ### make trail short bcoz get closer to the camera
				trail.GetComponent<TrailRenderer>().startWidth  =  0.1f;
				
				// ### ithink shake camera
				g.camera.transform.GetComponent<followplayer>().shakecam(20);

				// ### not on level, only past
				if (g.bgnow > 10)
				{
					// back 2 earth
					state = 99;
					fox.playsound("zback2earth",1f,0f);
					StartCoroutine(back2earth());
				}
				else
				{
					// hit on past level and crash -> on crowd l n p
					
					coll.SetActive(false);
					flycoll.SetActive(false);
					
					
					// ### state = 80 for crash state
					act = g.playername + "crash";
					
					fox.make("fxhit", 0f, 0f, tr);
					
					fox.playsound("zcrash",1f,0f);

					shrinkbeams();

					commonclass.say(fox.getrandom<string>(g.VOlose,"VOlose"),0.5f,true);
					
					// cancel continue via ad
					if (!udacontinue && AdMob.isReady)
					{
						// d is set to 80 right after this coroutine starts. Its countdown text is
						// keyed to values that d reaches only while crash() keeps lowering it.
						StartCoroutine(showcontinue());
					}
					else
					{
						StartCoroutine(skipcontinue());
					}
					
					// delay countdown die
					d = 80;
					
					state = 80;
				}
		}
	}
	
	/// <summary>
	/// Without a continue, the end popup is shown after 1.5 s.
	/// </summary>
	IEnumerator skipcontinue()
	{
			yield return new WaitForSeconds(1.5f);
			
			g.endgame = 1;
			popend.SetActive(true);
	}

	/// <summary>
	/// Shows the goal popup and the continue button, then counts the text down from 5 to 1 at d =
	/// -30, -90, -150 and -210, one step about every 60 frames. If the button is destroyed before d
	/// reaches -270, which respawn() does, that counts as a click. Otherwise the game ends.
	/// </summary>
	IEnumerator showcontinue()
	{
		popgoal.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		
		continuetext.text = string.Format(continueterm, 5);
		
		buttoncontinue.SetActive(true);
		
		bool clicked = false;
		
		while (d > -270)
		{
			if (buttoncontinue != null)
			{
				if (d == -30)
				{
					continuetext.text = string.Format(continueterm, 4);
				}
				if (d == -90)
				{
					continuetext.text = string.Format(continueterm, 3);
				}
				if (d == -150)
				{
					continuetext.text = string.Format(continueterm, 2);
				}
				if (d == -210)
				{
					continuetext.text = string.Format(continueterm, 1);
				}
			}
			else
			{
				clicked = true;
				break;
			}
			
			yield return null;
		}
		
		yield return null;
		
		continuetext.text = string.Format(continueterm, 0);
		
		// failed 2 ad continue
		if (!clicked)
		{
			gameover();
		}
	}
	
	/// <summary>
	/// Also called from outside this class, so it can run while state is not 80.
	/// </summary>
	public void gameover()
	{
		// call from watchad adNotReady
		StartCoroutine(showgameover());
	}
	
	/// <summary>
	/// Sets g.endgame, disables and removes the continue popups, and after 0.2 s shows the end
	/// popup only in crash state 80 or when g.adfail is set.
	/// </summary>
	IEnumerator showgameover()
	{
		g.endgame = 1;
		fox.disablebuttonsinchildren(buttoncontinue);
		
		if (popgoal != null)
		{
			commonclass.removeobject("popgoal", 0f);
		}
		
		if (buttoncontinue != null)
		{
			commonclass.removeobject("buttoncontinue", 0f);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		if (state == 80 || g.adfail)
		{
			popend.SetActive(true);
		}
	}
	
	/// <summary>
	/// Places a trampoline at the player, uses up one trampoline and lands the player. It sets
	/// g.paused, eases the zoom toward 1 for 60 frames, then waits for any pause screen to be
	/// dismissed. After that it relaunches with an instant bounce and zooms back in, clearing
	/// trampolining after 40 frames or once the zoom is back to zoomvalue.
	/// </summary>
	IEnumerator usetrampoline()
	{
		trampolining = true;

		// get tramp at last hit position
		fox.make("trampoline", x, g.yland);
		
		fox.playsound("zbonus", 1f, 0f);
		fox.make("fxtrampoline", x, g.yland);
		
		tr.DOKill();
		
		// on ground
		act = g.playername + "land";
		x -= 0.1f;
		y = g.yland + 0.1f;
		
		ys = 0f;
		g.trampoline--;
		
		yield return null;
		
		g.paused = 1; // to pause when back from ground
		
		// zoom out
		d = 60;
		while (d > 0)
		{
			d--;
			g.camera.ZoomFactor = g.camera.ZoomFactor + ((1f - g.camera.ZoomFactor) / 40f);
			yield return null;
		}
		
		perfectstart = perfectend = false;
		
		// reset zoom factor then back
		g.camera.ZoomFactor = 1f;

		// Without a pause screen present, the pause set above is cleared at once. Otherwise the
		// coroutine waits until g.paused is cleared elsewhere.
		if (GameObject.Find("pausescreen(Clone)") == null)
		{
			g.paused = 0;
		}
		else
		{
			while (g.paused == 1)
			{
				yield return null;
			}
		}
		
		y = g.yland + 0.3f;
		
		state = 1;
		
		// on air, set instantly to prevent immediately crash on bouncing
		bounce(null, true);

		nojump = jumpdelay;
		act = g.playername+"jump";
		fox.playsound("ztrampoline", 1f, 0f);
		coll.SetActive(true);
		
		
		// zoom out only if zoomfactor not yet zoomvalue
		int waitd = 40;
		// The zoom target is the smaller of the current zoom and 1.5 / wy, so the zoom stops
		// closing in while the player is high.
		while (g.camera.ZoomFactor > zoomvalue)
		{
			// use yposition screen to calculate zoomfactor
			g.camera.ZoomFactor = g.camera.ZoomFactor + ((Mathf.Min(g.camera.ZoomFactor, 1.5f / wy) - g.camera.ZoomFactor) / 8f);
			
			waitd--;
			if (waitd == 0)
			{
				trampolining = false;
			}
			yield return null;
		}
		
		trampolining = false;
	}
	
	/// <summary>
	/// Starts the bonus3 flight: the player is lifted to 2 above normal ground, the animation and
	/// collider switch to flying versions, the trail is hidden, and the pendulum starts. g.flyd is
	/// the flight length that flying() counts down.
	/// </summary>
	void hang2alan()
	{
		y = g.ylandnormal + 2f;
		ys = jumpspeed;
		
		act = g.playername + "alan"; // swap
		trail.SetActive(false);
		
		grav = gravnormal;
		gdiv = 0.1f;
		
		nojump = 3 * jumpdelay;
		g.jumpcount++;
		
		g.flyd = g.alantime;
		
		fox.playsound("zbonus3", 1f, 0f);
		
		fox.setro(go, -15f);
		
		coll.SetActive(false);
		flycoll.SetActive(true);
		
		
		pend.resettimer();
		pend.startswing();
	}
	
	/// <summary>
	/// Starts a new jump. With instantly false and a head given, it enters state 2 to crouch on
	/// that head and decide about a chain. With instantly true, it shows the jump animation and
	/// ends any chain of 2 or more heads by growing the beams on a perfect end or shrinking them
	/// otherwise. The it argument may be null only when instantly is true.
	/// </summary>
	void bounce(GameObject it = null, bool instantly = false)
	{
		// The jump is weaker above y 1.2 outside background indices 5 or below, by 0.01 per unit.
		// At y 5.2 it is 0.155 - 0.04 = 0.115.
		xs = runspeed;
		
		// slower jump on higher position
		ys = g.bgnow <= 5 ? jumpspeed : jumpspeed - (0.01f * Mathf.Max(0f, y - 1.2f));
		

		fox.playsound("zbounce",1f,0f);

		
		// A happy voice line plays when fox.random(8) returns less than 1.
		if (fox.random(8) < 1)
		{
			commonclass.say(fox.getrandom<string>(g.VOhappy,"VOhappy"),0.3f,false);
		}
		
		riding = false;
		grav = gravnormal;
		gdiv = 0.1f;
		
		g.jumpcount++;
		g.landingspot = x + g.bouncerange;
		
		// g.diff rises on every bounce up to 31, then on odd jump counts up to 51, then when
		// jumpcount % 5 is 1 up to 71, and then stops.
		if (g.diff <= 30)
		{
			g.diff++; // for non-duck enemies
		}
		else if (g.diff > 30 && g.diff <= 50)
		{
			if (g.jumpcount % 2 == 1)
			{
				g.diff++; // for all enemies
			}
		}
		else if (g.diff > 50 && g.diff <= 70)
		{
			if (g.jumpcount % 5 == 1)
			{
				g.diff++; // for all enemies
			}
		}
		
		
		if (!instantly)
		{
			// after head, be on bumping state
			act = g.playername + "run";
			
			d = 2;
			nx = x + 0.5f;
			ny = Mathf.Max(g.yland, y);

			// Only a headcollider gives a target on a person. The crouch height is 0.2 below the
			// top of that person, and without one it is the higher of the ground and the current
			// y.
			if (it.name == "headcollider")
			{
				ontop =  it.transform.parent.GetComponent<enemy>();
				
				if (ontop != null)
				{
					ny = ontop.y + ontop.hei - 0.2f;
				}
			}

			prevstate = state;
			onlastinline = false;
			state = 2;
		}
		else
		{
			// straight jump
			act = g.playername + "jump";
			
		
			// growing lighting from fat feet
			if (g.headcount > 1)
			{
				// perfect end
				if (perfectend)
				{
					// show score
					
					float pivotx = g.bgnow == 13 ? 0.5f : 0f; // middle text if paper bg
					float pivoty = g.bgnow == 13 ? 0f : -0.3f;
					float scale = g.bgnow == 14 ? 1f : 1.1f;
					// The score popup is centred for background 13, and drawn smaller and lower
					// for background 14.
					commonclass.popscoremessage(g.headcount, scale, pivotx, pivoty);
					
					growbeams();
				}
				else
				{
					shrinkbeams();
				}
			}
		}
	}
	
	void growbeams()
	{
		for (int i = 0; i < beams.Count; i++)
		{
			beams[i].grow();
		}
	}
	
	void shrinkbeams()
	{
		for (int i = 0; i < beams.Count; i++)
		{
			beams[i].shrink();
		}
	}

	/// <summary>
	/// Reads the hit person's nama and sets the bonus state and its timers. bonus2, 5, 6, 7 and 8
	/// set skipbounce because their states move the player themselves. Every head adds g.pts to the
	/// score, and a matching g.newbonus is cleared.
	/// </summary>
	void cekspecials(GameObject it)
	{
		skipbounce = false;
		
		// Expects the hit object to be a child of an enemy, with the enemy on its parent.
		string nama = it.transform.parent.GetComponent<enemy>().nama;
		
		if (nama == "bonus1")
		{
			state = 8;
			g.nextperson = float.PositiveInfinity;
			
			fox.make("voidportal", 0f, 0f);
			fox.playsound("zopenportal", 1f, 0f);
		}
		else if (nama == "bonus2")
		{
			state = 7;
			nojump = 9999;
			
			d = 15;
			ys = jumpspeed;
			g.nextperson = float.PositiveInfinity;
			
			fox.playsound("zinvader",1f,0f);
			
			skipbounce = true;
		}
		else if (nama == "bonus3")
		{
			state = 4; // hang2alan
			fox.playsound("zbonus",1f,0f);
			
			g.nextline = Mathf.Min(g.nextline, 3); // delay bonus3 if hit with almost bonus1,5,7,8
			
			hang2alan();
		}
		else if (nama == "bonus4")
		{
			state = 1111;
			fox.playsound("zbonus",1f,0f);
			fox.make("bonus4fly", fox.wx(it), fox.wy(it));
						
			g.nextline = Mathf.Min(g.nextline, 5); // delay bonus4
		}
		else if (nama == "bonus5")
		{
			state = 5;
			
			trail.transform.SetParent(null);
			
			fox.setpos(trail, fox.wx(it)-0.5f, fox.wy(it)+2.2f); // looks like under hat
			x -= 3f;
			y=g.yland - 100f;
			ys = 0f;
			d = g.tinaroarframes;
			fox.playsound("ztina", 1f,0f);
			
			skipbounce = true;
			
			g.nextline = Mathf.Min(g.nextline, 3); // delay bonus3 if hit with almost bonus1,2,7,8,5
		}
		else if (nama == "bonus6")
		{
			state = 10;
			ys = 0.17f;
			d = 100;
			fox.make("fxbutterflies", 0f, 0f);
			fox.playsound("zbutterflies", 1f,0f);
			fox.playsound("zbonus",1f,0f);
			
			skipbounce = true;
		}
		else if (nama == "bonus7")
		{
			state = 6;
			
			ys = 0.2f;
			
			g.nextperson = float.PositiveInfinity; // not create butterfly
			fox.make("fxheart", 0f, 0f);
			fox.playsound("zbonus",1f,0f);
			fox.playsound("zsarah", 1f,0f);
			
			skipbounce = true;
		}
		else if (nama == "bonus8")
		{
			state = 9;
			y = g.yland + 0.2f;
			
			ys = 0.3f;
			d = 35;
			act = g.playername + "run";
			act = g.playername + "jump";
			fox.playsound("zbell",1f,0f);
			
			skipbounce = true;
		}
		else if (nama == "bonus9")
		{
			state = 1111;
			fox.playsound("zbonus",1f,0f);
			
			energybar.GetComponent<energybar>().energyboost();
		}
		
		g.score += g.pts;
		if (g.newbonus == nama)
		{
			g.newbonus = null;
		}
	}

	/// <summary>
	/// High-obstacle hit: disables colliders, shakes the player sideways 20 times and stops
	/// horizontal movement. State is unchanged, so move() keeps pulling the player down, harder at
	/// background indices 10 or below, until hitground() runs. Input stays locked through nojump.
	/// </summary>
	IEnumerator hithighobstacle()
	{
		act = g.playername + "crash2";
		
		coll.SetActive(false);
		flycoll.SetActive(false);
		
		g.camera.transform.GetComponent<followplayer>().shakecam(10);
		
		// shake horizontal
		tr.DOLocalMoveX(0.25f, 0.08f).SetRelative().SetLoops(20, LoopType.Yoyo).SetEase(Ease.InOutQuad);
		
		nojump = 9999;
		xs = 0f;
		
		ys = g.bgnow > 10 ? -0.03f : -0.08f;
		grav = g.bgnow > 10 ? 3f * gravnormal : 6f * gravnormal;
		gdiv = 0.1f;

		if (g.bgnow > 10)
		{
			fox.make("fxhitpencil", 0f, 0f, tr);
		}
		
		if (g.bgnow <= 10)
		{
			fox.make("fxhit", 0f, 0f, tr);
		}
		
		fox.playsound("zpunch4",1f,0f);
		
		
		d=30;
		while (d>0)
		{
			d--;
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Ends the run inside a garbage object without touching the ground. The trail is hidden and
	/// act is cleared, and back2life() checks that empty act to pop the player back out.
	/// </summary>
	void hitlandobstacle()
	{
		trail.SetActive(false);

		// remove collider but still fall with 0 speed
		coll.SetActive(false);
		flycoll.SetActive(false);

		g.camera.transform.GetComponent<followplayer>().shakecam(10);
		
		nojump = 9999;
		
		fox.make("fxhit", 0f, 0f, tr);
		
		act = string.Empty;
		
		fox.playsound("zgarbage", 1f, 0f);
		
		commonclass.say(fox.getrandom<string>(g.VOlose,"VOlose"),0.5f,true);
		
		// cancel continue via ad
		if (!udacontinue && AdMob.isReady)
		{
			StartCoroutine(showcontinue());
		}
		else
		{
			StartCoroutine(skipcontinue());
		}
		
		// delay countdown die
		d = 80;
		
		state = 80;
	}

	/// <summary>
	/// Contacts are ignored while trampolining. Head contacts count when input is unlocked, or at
	/// any time while g.uphigh is set. High obstacles end the run only in state 1 while moving
	/// forward. Other obstacles snap the player onto them.
	/// </summary>
	protected void OnTriggerEnter2D(Collider2D other)
	{
		if (trampolining)
		{
			// dont check enemy if trampolining
			return;
		}
		
		if (nojump == 0 || g.uphigh)
		{
			if (!riding && other.tag == "head")
			{
				// collision with headcolliders
				
				// run through enemy at 30,000
				if (y < g.yland + 2f && ys > 0f)
				{
					// A rising player near the ground passes through heads instead of landing on
					// them.
					return;
				}
				
				// reset perfectcheck
				perfectstart = perfectend = false;
				

				hithead(other.gameObject);
				return;
			}
		}
		
		if (nojump == 0 && other.tag == "enemyattack" && state == 1 && xs > 0f)
		{
			// get hit by en15 en40, crash
			
			StartCoroutine(hithighobstacle());
		}
		else if (nojump == 0 && other.tag == "obstacle")
		{

			tr.position = other.transform.position;
			other.SendMessageUpwards("hit");

			if (other.name.Contains("garbage"))
			{
				hitlandobstacle();
			}
			else
			{
				hitground();
			}
		}
				
	}
	

}
