/*
 * Popmessage variant that fills its text from a fixed hint chosen by idx.
 */
using UnityEngine;

public class pophint:popmessage{
public int idx;


public override void setall(){

// An idx other than 1, 2 or 3 leaves the text unchanged.
if(idx==1)tmp.text="Tap enemies to attack";
if(idx==2)tmp.text="Hit multiple enemies to earn combos.";
if(idx==3)tmp.text="Don't let them get past you.\nEvery miss will cost you energy.";

txt.SetActive(true);
}//setall

}
