/*
 * Shows skor followed by a small spacer and sprite 1.
 */
using UnityEngine;

public class popscore:popmessage{
public float skor=100;

public override void started(){
tmp.text=skor+"<size=0.1> </size><sprite=1>";
}

}
