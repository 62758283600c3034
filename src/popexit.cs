/*
 * Exit confirmation panel moved by a four-state machine. State 1 allows show, tween completion
 * moves 2 to 3, and only state 3 allows hide. Finishing the hide returns to 1 and re-enables
 * buttons.
 */
using UnityEngine;
using DG.Tweening;

public class popexit:foxmovieclip {
public tk2dUIItem button1;
public tk2dUIItem button2;
public int state;//1:ready 2:in 3:ready 4:out

public override void awaken(){
button1.OnClick+=exitapp;
button2.OnClick+=hide;
state=1;
}

public void show(){
if(state==1){
fox.disableallbuttons(3);
fox.enablebuttonsinchildren(go);
tr.DOKill();
// SetUpdate(true) lets the tween run even when Time.timeScale is zero.
tr.DOMoveY(0,1f).SetEase(Ease.OutBounce).OnComplete(oncomplete1).SetUpdate(true);
state=2;
}
}

/// <summary>
/// Calls during either tween are ignored, since hiding requires the show tween to have completed.
/// </summary>
public void hide(){if(state==3){
fox.playbuttonsfx();
tr.DOKill();
tr.DOMoveY(-3.5f,.4f).SetEase(Ease.InQuart).OnComplete(oncomplete2).SetUpdate(true);
state=4;
}}

void exitapp(){fox.playbuttonsfx();Application.Quit();}

void oncomplete1(){state=3;}
void oncomplete2(){fox.enableallbuttons(3);state=1;}

}
