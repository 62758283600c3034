/*
 * Shows one achievement's localized title and message in a panel that bounces up into view. While
 * it shows, every button except button1 is disabled, and close slides it back down and restores
 * them.
 */
using UnityEngine;
using DG.Tweening;

public class popachievementinfo:foxmovieclip{
public tk2dUIItem button1;
public TMPro.TextMeshPro txt;
bool showing;
float ypos=-.88f;

public void show(int idx){
// Repeated calls while the panel is up do nothing, so the text cannot change under the open panel.
if(showing)return;
showing=true;
txt.text="<color=#006FBF>"+I2.Loc.LocalizationManager.GetTermTranslation(g.achievementtitle[idx])+"</color>"+"\n<size=0.2>"+I2.Loc.LocalizationManager.GetTermTranslation(g.achievementmessage[idx])+"</size>";

y=ypos-5;
// Killing any running tween stops a half-done close from fighting the new move.
tr.DOKill();
tr.DOLocalMoveY(ypos,.8f).SetEase(Ease.OutBounce);

fox.disableallbuttons(5);
fox.enablebutton(button1);
fox.playsound("zpop3");
}

void close(){
if(!showing)return;
showing=false;
g.selecteditem=-1;
tr.DOKill();
tr.DOLocalMoveY(ypos-5,.4f).SetEase(Ease.InQuart);
fox.enableallbuttons(5);
fox.playbuttonsfx();
}

}
