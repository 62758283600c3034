/*
 * Shows the next multiplier label and grows a progress bar one second after start, tweening its
 * width from 20 toward the player's progress between the previous and next multiplier thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class popgoal:foxmovieclip{
int barwid;
int barmax;
int minvalue;
float completedratio;
public tk2dSlicedSprite bar;
public TMPro.TextMeshPro txt;

public override void started(){
barmax=320;//bar's max width
txt.text="x"+(g.multiplier+1);
minvalue=20;

completedratio=(g.xnow-g.prevmultiplier)/(g.nextmultiplier-g.prevmultiplier);
if(g.multiplier>1 && completedratio>.3f){
// Past x2 and above 0.3, the ratio moves 30% closer to full: 0.5 becomes 0.65, capped at 0.99.
completedratio=Mathf.Min(.99f,completedratio+.3f*(1-completedratio));
}
// Keeps the bar between 20 and 308 units wide.
barwid=Mathf.Clamp((int)(completedratio*barmax),minvalue,barmax-12);
StartCoroutine(begin());
}

IEnumerator begin(){
yield return new WaitForSeconds(1f);
float fromvalue=20f;
float targetvalue=barwid;
float countingtime=.5f;
DOTween.To(tweenupdate,fromvalue,targetvalue,countingtime).SetEase(Ease.InOutCirc).OnComplete(tweencomplete);
}

void tweenupdate(float value){bar.dimensions=new Vector2((int)value,18);}
void tweencomplete(){}

}
