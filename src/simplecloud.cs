using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class simplecloud:foxmovieclip {
bool uda=false;

void OnEnable(){StartCoroutine(cekout());}

IEnumerator cekout(){

if(!uda){
yield return null;//wait til xcamera ready
y=-1+fox.randomf(8)+fox.randomf(g.screenoffset);
fox.setpic(go,fox.getrandom(g.simplecloudtype,"simplecloudtype"));
if(fox.random(100)>50){
flipX=-flipX;
x+=fox.getwid(tr);
}
yield return null;
while(true){//wait until reaching reset point, ready to spawn for the next screen and reset
if(x<g.camxmax+3){
fox.make("simplecloud",g.camxmax+4+fox.randomf(2),0,tr.parent,"all");
uda=true;
break;
}
yield return null;
}//while
}//if

while(true){
yield return new WaitForSeconds(.5f);
if(x+wid+1<g.camxmin-1)die();
}
}//cekout

}
