/*
 * Full-screen badge list that disables other buttons on open and restores them when removed. Badge
 * taps set g.selecteditem and open popinfo on that badge. Closing fades, slides down and destroys
 * the list.
 */
using UnityEngine;
using DG.Tweening;

public class popallbadges:foxmovieclip{
public popachievementinfo popinfo;
int clickidx=-1;

public override void started(){
fox.disableallbuttons(2);
fox.enablebuttonsinchildren(go);
g.selecteditem=-1;
}

public void close(){
// Clicks during the open or close tween are ignored, so close cannot be started twice.
if(DOTween.IsTweening(tr))return;
DOTween.Play("fadeoutpopallbadges");
tr.DOLocalMoveY(-5,.6f).SetRelative(true).SetEase(Ease.InQuart).OnComplete(die);
}

void onclick(int idx){
if(DOTween.IsTweening(tr))return;
g.selecteditem=idx;
popinfo.show(idx);
}

void onscrolling(){
if(clickidx>=0)clickidx=-1;
}
/// <summary>
/// Each selectN handler maps its badge button to achievement index N, from 1 to 10.
/// </summary>
void select1(){onclick(1);}
void select2(){onclick(2);}
void select3(){onclick(3);}
void select4(){onclick(4);}
void select5(){onclick(5);}
void select6(){onclick(6);}
void select7(){onclick(7);}
void select8(){onclick(8);}
void select9(){onclick(9);}
void select10(){onclick(10);}


public override void removed(){
fox.enableallbuttons(2);
}

}
