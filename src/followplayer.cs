/*
 * Moves the camera toward the player each LateUpdate by closing 1/xdiv of the horizontal gap and
 * 1/ydiv of the vertical gap, keeping xspace units of lead. A larger divisor means slower
 * catch-up. shakecam sets a frame counter that jitters the position while it counts down.
 */
using UnityEngine;
using DG.Tweening;

public class followplayer : foxmovieclip
{
	public GameObject pl;
	public Transform cam2;
	float xdiv,ydiv;
	float xspace;
	float xspacenormal;
	float xspacecenter;
	float yspace;
	float ny;
	int jd;
	int jumpnow;
	int shake;

	public override void started()
	{
		jumpnow=shake=0;
		jd=20;
		xspace=xspacenormal=2.5f;
		xspacecenter=6f;
		yspace=6;
	}

	void LateUpdate()
	{
		if(!g.stopfollow)
		{
			follow();
		}
	}

	#region FOLLOW
	void follow()
	{
		// When g.jumpcount changes, the camera lags with xdiv 20 for 20 frames before it accepts
		// the new count.
		if(jumpnow!=g.jumpcount) //di awal lompat
		{
			xdiv=20;
			jd--;
			if(jd==0)
			{
				jumpnow=g.jumpcount;
				jd=20;
			}
		}
		else
		{
			if(d>0)
				d--;
			if(g.jumpcount==0) //ketika berlari
				xdiv=1; //paling dekat
			else if(fox.wy(pl)>0.5f)
				xdiv=Mathf.Max(8,xdiv-1);
			else
				xdiv=20;
		}
		xspace=xspacenormal;
		if(g.p.state==6)
			xspace=xspacecenter;
		if(g.p.state==80)
			xspace=xspacenormal+0.4f;

		// Example: player at 10, camera at 5, xspace 2.5 and xdiv 20 move wx by 0.125, to 5.125.
		wx=wx+(fox.wx(pl)-xspace-wx)/xdiv; //ikuti X player
		if(shake>0)
		{
			if(fox.isEven(shake))
				wx+=0.05f+fox.randomf(0.2f);
			else
				wx-=0.05f+fox.randomf(0.2f);
		}
		if(g.bgnow<=10) //dalam level
		{
			if(g.uphigh && g.p.ys>-0.3f)
			{
				ny=Mathf.Max(0,fox.wy(pl)-yspace);
				ydiv=10;
			}
			else
			{
				ny=Mathf.Max(0,g.p.y-6.5f);
				ydiv=Mathf.Max(2,ydiv-0.5f);
			}
			wy=wy+(ny-wy)/ydiv;
			if(shake>0)
			{
				if(fox.isEven(shake))
					wy=ny+0.05f+fox.randomf(0.2f);
				else
					wy=ny;
			}
			// The countdown runs only in this branch, so outside levels shake keeps its value.
			shake=Mathf.Max(0,shake-1);
		}
		else
			wy=0;
	}

	public void shakecam(int waktu=10)
	{
		shake=waktu; //goyang dulu
	}
	#endregion
	
	#region Unused
	void swaycamera()
	{
		DOTween.Kill("xspace",false);
		xspace=1f; //nilai di awal
		DOTween.To(()=>{return xspace;},(float x)=>{xspace=x;},2f,1f).SetLoops(-1,LoopType.Yoyo).SetId("xspace");
	}
	#endregion
}
