/*
 * Shop coin counter that can count up one coin at a time.
 */
using UnityEngine;

public class shopcoins:foxmovieclip{
int cnow;
public TMPro.TextMeshPro txt;

/// <summary>
/// Storing value lets addonecoin continue from the last shown amount.
/// </summary>
public void setvalue(int value){txt.text="<sprite=2>"+value;cnow=value;}

public void addonecoin(){
cnow+=1;
setvalue(cnow);
fox.playsound("ztink");
}

}
