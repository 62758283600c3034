/*
 * Shows score and tips with an elastic shrink from 2.5x scale and a flash effect, then dies after
 * a frame countdown.
 */
using UnityEngine;
using DG.Tweening;

public class popearning:foxmovieclip{
public TMPro.TextMeshPro tmp1;
public TMPro.TextMeshPro tmp2;
public int skor=100;
public int tips=100;

public override void started(){
tr.localScale=new Vector3(2.5f,2.5f,2.5f);
tr.DOScale(new Vector3(1,1,1),1f).SetEase(Ease.OutElastic);
// loop subtracts one per tick, so the popup lasts 38 ticks.
d=38;
setall();
}

public override void loop(){
d-=1;
if(d<=0)die();
}

void setall(){
tmp1.text=skor+"";
tmp2.text=tips+"";
getchild("fxflash").gameObject.SetActive(true);
}//setall

}
