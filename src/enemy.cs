/*
 * Drives one roadside obstacle from spawn to removal. started runs a coroutine that registers it
 * in g.en, sizes it and spaces it from the previous entry. It then waits a frame before handling
 * specific types, and may place a garbage or cop2 trap after it. Each loop removes it once it
 * scrolls past the camera's left edge. hit and hitcar act only once because of uda: hitcar
 * launches the body into an endless move, bounce and rotate loop, while gothit waits for the hit
 * animation and then restores the idle act. removed drops it from g.en.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using DG.Tweening;

public class enemy : foxmovieclip
{
	public string nama;
	public string digits;
	public float xmin,xmax;
	public float xs;
	public float ny,ys;
	public float grav;
	public float ro;
	public bool uda;
	public bool inline;
	public int linenum;
	public GameObject highlight;


	public override void started()
	{
		StartCoroutine(begin());
	}

	IEnumerator begin()
	{
		initenemy();
		if(inline)
		{
			enemy old=commonclass.onebeforelast();
			if(old!=null)
			{
				// A gap that is neither tight nor clearly wide is pushed to just over 2.7. For
				// example, with closerange 2, a gap of 1.5 lies between 1.4 and 2.7, so x moves
				// right by 1.21 and the gap becomes 2.71.
				float gap=x-hwid-(old.x+old.hwid);
				if(gap>0.7f*g.closerange && gap<2.7f)
				{
					x+=2.71f-gap;
					fox.trace("Confusing gap with "+old.nama+" - "+nama+" shifted!");
				}
			}
		}
		if(nama=="en27")
			fox.make("en28",x+0.7f,g.yland);
		else if(nama=="en12")
		{
			// en12 is removed when g.nextmovingenemy is below 20 or when any en35 is already in
			// g.en.
			if(g.nextmovingenemy<20)
				die();
			for(int n=0;n<g.en.Count;n++)
			{
				if(g.en[n].nama=="en35")
					die();
			}
		}
		
		yield return null;
		if(g.bgnow>10)
			setsize(fox.getwid(tr),fox.gethei(tr));
		// Reserves where the next person may spawn: 3 units past this one's right edge for the
		// first of a line, 0.25 otherwise.
		if(inline && linenum==0)
			commonclass.setnextperson(x+hwid+3);
		else
			commonclass.setnextperson(x+hwid+0.25f);
		if(nama=="en37" || nama=="en36" || nama=="en29")
		{
			// These three types are dropped when a flying enemy exists; later people are cleared
			// and the spawn point is rewound to this one's left edge.
			if(commonclass.adaflyingenemy())
			{
				float lastx=x-hwid;
				commonclass.removepeopleafter(x-hwid);
				commonclass.setnextperson(lastx);
				die();
			}
			else
			{
				var old=commonclass.onebeforelast();
				if(old!=null)
				{
					float gap=x-hwid-(old.x+old.hwid);
					// Keeps at least 3 units from the previous entry, so a gap of 1.2 moves x
					// right by 1.8.
					if(gap<3f)
						x+=3f-gap;
				}
				commonclass.setnextperson(x+hwid+3);
				commonclass.highlight(this);
			}
		}
		else if(nama=="en9")
		{
			commonclass.setnextperson(x+hwid+3f);
		}
		else
		{
			if((g.multiplier>=2) && (g.nexttrap<g.xnow))
			{
				bool maketrap=true;
				// A nexttrap of 0 blocks the trap, but the else branch still sets the next check 8
				// units ahead.
				if(g.nexttrap==0)
					maketrap=false;
				if(g.bgnow>10 || g.uphigh || GameObject.Find("bonus5run(Clone)")!=null || commonclass.adaflyingenemy())
					maketrap=false;
				if(maketrap)
				{
					for(int n=0;n<g.en.Count;n++)
					{
						enemy en=g.en[n];
						if(en.nama.Contains("bonus"))
						{
							maketrap=false;
							break;
						}
					}
				}
				if(maketrap)
				{
					var trapname=fox.random(100)>50 ? "garbage":"cop2";
					float trapx=x+hwid+1.8f+fox.randomf(1f);
					fox.make(trapname,trapx,g.yland);
					commonclass.setnextperson(trapx+2);
					g.nexttrap=g.xnow+g.trapspacing+fox.randomf(5f);
					// Each placed trap shrinks the spacing by 0.5 down to trapspacingmin; with
					// spacing 10 and minimum 8 it goes 9.5, 9, 8.5, 8 and stays there.
					g.trapspacing=Mathf.Max(g.trapspacingmin,g.trapspacing-0.5f);
				}
				else
					g.nexttrap=g.xnow+8f;
			}
		}
	}

	public void initenemy()
	{
		
		flipX=-1;
		// lastperson advances only when this spawn lies right of the newest entry; the very first
		// entry is never assigned here.
		if(g.en.Count>0 && x>g.en[g.en.Count-1].x)
			g.lastperson=this;
		g.en.Add(this);
		energy=energymax=100;
		if(!g.uphigh)
		{
			g.enemycount++;
		}
		sortinglayer="m2";
		nama=name.Replace("(Clone)",string.Empty);
		// Keeps only the numerals of nama, so en27 gives 27, which sayVO appends to pick the voice
		// clip.
		digits=Regex.Replace(nama,"[^0-9]",string.Empty);
		if(g.bgnow<=10)
		{
			if(g.allwid.ContainsKey(nama) && g.allhei.ContainsKey(nama))
				setsize(g.allwid[nama],g.allhei[nama]);
			else
			{
				setsize(1.6f,1.8f);
				fox.trace("WARNING! Using default size values for "+nama);
			}
		}
		act=nama;
	}

	public override void loop()
	{
		cekout();
	}

	public void cekout()
	{
		if(g.bgnow<=10 && x<g.camxmin-1f-wid)
		{
			die();
		}
	}

	public void move()
	{
		x+=xs;
		// Walking left past xmin removes the body once it is off-screen, or else turns it round;
		// passing xmax always turns it.
		if(xs<0 && x<xmin)
		{
			if(x<g.camxmin-1f-wid)
				die();
			else
			{
				x=xmin;
				xs=-xs;
				flipX=-flipX;
			}
		}
		else if(xs>0 && x>xmax)
		{
			x=xmax;
			xs=-xs;
			flipX=-flipX;
		}
	}

	public void bounce()
	{
		ys+=grav;
		ny=y+ys;
		// Landing reflects the vertical speed without damping, so the body keeps bouncing to the
		// same height.
		if(ny<g.yland)
		{
			ny=g.yland;
			ys=-ys;
		}
		y=ny;
	}

	public virtual void hit()
	{
		if(!uda)
		{
			uda=true;
			energy=0;
			act=nama+"hit";
			popcoins();
			if(g.p.ys>=-0.12f && (nama=="en37" || nama=="en36" || nama=="en29" || nama.Contains("bonus")))
				fox.make("fxbounce2",wx,wy);
			if(g.p.state==4)
			{
				// In state 4 the voice line plays only when fox.random(100) exceeds 80.
				if(fox.random(100)>80)
					sayVO();
			}
			else
				sayVO();
			if(highlight!=null)
				Destroy(highlight);
			StartCoroutine(gothit());
		}
	}

	void popcoins()
	{
		// No coins are paid while g.p.ys is below -0.12.
		if(g.p.ys<-0.12f)
			return;
		// Base 1, 4 for en36, 8 for en37, doubled in state 4 and times 5 in state 5, then scaled
		// by g.multiplier. So en37 in state 5 with multiplier 2 pays 80. The burst needs a total
		// above 2 before scaling, so a plain enemy in state 4 gets none.
		int total=1;
		if(nama=="en36")
			total=4;
		if(nama=="en37")
			total=8;
		if(g.p.state==4)
			total*=2;
		if(g.p.state==5)
			total*=5;
		commonclass.makecoins(go,total*g.multiplier,0.3f);
		if(total>2)
		{
			commonclass.popcoins(total*g.multiplier,x,y+hei+0.3f);
			fox.playsound("zbonuscoins",1f,0f);
		}
	}

	void sayVO()
	{
		if(name.Substring(0,2)=="en")
			fox.playsound("zvobounce"+digits,1f,0f);
	}

	public virtual void hitcar()
	{
		if(!uda)
		{
			uda=true;
			energy=0;
			act=nama+"hitcar";
			if(highlight!=null)
				Destroy(highlight);
			StartCoroutine(gothitcar(1));
		}
	}

	IEnumerator gothitcar(int tipe=1)
	{
		if(tipe==2)
		{
			ys=0.22f+fox.randomf(0.14f);
			xs=-0.1f-fox.randomf(0.1f);
			y+=1.5f;
		}
		else
		{
			ys=0.17f+fox.randomf(0.1f);
			xs=-0.05f-fox.randomf(0.05f);
			y+=1;
		}
		x+=1;
		ro=10+fox.random(5);
		grav=-0.01f;
		xmin=0;
		popcoins();
		fox.playsound(fox.getrandom(g.punchsfx,"punchsfx"));
		Destroy(getchild("headcollider").gameObject);
		// Loops without end; frames where g.paused is nonzero skip all motion.
		while(true)
		{
			if(g.paused==0)
			{
				move();
				bounce();
				rotate(ro);
			}
			yield return null;
		}
	}

	public IEnumerator gothit()
	{
		if(g.p.state==4)
			tr.DOPunchRotation(new Vector3(0,0,-30),0.7f,5,0.4f);
		if(actgo!=null)
		{
			var mc=actgo.GetComponent<foxanimation>();
			// Waits until the hit animation stops playing, then switches back to the idle act
			// named by nama.
			while(mc.playing)
				yield return null;
		}
		act=nama;
	}

	public override void removed()
	{
		g.en.Remove(this);
	}

}
