using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class popachievementnotification:foxmovieclip{
public int idx;//the badge idx in g
public TMPro.TextMeshPro txt;
public tk2dSprite pic;
public tk2dSlicedSprite box;
float tweendistance;
float tweentime;
int showtime;
Coroutine co;

public override void awaken(){
tweendistance=5f;//distance to move in from the top
tweentime=.5f;//duration of tweening in and out
showtime=140;//how long to show
//start above the screen, in case we're stacking more than 1
y+=tweendistance;
}

public override void started(){
g.notifications.Add(go);
fox.setpic(pic,"badge"+idx+"b");
//set text
txt.text="<color=#006FBF>"+I2.Loc.LocalizationManager.GetTermTranslation(g.achievementtitle[idx])+"</color>"+"\n<size=0.16>"+I2.Loc.LocalizationManager.GetTermTranslation(g.achievementmessage[idx])+"</size>";
//persists through scene transitions
UnityEngine.Object.DontDestroyOnLoad(go);
co=StartCoroutine(wait());
}

IEnumerator wait(){
while(g.notifications[0]!=go){
if(!g.notifications[0].activeInHierarchy)fox.shift(g.notifications);//array shift left
yield return null;
}
//ready
tr.DOLocalMoveY(-tweendistance,tweentime).SetRelative(true).SetEase(Ease.OutCirc).SetUpdate(true);
yield return null;
//show
d=showtime;
while(d>0){
d--;
yield return null;
}
//hide
tr.DOKill();
tr.DOLocalMoveY(tweendistance,tweentime).SetRelative(true).SetEase(Ease.InQuart).SetUpdate(true).OnComplete(die);
d=30;
while(d>0){//wait for tween complete
d--;
yield return null;
}
//done
die();
}//waitandshow

public override void removed(){
g.notifications.Remove(go);
}

}
