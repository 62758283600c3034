/*
 * Runs the energy bar: each unpaused frame it refills the shared energy, eases the bar width
 * toward the energy fraction, retints it, shakes it after a refused press and enlarges it while
 * the head count is two. Callers use energyboost to refill at once with a pop,
 * ceknotifyenergynotenough to arm a shake, and tintframe to flash it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class energybar : foxmovieclip
{
	public tk2dSlicedSprite frame;
	public tk2dSprite bar;
	public tk2dSprite barbg;
	Color color1,color2,color3;
	float fullska;
	float ska;
	Vector2 energybarpos;
	bool fade;
	bool pop;
	float accel;
	float convert;
	float xs;
	float bigska;
	int td;
	int tickdelay;
	int mpressvalue;
	int sd;

	public override void awaken()
	{
		fullska=ska=bar.scale.x;
		energybarpos=tr.position;
		bigska=1.6f;
		mpressvalue=sd=0;
		fade=pop=false;
		td=tickdelay=60;
		convert=0.3f;
		accel=0.9f;
		xs=0;
		color1=fox.hex2color("58FF2E");
		color2=fox.hex2color("FFDD00");
		color3=fox.hex2color("FF4E25");
	}

	void OnEnable()
	{
		tr.localScale=new Vector3(1,1,1);
		tr.position=energybarpos;
		fox.tint(frame,Color.white);
		StartCoroutine(wait());
	}

	IEnumerator wait()
	{
		yield return null;
		cektint();
		while(true)
		{
			if(g.paused==0)
			{
				restoreenergy();
				scalebar();
				cektint();
				cekshakeme();
				cekheadcount();
			}
			yield return null;
		}
	}

	public void energyboost()
	{
		StartCoroutine(boost());
	}

	IEnumerator boost()
	{
		tr.DOKill();
		tr.DOScale(new Vector2(1.7f*bigska,1.7f*bigska),0.2f).SetEase(Ease.OutQuad).SetLoops(2,LoopType.Yoyo);
		tr.DOMove(new Vector2(-0.017f,-0.17f),0.2f,false).SetEase(Ease.OutQuad).SetRelative(true).SetLoops(2,LoopType.Yoyo);
		yield return new WaitForSeconds(0.16f);
		fox.tintflash(frame,Color.yellow,Color.magenta,1f);
		fox.make("fxboost",-0.3f,0f,tr);
		g.energy1=g.energy1max;
	}

	public void ceknotifyenergynotenough()
	{
		mpressvalue=g.mousepress;
		// Arms a countdown: d drops by one per unpaused frame, and at 1, 24 frames later, a
		// 30-frame shake and miss sound start unless the press count falls first.
		d=25;
	}

	void cekshakeme()
	{
		if(mpressvalue>0)
		{
			d--;
			if(g.mousepress<mpressvalue)
				mpressvalue=d=sd=0;
			if(d==1)
			{
				sd=30;
				fox.playsound("zmiss");
			}
		}
		if(sd>0 || (d>0 && d<5))
		{
			r=-10+fox.random(20);
			sd--;
		}
		else
		{
			if(r!=0)
				r=0;
		}
	}

	void cekheadcount()
	{
		// pop latches the enlarged state so the grow tween starts only once; the bar shrinks back
		// when the player's state leaves 2.
		if(g.headcount==2 && pop==false)
		{
			tr.DOKill();
			tr.position=energybarpos;
			tr.DOScale(new Vector2(bigska,bigska),1.5f).SetEase(Ease.InOutQuad);
			tr.DOMove(new Vector2(-0.01f,-0.1f),1.5f,false).SetEase(Ease.InOutQuad).SetRelative(true);
			fox.tint(frame,color2);
			pop=true;
		}
		else if(pop && g.p.state!=2)
		{
			tr.DOKill();
			tr.DOScale(new Vector3(1,1,1),0.3f).SetEase(Ease.OutQuad);
			tr.DOMove(energybarpos,0.3f,false).SetEase(Ease.OutQuad);
			fox.tint(frame,Color.white);
			pop=false;
		}
	}

	void restoreenergy()
	{
		if(g.p.state!=2 && g.endgame==0)
		{
			g.energy1=Mathf.Min(g.energy1max, g.energy1+g.energyadd);
			// With adaburger the refill is applied again at eight times the rate, still capped at
			// the maximum.
			if(g.adaburger)
				g.energy1=Mathf.Min(g.energy1max, g.energy1+g.energyadd*8);
		}
	}

	void scalebar()
	{
		// Damped spring toward the energy fraction of full width: with target 1, width 0.5 and xs
		// 0, xs becomes 0.15; the width stays between 0.2 and full.
		xs=xs*accel+((g.energy1/g.energy1max*fullska-ska)*convert);
		ska=Mathf.Clamp(ska+xs,0.2f,fullska);
		bar.scale=new Vector2(ska,bar.scale.y);
	}

	void cektint()
	{
		if(g.energy1==g.energy1max)
		{
			if(fade && r==0)
			{
				fox.tint(bar,color1);
				fox.setalpha(bar,1f);
				fade=false;
			}
		}
		else if(g.p.state!=2 && fade==false)
		{
			fox.tint(bar,color3);
			fox.setalpha(bar,0.7f);
			fade=true;
		}
	}

	public void tintframe()
	{
		fox.tintflash(frame,Color.white,Color.magenta,1.5f);
		fox.tintflash(bar,Color.red,Color.white,1.5f);
	}
}
