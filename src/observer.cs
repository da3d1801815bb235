/*
 * Shows a spectator panel for a match between two players whose data sits in control.observerinfo.
 * set fills in the names and levels, switches canvases, resets Tablo and picks the pawn sprites
 * for board act. While control.observe is true, Update runs one shared countdown for whichever
 * player nowturn names. ChangeTurn restarts that countdown at 40 and swaps nowturn, and outgame
 * stops observing.
 */
using UnityEngine;
using System;
using UI=UnityEngine.UI;
public class observer : MonoBehaviour {
	public UI.Text [] username;
	public UI.Text [] level;
	public UI.Image [] timerImg;
	public UI.Text [] timerTxt;
	private controler control;
	public GameObject myCanvas;
	public tablo Tablo;
	public int activeboard;
	public UI.Image [] mohre;
	private string nowturn;
	public string[] UserName;
	public int price = 1000;
	public int comm = 10;
	public int hand = 1;
	/// <summary>
	/// Starts at -1, so no timer is drawn until the first ChangeTurn sets it to 40.
	/// </summary>
	private float timergamef = -1;
	private int seeNumber;
	public GameObject[] see;
	// Use this for initialization
	void Start () {
		// The controller is found by object name here, so set, Update and the others depend on
		// Start having run first.
		control = GameObject.Find("controler").GetComponent<controler>();

	}
	public void resetsee(){
		seeNumber = 0;
		see[1].GetComponent<UI.Text>().text = seeNumber.ToString();
	}
	public void addsee(){
		seeNumber ++;
		see[1].GetComponent<UI.Text>().text = seeNumber.ToString();
		see[0].GetComponent<Animation>().Play("seecolor");
	}
	public void decsee(){
		seeNumber --;
		if (seeNumber<0) {
			seeNumber = 0;
		}
		see[1].GetComponent<UI.Text>().text = seeNumber.ToString();
	}
	/// <summary>
	/// act is the board index used for newrandObserver, for the pawnspb/pawnspw sprites and later
	/// by outgame to stop that board's audio.
	/// </summary>
	public void set(int act){
		username [0].text = control.observerinfo.username1;
		username [1].text = control.observerinfo.username2;
		UserName[0] = control.observerinfo.username1;
		UserName[1] = control.observerinfo.username2;
		seeNumber = 0;
		see[1].GetComponent<UI.Text>().text = seeNumber.ToString();
		level [0].text = "LEVEL "+levelbandi(Convert.ToInt32( control.observerinfo.level1));
		level [1].text = "LEVEL "+levelbandi(Convert.ToInt32( control.observerinfo.level2));
		control.allledoff ();
		control.gpt[87].SetActive(false);
		control.canvases[7].SetActive(false);
		myCanvas.SetActive (true);
		Tablo.reset (hand, price, comm);
		activeboard = act;
		control.newrandObserver (activeboard);
		// mohre[0] follows username1's color. If color1 is neither "white" nor "black", the
		// sprites keep their previous values.
		if (control.observerinfo.color1 == "white") {
			mohre[0].sprite = control.pawnspb [activeboard];
			mohre[1].sprite = control.pawnspw [activeboard];
		}
		if (control.observerinfo.color1 == "black") {
			mohre[1].sprite = control.pawnspb [activeboard];
			mohre[0].sprite = control.pawnspw [activeboard];
		}

	}
	// Update is called once per frame
	void Update () {
		if (control.observe) {
			// Both players share timergamef, and it only counts down while nowturn equals one of
			// the two names.
			if (control.observerinfo.nowturn == UserName [0]) {
				timergamef -= Time.deltaTime;
				if(timergamef>0){
					// The fill is the fraction of the 40-second turn that is left, so 10 seconds
					// gives 0.25 and the label "10".
					timerImg[0].fillAmount = timergamef/40;
					timerTxt[0].text = Mathf.Floor(timergamef).ToString();
				}
				
			}
			if (control.observerinfo.nowturn == UserName [1]) {
				timergamef -= Time.deltaTime;
				if(timergamef>0){
					timerImg[1].fillAmount = timergamef/40;
					timerTxt[1].text = Mathf.Floor(timergamef).ToString();
				}
				
			}
		}


	}

	public void ChangeTurn (){
		timergamef = 40;
		if (control.observerinfo.nowturn == control.observerinfo.username1) {
			control.observerinfo.nowturn = control.observerinfo.username2;

		} else {
			control.observerinfo.nowturn = control.observerinfo.username1;
		}
	}
	public void outgame(){
		control.observe = false;
		myCanvas.SetActive (false);
		control.boardsaudio[activeboard].Stop();


	}
	/// <summary>
	/// Thresholds grow by 100·n: 100, 300, 600 and so on. For example, 250 passes 100 but not 300,
	/// which gives "2". A value of 100 or below gives "1". The loop stops once sum reaches 100000,
	/// so the result is capped at 45.
	/// </summary>
	public string levelbandi(int level){
		int nlevel = 1;
		int n = 1;
		int sum = 100;
		while(sum<100000){
			if(level>sum){
				nlevel++;
			}
			else{break;}
			n++;

			sum += 100 * n;
		}
		return nlevel.ToString();
	}
}
