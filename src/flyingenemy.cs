/*
 * Enemy that drifts left, faster as g.duckcount grows, is listed in g.enfly while alive, and pays
 * coins on its first hit.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class flyingenemy : enemy
{
	float maxspeed;

	public override void started()
	{
		StartCoroutine(begin());
	}
	
	IEnumerator begin()
	{
		// If an en29 is present, this one is removed at once, before registering.
		if(GameObject.Find("en29(Clone)")!=null)
			die();
		else
		{
			g.enfly.Add(this);
			sortinglayer="m2";
			nama=name.Replace("(Clone)",string.Empty);
			act=nama;
			yield return null;
			wid=fox.getwid(tr);
			hei=fox.gethei(tr);
			// With duckcount 2, xs is -0.03; above 3 it is -0.06 minus a random extra that widens
			// with the count.
			xs=g.duckcount<=3 ? -0.01f-Mathf.Min(g.duckcount,10)*0.01f : -0.06f-fox.randomf(0.05f+0.005f*g.duckcount);
			maxspeed=-1;
			if(g.duckcount==0)
				commonclass.highlight(this);
		}
	}


	public override void loop()
	{
		fly();
		cekout();
		cekplayerdie();
	}

	void cekplayerdie()
	{
		if(g.p.state==80)
		{
			// xs is negative, so multiplying by 1.05 speeds it leftwards, and Max keeps it from
			// going below -1.
			xs=Mathf.Max(maxspeed,xs*1.05f); //makin cepat
		}
	}

	public void fly()
	{
		x+=xs;
	}

	public override void hit()
	{
		if(!uda)
		{
			uda=true;
			g.duckcount++;
			g.uphigh=true;
			g.linetotal=99999;
			actgo.transform.DOLocalMoveY(-0.8f,0.24f,false).SetEase(Ease.InOutSine).SetLoops(2,LoopType.Yoyo);
			fox.playsound("zvobounce"+nama);
			int total=g.duckcount*2;
			commonclass.makecoins(go,total*g.multiplier,0.3f);
			commonclass.popcoins(total*g.multiplier,x,y+1);
			fox.make("duck",g.camxmax+1,y+2);
			if(highlight!=null)
				Destroy(highlight);
			StartCoroutine(gothit());
		}
	}

	public override void removed()
	{
		g.enfly.Remove(this);
	}
}
