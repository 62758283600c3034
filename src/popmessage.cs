/*
 * Base pop-up message. started claims three sorting orders above the layer's counter and replaces
 * the previous message held in g.lastpopmessage, then hides its children. The coroutine waits
 * delay, calls the overridable setall to reveal content, and pops the scale in. It then waits
 * waktu and shrinks out through close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class popmessage:foxmovieclip{
public float delay;//start showing after waiting this long
public float waktu;//hide after showing for this long
public I2.Loc.LocalizedString message;
public GameObject txt;
public TMPro.TextMeshPro tmp;
public bool fitBoxToText;
public int fitBoxMargin;


public override void started(){

txt=getchild("text").gameObject;
tmp=txt.GetComponent<TMPro.TextMeshPro>();
// Text sits two orders above the counter, and the counter then advances by 3 so the next pop-up
// draws on top.
tmp.sortingOrder=g.sortingorders[sortinglayer]+2;
getchild("box").GetComponent<tk2dSlicedSprite>().SortingOrder=g.sortingorders[sortinglayer]+1;//+5
getchild("box").GetComponent<tk2dSlicedSprite>().SortingOrder=g.sortingorders[sortinglayer];//sayap
g.sortingorders[sortinglayer]+=3;
fox.cekdepthlimit(sortinglayer);

if(!string.IsNullOrEmpty(message.mTerm))txt.GetComponent<I2.Loc.Localize>().Term=message.mTerm;

// Margins below 10 are raised to 10.
fitBoxMargin=Mathf.Max(fitBoxMargin,10);
// Only one message exists at a time, so a new one destroys the old.
if(g.lastpopmessage!=null)UnityEngine.Object.Destroy(g.lastpopmessage);
g.lastpopmessage=go;
StartCoroutine(waitandpop(delay,waktu));
fox.setactivechildren(go,false);
}

void fitbox(){
fox.fitbox(getchild("box").GetComponent<tk2dSlicedSprite>(),tmp,fitBoxMargin);
}

IEnumerator waitandpop(float delay,float waktu){
yield return new WaitForSeconds(delay);
setall();
fox.playsound("zpop");
yield return new WaitForEndOfFrame();//fitbox needs to be delayed
if(fitBoxToText)fitbox();
tr.localScale=new Vector3(1.7f,1.7f,1.7f);
tr.DOScale(new Vector3(1,1,1),.7f).SetEase(Ease.OutElastic);
// With waktu at zero or below, close runs as soon as the pop-in starts.
if(waktu>0)yield return new WaitForSeconds(waktu);
close();
}

public void close(){
// Stops the pop-in so the shrink is not overridden.
if(DOTween.IsTweening(tr))tr.DOKill();
tr.DOScale(new Vector3(.01f,.01f,.01f),.2f).OnComplete(die);
}

public virtual void setall(){
fox.setactivechildren(go,true);
}//setall

}
