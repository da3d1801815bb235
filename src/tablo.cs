/*
 * Drives the in-game scoreboard. reset lights one LED for each hand to play and shows the stake
 * and rake, while win recolors the LED of the current hand and advances control.roomname.nowhand.
 */
using UnityEngine;
using UnityEngine.UI;
public class tablo : MonoBehaviour {
	public GameObject[] leds;
	public Text moneytext;
	public Text comm;
	public Sprite[] le;
	public controler control;
	public void reset(int hand,int price,int commn)
	{
		// All five LEDs are reset to le[0] and hidden first. hand must not exceed the length of
		// leds.
		for(int i=0;i<5;i++)
		{
			leds[i].GetComponent<Image>().sprite=le[0];
			leds[i].SetActive(false);
		}
		for(int i=0;i<hand;i++)
		{
			leds[i].SetActive(true);
		}
		if(price>0)
		{
		moneytext.text=price+" T";
		comm.text="Rake:"+commn+"%";
		}else
		{
			moneytext.text="Tournument";
			comm.text=string.Empty;
		}
	}
	public void win(int i)
	{
		// Once nowhand reaches totalhand, further calls change nothing.
		if(control.roomname.nowhand<control.roomname.totalhand)
		{
			if(i==1)
			{
				leds[control.roomname.nowhand].GetComponent<Image>().sprite=le[2];	
			}else
			{
				leds[control.roomname.nowhand].GetComponent<Image>().sprite=le[1];
			}


			control.roomname.nowhand++;

		}
	}
	public void set(string history)
	{
	}
}
