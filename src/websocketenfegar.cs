using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.WebSockets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The crash-game client: a second websocket (to the crash-game server) whose messages go to geteventdata.getdata2,
/// which sets the round state here. Update runs the multiplier and the countdown between rounds, and keeps the
/// connection alive with a beep every 5 seconds once logged in.
/// </summary>
public class websocketenfegar : websocket {
	// "wait" (logged in, before a round), "pregame" (betting time) or "ingame" (multiplier rising).
	public string status = "wait";
	// The current round's gamenumber.
	public string turn = string.Empty;
	public bool pregame;
	public bool ingame;
	// Seconds since the round started, and seconds left before the next one.
	public float intime;
	public float pretime;
	// True once logged in: the beeps run, and a new connection asks to continue the round.
	public bool beep;
	// Set to 3 by geteventdata when a round ends (not read here).
	public int cl;
	public int maxbet;
	public int minbet;
	// My bet in this round and the multiplier I stopped at ("-" = none).
	public string[] stopbetnow = new string[] { "-", "-" };
	// The auto-bet switch, my last bet and my chips.
	public bool auto;
	public int lastbet;
	public int money;

	public GameObject betbtn;
	// board[0] the round view, board[1] the between-rounds view, board[2] the chart line.
	public GameObject[] board = new GameObject[3];
	public GameObject siah;
	public GameObject disconnect;
	public GameObject mothergraph;
	public Color[] color = new Color[1];
	public Text chip;
	public Text[] number = new Text[1];
	public Text[] txt = new Text[2];
	public Text totalplayer;
	public Text winplayer;
	public Text usernamelabel;
	public Text[] players;
	public Text[] history;
	public Text[] chatlines;

	controler control;
	List<string> playername = new List<string>();
	List<string> playerbet = new List<string>();
	List<string> playerstop = new List<string>();
	float beeptimer;
	float silence;

	void OnEnable () {
		if (!string.IsNullOrEmpty(websaddress) && (socket == null || socket.State != WebSocketState.Open)) {
			connection();
		}
	}
	protected override void Update () {
		base.Update();
		if (status == "ingame") {
			intime += Time.deltaTime;
			number[0].text = multiplier().ToString("0.00", CultureInfo.InvariantCulture) + "x";
		}
		if (pregame) {
			pretime -= Time.deltaTime;
			if (pretime < 0) {
				pretime = 0;
			}
			txt[1].gameObject.SetActive(true);
			txt[1].text = "next round in " + ((int)Math.Ceiling(pretime)).ToString();
			// Betting is open until I have a bet in the next round.
			betbtn.GetComponent<Button>().interactable = stopbetnow[0] == "-";
		}
		if (beep) {
			beeptimer += Time.deltaTime;
			silence += Time.deltaTime;
			if (beeptimer >= 5) {
				beeptimer = 0;
				SendData("{'key':'beep','username':'" + myname() + "'}");
			}
			if (silence > 15) {
				disconnect.SetActive(true);
			}
		}
	}
	protected override void deliver(string s){
		GameObject.Find("controler").GetComponent<geteventdata>().getdata2(s);
	}
	// The multiplier of the running round: 1.00 at the start, growing 7% a second.
	public float multiplier(){
		return (float)Math.Pow(1.07, intime);
	}
	string myname(){
		if (control == null) {
			control = GameObject.Find("controler").GetComponent<controler>();
		}
		return control.username.username;
	}
	int toint(string s){
		double d;
		if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
			return (int)Math.Floor(d);
		}
		return 0;
	}
	public void beepenf(){
		silence = 0;
		disconnect.SetActive(false);
	}
	public void cont(){
		SendData("{'key':'continue','username':'" + myname() + "','gamenumber':'" + turn + "'}");
	}
	public void startgame(){
		stopbetnow[0] = "-";
		stopbetnow[1] = "-";
		intime = 0;
		pregame = false;
		ingame = false;
		beeptimer = 0;
		silence = 0;
		clearplayers();
		number[0].text = "1.00x";
		mothergraph.GetComponent<StreamingGraph>().delete();
	}
	public void finishgame(){
		clearplayers();
		totalplayer.text = "0";
		winplayer.text = "0";
		betbtn.GetComponent<Button>().interactable = true;
	}
	void clearplayers(){
		playername.Clear();
		playerbet.Clear();
		playerstop.Clear();
		showplayers();
	}
	void showplayers(){
		int i;
		int won = 0;
		for (i = 0; i < playername.Count; i++) {
			if (playerstop[i] != "-") {
				won++;
			}
		}
		for (i = 0; i < players.Length; i++) {
			if (i >= playername.Count) {
				players[i].text = string.Empty;
			} else if (playerstop[i] == "-") {
				players[i].text = playername[i] + "  " + playerbet[i];
			} else {
				players[i].text = playername[i] + "  " + playerbet[i] + "  @ " + playerstop[i];
			}
		}
		totalplayer.text = playername.Count.ToString();
		winplayer.text = won.ToString();
	}
	void addplayer(string user, string bet){
		int i = playername.IndexOf(user);
		if (i < 0) {
			playername.Add(user);
			playerbet.Add(bet);
			playerstop.Add("-");
		} else {
			playerbet[i] = bet;
		}
		showplayers();
	}
	void stopplayer(string user, string value){
		int i = playername.IndexOf(user);
		if (i >= 0) {
			playerstop[i] = value;
		}
		showplayers();
	}
	public void set_money(string m){
		money = toint(m);
		chip.text = money.ToString();
	}
	public void newplayer(string user, string bet){
		stopbetnow[0] = bet;
		lastbet = toint(bet);
		set_money((money - lastbet).ToString());
		betbtn.GetComponent<Button>().interactable = false;
		addplayer(user, bet);
	}
	public void newplayer2(string user, string bet){
		addplayer(user, bet);
	}
	public void stopbet(string user, string value){
		string bet = stopbetnow[0];
		int i = playername.IndexOf(user);
		if (bet == "-" && i >= 0) {
			bet = playerbet[i];
		}
		decimal b;
		decimal v;
		int won = 0;
		if (decimal.TryParse(bet, NumberStyles.Float, CultureInfo.InvariantCulture, out b) && decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) {
			won = (int)Math.Floor(b * v);
		}
		stopbetnow[1] = value;
		set_money((money + won).ToString());
		siah.SetActive(false);
		txt[1].text = "you won " + won.ToString();
		txt[1].gameObject.SetActive(true);
		stopplayer(user, value);
	}
	public void stopbet2(string user, string value){
		stopplayer(user, value);
	}
	public void newhistory(string crashvalue, string mybet, string mystop){
		int i;
		string line = crashvalue + "x";
		if (mybet != "-") {
			line = crashvalue + "x  bet " + mybet + "  stop " + mystop;
		}
		for (i = history.Length - 1; i > 0; i--) {
			history[i].text = history[i - 1].text;
		}
		if (history.Length > 0) {
			history[0].text = line;
		}
	}
	public void newchat(string user, string message){
		int i;
		for (i = 0; i < chatlines.Length - 1; i++) {
			chatlines[i].text = chatlines[i + 1].text;
		}
		if (chatlines.Length > 0) {
			chatlines[chatlines.Length - 1].text = user + ": " + message;
		}
	}
	public void sendchat(string text){
		SendData("{'key':'newchat','username':'" + myname() + "','message':'" + text + "'}");
	}
	public IEnumerator autobet(){
		yield return new WaitForSeconds(1);
		if (auto && stopbetnow[0] == "-" && lastbet > 0 && lastbet >= minbet && lastbet <= maxbet && lastbet <= money) {
			SendData("{'key':'setbet','username':'" + myname() + "','bet':'" + lastbet.ToString() + "'}");
		}
	}
}
