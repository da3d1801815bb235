/*
 * Animation-event relays for the dice: play clears all four dice highlights, marks diceh as -1,
 * and plays the roll sound. endroll hands control back to the controller.
 */
using UnityEngine;

public class roll : MonoBehaviour {
	public controler bbrain;
	public AudioSource au;
	public void endroll(){
		bbrain.endroll();
	}
	public void play(){
		for (int i=0;i<4;i++){
			bbrain.dicehilight[i].SetActive(false);
			bbrain.diceh[i] = -1;
		}

		au.Play();
	}
}
