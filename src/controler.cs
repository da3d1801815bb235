using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hub of the game, on the GameObject named "controler" beside geteventdata and setobj. It holds the scene's objects
/// and the session, plays the board (rows[0..23] the points, rows[24] black's bar, rows[25] white's bar; white moves up,
/// black down) and sends the requests and messages whose answers geteventdata handles.
/// </summary>
public class controler : MonoBehaviour {
	public webform weber;
	public webform webb;
	public websocket webs;
	public websocketenfegar enfegar;

	public GameObject[] gpt;
	public GameObject[] canvases;
	public InputField[] inputf;
	public InputField[] bank;
	public InputField[] cards;
	public GameObject[] ticketbox;
	public Text[] honors;
	public Text[] myusername;
	public Text[] labelotherusername;
	public GameObject[] mymoney, mylevel, mywin, myplay, myemail, myphone, otherlevel;
	public avatarobj[] myavatar, otheravatar;
	public medal[] medals;
	public emoji[] listemoji;
	public GameObject[] wifi;
	public GameObject[] boxtm;
	public AudioSource[] audiob;
	public AudioSource[] boardsaudio;
	public Sprite[] pawnspw, pawnspb;
	public Color[] mycolor;
	public GameObject nowbtn, rollbutton, waitingrowgame, waitingtransection;
	public GameObject samplecart, samplecashout, sampleinvite, samplejudgment, samplelistticket, samplerake, samplerowgame, samplerowobserve, sampletransection, sampletransfer;
	public Image timer1, timer2, timergame;
	public Text timertext;
	public float timergamef;

	public capcha[] Cap;
	public setobj setobj;
	public lang lang;
	public alarm alarm;
	public adds addboard;
	public poyan Poyan;
	public roulette Roulette;
	public tournoment tm;
	public tablo tablob;
	public observer observerControl;
	public waitroom wr;
	public hokmdice hkm;
	public numbertogoal goal;
	public roombox[] roomBox;
	public roombox lastroombox;
	public rowgame nowroom;

	public row[] rows;
	public GameObject deadrowwhite, deadrowblack;
	// where borne-off checkers park: [0] white, [1] black; outrow[1] shows my borne-off checkers, outrow[0] the opponent's
	public GameObject[] firstposition;
	public GameObject[] outrow;
	public GameObject[] leds;
	// this turn's moves, from and to of each: [2m] and [2m+1]
	public GameObject[] row_history, dead_history;
	public GameObject forbiddenpawn;
	public GameObject row1;
	public GameObject[] changerdice;
	public GameObject[] dice, dicem, mydice, mydicem, dicehilight;
	public Sprite[] diceA;
	// [0],[1] the dice, [2],[3] the repeats of a double; 0 is used
	public int[] dicenumber = new int[4];
	public int[] tempdicenumber = new int[2];
	public int[] dice_hi = new int[2];
	public int[] otherdice = new int[2];
	public int[] diceh = new int[4];
	public bool maxd, dicecontrol, busymove, inchangehand;
	// the side the board is laid out for
	public string boardcontrol = "white";
	public int activeboard;

	public userinfo username = new userinfo();
	public userinfo otherusername = new userinfo();
	public roominfo roomname = new roominfo();
	public mapinfo observerinfo = new mapinfo();
	public string myturn = string.Empty;
	public string nowturn = string.Empty;
	public bool ingame, observe, insearch, incasino, poyancontrol;
	public int myidcommand, otheridcommand;
	public int outroulette;
	public List<string> guest = new List<string>();
	public Dictionary<string, string> avatarme = new Dictionary<string, string>();
	public string avatarstring, invitelink, iplocation, capcha, nowticket, filmurl;
	public string code, code3, codex, ramz, downloadlink, guidsite, hashsite;
	public bool cansend, checkgamerow, checkhonors, checkrake, checktransection, informationcontrol, verify, visablecontrol, oksendme;
	public int bankcontrol, beepcontrol, controlsendeventwin, opentm, sendmovecontrol, timerec;
	public float oksendtimeme;
	public float[] todaycurrency = new float[1];

	string typegame = string.Empty;
	string jsondot = string.Empty;
	string lastsend = string.Empty;
	bool showing;
	int tmmoney;
	List<int> slicefrom = new List<int>();
	List<int> sliceto = new List<int>();

	void Start () {
		weber.add("version", getversion());
		weber.webconnect("information");
	}

	void Update () {
		// my last move goes again until the opponent's ok comes
		if (oksendme && lastsend != string.Empty) {
			oksendtimeme += Time.deltaTime;
			if (oksendtimeme > 5) {
				oksendtimeme = 0;
				webs.SendData(lastsend);
			}
		}
		if (ingame && timergame != null && timergamef > 0) {
			timergamef -= Time.deltaTime;
			timergame.fillAmount = timergamef / 40;
			timertext.text = Mathf.Floor(timergamef).ToString();
		}
		if (otherusername.timebankcontrol) {
			otherusername.timebank -= Time.deltaTime;
			if (otherusername.timebank <= 0) {
				otherusername.timebankcontrol = false;
				nowcheck();
			}
		}
	}

	public string getversion(){
		return "1.0";
	}
	public string gettypegame(){
		return typegame;
	}
	public void cleartypegame(){
		typegame = string.Empty;
	}
	public void setlog(string s){
		Debug.Log("log: " + s);
	}
	public void set_now(rowgame r){
		nowroom = r;
	}
	public void set_representation(string s){
		PlayerPrefs.SetString("representation", s);
	}

	/// <summary>
	/// Shows message n of the alarm list in the chosen language (PlayerPrefs lang: 0 Persian, 1 English).
	/// </summary>
	public void alarms(int n){
		if (PlayerPrefs.GetInt("lang") == 1) {
			alarm.alarmon(lang.list_errorEN[n]);
		} else {
			alarm.alarmon(lang.list_errorFA[n]);
		}
	}
	public void alarmss(string s){
		alarm.alarmon(s);
	}

	/// <summary>
	/// Collects 'key':'value' pairs for the next websocket message; dot puts the comma before the pair.
	/// </summary>
	public void addjsondot(string key, string value, bool dot){
		if (dot) {
			jsondot += ",";
		}
		jsondot += "'" + key + "':'" + value + "'";
	}
	string jsonmessage(string key){
		string s = "{'key':'" + key + "'" + jsondot + "}";
		jsondot = string.Empty;
		return s;
	}
	public void sendevent(string key){
		webs.SendData(jsonmessage(key));
	}
	void credentials(){
		weber.add("username", username.username);
		weber.add("password", username.password);
	}

	public void connection(){
		webs.connection();
	}
	public void loginenfegar(){
		enfegar.SendData("{'key':'loginenfegar','username':'" + username.username + "','password':'" + username.password + "'}");
	}
	public void getboards(){
		credentials();
		weber.webconnect("listboards");
	}
	public void checkwaitingroomb(){
		credentials();
		weber.webconnect("readyroom");
	}
	// the waiting rooms are asked again whenever the menu comes back (the boards come once, at sign-in)
	public void dore(int n){
		if (username.username != null) {
			checkwaitingroomb();
		}
	}
	public void listchat(string ticket){
		credentials();
		weber.add("ticket", ticket);
		weber.webconnect("listchat");
	}
	public void listtransfer(){
		credentials();
		weber.webconnect("listtransfer");
	}
	public void wheelroulette(string data, int gamenumber){
		credentials();
		weber.add("data", data);
		weber.add("gamenumber", gamenumber.ToString());
		weber.webconnect("wheelroulette");
	}
	public void finishroulette(int gamenumber){
		credentials();
		weber.add("money", username.money.ToString());
		weber.add("gamenumber", gamenumber.ToString());
		weber.webconnect("finishroulette");
	}
	public void levelbandi(){
		for (int i = 0; i < mylevel.Length; i++) {
			mylevel[i].GetComponent<Text>().text = "LEVEL " + observerControl.levelbandi(username.level);
		}
	}
	public void levelbandiother(){
		for (int i = 0; i < otherlevel.Length; i++) {
			otherlevel[i].GetComponent<Text>().text = "LEVEL " + observerControl.levelbandi(otherusername.level);
		}
	}
	public void sendemoji(string num){
		addjsondot("username", username.username, true);
		addjsondot("otherusername", otherusername.username, true);
		addjsondot("num", num, true);
		sendevent("emoji");
	}

	// connection state: wifi[0] shows that my link is down
	void mylink(){
		wifi[0].SetActive(username.dis1 || username.dis2);
	}
	public void _dis1(){
		username.dis1 = false;
		mylink();
	}
	public void _dis2(){
		username.dis2 = false;
		mylink();
	}
	public void _otherdis(){
		bool gone = otherusername.dis1 || otherusername.dis2;
		gpt[55].SetActive(gone);
		otherusername.timebankcontrol = gone;
	}
	public void checkharifconnect(){
		credentials();
		weber.add("other", otherusername.username);
		weber.add("gamenumber", roomname.gamenumber.ToString());
		weber.webconnect("checkifuser2");
	}
	/// <summary>
	/// n 1: the opponent is away; the panel shows and the opponent's time bank runs down (then nowcheck).
	/// </summary>
	public void disconnectalarm(int n){
		if (n == 1) {
			otherusername.timebankcontrol = true;
			gpt[55].SetActive(true);
		}
	}
	public void nowcheck(){
		sendeventwin(myturn);
	}
	// after a reconnect the turn clock starts again: 0 mine, 1 the opponent's
	public void timerreconnect(int n){
		timergame = n == 0 ? timer1 : timer2;
		timertext = gpt[n == 0 ? 12 : 13].GetComponent<Text>();
		timergamef = 39;
	}

	// rooms
	void price(roombox box){
		lastroombox = box;
		roomname.money = box.price.ToString();
		roomname.comm = box.comm;
		roomname.totalhand = box.hand;
		typegame = "game";
	}
	void join(roombox box, string room){
		price(box);
		insearch = true;
		setobj.setotherusername("Searching...");
		credentials();
		weber.add("money", roomname.money);
		weber.add("hand", box.hand.ToString());
		weber.add("room", room);
		weber.webconnect("joinroom");
	}
	public void checkroom(roombox box){
		join(box, string.Empty);
	}
	// a room named after me, for the friend I invite
	public void checkroomf1(roombox box, string room){
		join(box, room);
	}
	// joins the room of its master (the room is named after the player who waits in it)
	public void checkroomf2(roombox box, string room){
		price(box);
		send_data_player2(room);
	}
	public void checkmoneygamewaiting(int money){
		credentials();
		weber.add("money", money.ToString());
		weber.webconnect("checkmoneygamewaiting");
	}
	/// <summary>
	/// Tells the room's master that I joined: I play black and white rolls first.
	/// </summary>
	public void send_data_player2(string master){
		roomname.name = master;
		myturn = "black";
		nowturn = "white";
		addjsondot("master", master, true);
		addjsondot("username", username.username, true);
		addjsondot("turn", myturn, true);
		addjsondot("nowturn", nowturn, true);
		addjsondot("roomname", master, true);
		addjsondot("hash", roomname.hash, true);
		sendevent("newplayer2");
	}
	// the master's game is made: the joiner learns who I am and makes its side
	public void newplayer1(){
		addjsondot("master", otherusername.username, true);
		addjsondot("username", username.username, true);
		addjsondot("level", username.level.ToString(), true);
		addjsondot("avatar", username.avatar, true);
		addjsondot("gamenumber", roomname.gamenumber.ToString(), true);
		addjsondot("hash", roomname.hash, true);
		sendevent("newplayer1");
	}
	public void leftroom(){
		credentials();
		weber.add("room", roomname.name);
		weber.webconnect("leftroom");
		insearch = false;
		roomname.name = string.Empty;
		gpt[2].SetActive(false);
		gpt[1].SetActive(false);
		canvases[1].SetActive(true);
	}

	// tournament: the players are those of the Photon room
	public void checktm(int money){
		tmmoney = money;
		typegame = "tm";
		roomname.money = "0";
		roomname.comm = 0;
		roomname.totalhand = 1;
		PhotonNetwork.playerName = username.username;
		PhotonNetwork.JoinOrCreateRoom("tm" + money);
		canvases[1].SetActive(false);
		canvases[4].SetActive(true);
	}
	public void start_tm(int rand){
		tm.start(tmmoney);
		tm.lottery(PhotonNetwork.playerList, rand);
	}
	public void starttmm(){
		credentials();
		weber.add("money", tmmoney.ToString());
		weber.webconnect("starttmm");
	}
	public void sendeventchampion(string other, string award){
		credentials();
		weber.add("other", other);
		weber.add("money", award);
		weber.webconnect("champion");
	}
	public void finishtm(){
		typegame = string.Empty;
		tm.rand = 0;
		PhotonNetwork.LeaveRoom();
		canvases[4].SetActive(false);
		canvases[1].SetActive(true);
	}

	// spectating
	public void join_room_observe(string room){
		observe = true;
		roomname.name = room;
		addjsondot("username", username.username, true);
		addjsondot("room", room, true);
		sendevent("newobserve");
	}
	public void OutObserve(){
		addjsondot("username", username.username, true);
		addjsondot("room", roomname.name, true);
		sendevent("outobserv");
		observerControl.outgame();
		gpt[87].SetActive(true);
		canvases[7].SetActive(true);
	}
	/// <summary>
	/// Sends the board to a new spectator: 28 color*count entries joined by $ (24 points, black's bar, white's bar,
	/// black's and white's borne-off checkers) and who plays.
	/// </summary>
	public void sendmap(string observer){
		string map = string.Empty;
		for (int i = 0; i < 26; i++) {
			map += rows[i].nowcolor() + "*" + rows[i].nownumberpawn() + "$";
		}
		map += "black*" + off("black").nownumberpawn() + "$white*" + off("white").nownumberpawn();
		addjsondot("username", observer, true);
		addjsondot("username1", username.username, true);
		addjsondot("username2", otherusername.username, true);
		addjsondot("level1", username.level.ToString(), true);
		addjsondot("level2", otherusername.level.ToString(), true);
		addjsondot("color1", myturn, true);
		addjsondot("activeboard", activeboard.ToString(), true);
		addjsondot("map", map, true);
		sendevent("map");
	}
	// act: the board's look for a new spectator; -1: a new hand on the watched board
	public void newrandObserver(int act){
		if (act < 0) {
			startposition();
			return;
		}
		for (int i = 0; i < 15; i++) {
			GameObject.Find("w-pawn (" + i + ")").GetComponent<SpriteRenderer>().sprite = pawnspw[act];
			GameObject.Find("b-pawn (" + i + ")").GetComponent<SpriteRenderer>().sprite = pawnspb[act];
		}
		boardsaudio[act].Play();
	}
	public void newhandObserve(){
		clearslice();
		allledoff();
		hidedice();
	}

	// the board
	string other(string color){
		return color == "white" ? "black" : "white";
	}
	row bar(string color){
		return (color == "white" ? deadrowwhite : deadrowblack).GetComponent<row>();
	}
	row off(string color){
		return firstposition[color == "white" ? 0 : 1].GetComponent<row>();
	}
	bool home(int i, string color){
		return color == "white" ? i > 17 : i < 6;
	}
	bool allhome(string color){
		if (bar(color).nownumberpawn() > 0) {
			return false;
		}
		for (int i = 0; i < 24; i++) {
			if (!home(i, color) && rows[i].nowcolor() == color && rows[i].nownumberpawn() > 0) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Where my top checker on src goes with die, or null when it may not: checkers on the bar enter first, a point with two or
	/// more of the opponent's is closed, and bearing off needs all checkers home (a higher die only from the farthest one).
	/// </summary>
	row target(row src, int die){
		if (die < 1 || src.nownumberpawn() == 0 || src.nowcolor() != myturn) {
			return null;
		}
		if (bar(myturn).nownumberpawn() > 0 && src != bar(myturn)) {
			return null;
		}
		int to = myturn == "white" ? src.number + die : src.number - die;
		if (to > 0 && to < 25) {
			row dst = rows[to - 1];
			if (dst.nownumberpawn() > 1 && dst.nowcolor() != myturn) {
				return null;
			}
			return dst;
		}
		if (!allhome(myturn)) {
			return null;
		}
		if (to != 0 && to != 25) {
			for (int i = 0; i < 24; i++) {
				bool farther = myturn == "white" ? i + 1 < src.number : i + 1 > src.number;
				if (farther && rows[i].nowcolor() == myturn && rows[i].nownumberpawn() > 0) {
					return null;
				}
			}
		}
		return off(myturn);
	}
	// the different dice my top checker on src can be moved with
	int movesfrom(row src){
		int n = 0;
		for (int d = 0; d < 4; d++) {
			bool seen = false;
			for (int e = 0; e < d; e++) {
				seen |= dicenumber[e] == dicenumber[d];
			}
			if (!seen && target(src, dicenumber[d]) != null) {
				n++;
			}
		}
		return n;
	}
	// lights the points I can move from; false when no checker can move
	bool lights(){
		bool any = movesfrom(bar(myturn)) > 0;
		for (int i = 0; i < 24; i++) {
			leds[i].SetActive(movesfrom(rows[i]) > 0);
			any |= leds[i].active;
		}
		return any;
	}
	void movepawn(row src, row dst){
		GameObject p = src.lastpawn();
		src.moveout(p.transform.position);
		dst.movein(p);
		p.transform.position = dst.lastslice().transform.position;
	}
	public void allledoff(){
		for (int i = 0; i < leds.Length; i++) {
			leds[i].SetActive(false);
		}
	}
	public int numberdice_exist(){
		int n = 0;
		for (int d = 0; d < 4; d++) {
			if (dicenumber[d] > 0) {
				n++;
			}
		}
		return n;
	}
	public int maxdice(){
		int m = 0;
		for (int d = 0; d < 4; d++) {
			if (dicenumber[d] > m) {
				m = dicenumber[d];
			}
		}
		return m;
	}
	public int mindice(){
		int m = 0;
		for (int d = 0; d < 4; d++) {
			if (dicenumber[d] > 0 && (m == 0 || dicenumber[d] < m)) {
				m = dicenumber[d];
			}
		}
		return m;
	}
	public int number_row_can_move(int number){
		return movesfrom(number == 0 ? rows[25] : number == 25 ? rows[24] : rows[number - 1]);
	}

	/// <summary>
	/// Moves my top checker on r with die if the rules let it (a lone opposing checker is hit to the bar), uses the die, and
	/// sends the turn when the dice are used up or nothing more can move. Returns whether it moved.
	/// </summary>
	public bool clickrow(GameObject r, int die){
		if (!ingame || observe || nowturn != myturn) {
			return false;
		}
		row src = r.GetComponent<row>();
		row dst = target(src, die);
		if (dst == null) {
			return false;
		}
		movepawn(src, dst);
		if (dst == off(myturn)) {
			outrow[1].GetComponent<row>().showlast();
		}
		int m = 0;
		while (row_history[2 * m] != null) {
			m++;
		}
		row_history[2 * m] = r;
		row_history[2 * m + 1] = dst.gameObject;
		for (int d = 3; d >= 0; d--) {
			if (dicenumber[d] == die) {
				dicenumber[d] = 0;
				break;
			}
		}
		goal.calculate();
		allledoff();
		if (off(myturn).nownumberpawn() == 15 || numberdice_exist() == 0 || !lights()) {
			sendmove();
		}
		return true;
	}
	// a click on my tray bears off the checker that a die takes off, the higher die first
	public void clickrowout(GameObject o){
		if (o != outrow[1]) {
			return;
		}
		int[] order = { maxdice(), mindice() };
		for (int d = 0; d < 2; d++) {
			for (int i = 0; i < 24; i++) {
				if (target(rows[i], order[d]) == off(myturn)) {
					clickrow(rows[i].gameObject, order[d]);
					return;
				}
			}
		}
	}
	// the long press chose the die for row1
	public void clickdicemove(int die){
		if (row1 != null) {
			clickrow(row1, die);
		}
		changerdice[0].SetActive(false);
		row1 = null;
	}
	// row index of a move's end for the move message: -1 for the bar (from) or off the board (to)
	string index(GameObject g){
		int n = g.GetComponent<row>().number;
		return n < 1 || n > 24 ? "-1" : (n - 1).ToString();
	}
	/// <summary>
	/// Sends this turn's moves (four from/to pairs, -100 for an unused one) with a new id, and gives the turn away.
	/// </summary>
	void sendmove(){
		allledoff();
		myidcommand++;
		addjsondot("username", username.username, true);
		addjsondot("id", myidcommand.ToString(), true);
		for (int m = 0; m < 4; m++) {
			bool made = row_history[2 * m] != null;
			addjsondot("col" + (2 * m + 1), made ? index(row_history[2 * m]) : "-100", true);
			addjsondot("col" + (2 * m + 2), made ? index(row_history[2 * m + 1]) : "-100", true);
		}
		addjsondot("dice1", dice_hi[0].ToString(), true);
		addjsondot("dice2", dice_hi[1].ToString(), true);
		lastsend = jsonmessage("move");
		webs.SendData(lastsend);
		for (int d = 0; d < 4; d++) {
			dicenumber[d] = 0;
		}
		nowturn = other(myturn);
		dicecontrol = true;
		wifi[1].SetActive(true);
		wifi[2].SetActive(true);
		if (off(myturn).nownumberpawn() == 15) {
			sendeventwin(myturn);
		}
	}
	public void clearlastsend(){
		for (int i = 0; i < row_history.Length; i++) {
			row_history[i] = null;
		}
		for (int i = 0; i < dead_history.Length; i++) {
			dead_history[i] = null;
		}
	}
	public void reciveok(){
		oksendme = false;
		lastsend = string.Empty;
	}

	// the opponent's moves: setslice queues them (rows numbered from 1, from 26 the bar, to 25 off), moveothers plays them
	public void setslice(int to, int from){
		sliceto.Add(to);
		slicefrom.Add(from);
	}
	public void clearslice(){
		sliceto.Clear();
		slicefrom.Clear();
	}
	public IEnumerator moveothers(int n){
		string color = observe ? (observerinfo.nowturn == observerinfo.username1 ? observerinfo.color1 : observerinfo.color2) : other(myturn);
		busymove = true;
		for (int i = 0; i < n && i < sliceto.Count; i++) {
			yield return new WaitForSeconds(0.5f);
			bool isoff = sliceto[i] == 25;
			movepawn(slicefrom[i] == 26 ? bar(color) : rows[slicefrom[i] - 1], isoff ? off(color) : rows[sliceto[i] - 1]);
			if (isoff) {
				outrow[color == myturn ? 1 : 0].GetComponent<row>().showlast();
			}
		}
		clearslice();
		busymove = false;
		goal.calculate();
		// the opponent took the hand: it starts the next one
		if (!observe && off(color).nownumberpawn() == 15) {
			nowturn = color;
			StartCoroutine(newrnadwait());
		}
	}
	// the roll button comes back once the opponent's moves are shown
	public IEnumerator showroll(int n){
		yield return new WaitForSeconds(0.5f * (n + 1));
		if (ingame && !inchangehand && nowturn == myturn) {
			rollbutton.SetActive(true);
		}
	}

	// dice
	public void getdice(int n){
		credentials();
		weber.add("gamenumber", roomname.gamenumber.ToString());
		weber.webconnect("getdice");
		if (n == 1) {
			rollbutton.SetActive(false);
			for (int i = 0; i < 2; i++) {
				mydicem[i].GetComponent<SpriteRenderer>().enabled = false;
				mydice[i].GetComponent<SpriteRenderer>().enabled = true;
				mydice[i].GetComponent<Animator>().enabled = true;
				mydice[i].GetComponent<Animator>().Play(0);
			}
		}
	}
	/// <summary>
	/// A dice animation ended: the opponent's dice stay shown; mine are shown once the server's numbers are in and, in my
	/// game, become the dice to play.
	/// </summary>
	public void endroll(){
		if (dice[0].GetComponent<SpriteRenderer>().enabled) {
			for (int i = 0; i < 2; i++) {
				dice[i].GetComponent<SpriteRenderer>().enabled = false;
				dicem[i].GetComponent<SpriteRenderer>().sprite = diceA[otherdice[i] - 1];
				dicem[i].GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		if (mydice[0].GetComponent<SpriteRenderer>().enabled && !showing) {
			StartCoroutine(showdice());
		}
	}
	IEnumerator showdice(){
		showing = true;
		while (tempdicenumber[0] == 0) {
			yield return null;
		}
		for (int i = 0; i < 2; i++) {
			mydice[i].GetComponent<SpriteRenderer>().enabled = false;
			mydicem[i].GetComponent<SpriteRenderer>().sprite = diceA[tempdicenumber[i] - 1];
			mydicem[i].GetComponent<SpriteRenderer>().enabled = true;
		}
		if (!observe) {
			dicenumber[0] = tempdicenumber[0];
			dicenumber[1] = tempdicenumber[1];
			dicenumber[2] = dicenumber[0] == dicenumber[1] ? dicenumber[0] : 0;
			dicenumber[3] = dicenumber[2];
			maxd = dicenumber[0] >= dicenumber[1];
			addjsondot("username", username.username, true);
			addjsondot("id", (myidcommand + 1).ToString(), true);
			addjsondot("col1", dicenumber[0].ToString(), true);
			addjsondot("col2", dicenumber[1].ToString(), true);
			sendevent("dice");
			if (!lights()) {
				sendmove();
			}
		}
		tempdicenumber[0] = 0;
		tempdicenumber[1] = 0;
		showing = false;
	}
	void hidedice(){
		for (int i = 0; i < 2; i++) {
			dice[i].GetComponent<SpriteRenderer>().enabled = false;
			dicem[i].GetComponent<SpriteRenderer>().enabled = false;
			mydice[i].GetComponent<SpriteRenderer>().enabled = false;
			mydicem[i].GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	public void changedicenorafkan(){
		Poyan.led[0].enabled = nowturn == myturn;
		Poyan.led[1].enabled = nowturn != myturn;
	}
	// flips the board for the other side: point i changes place with point 23-i
	public void changerows(){
		for (int i = 0; i < 12; i++) {
			Vector3 p = rows[i].transform.position;
			rows[i].transform.position = rows[23 - i].transform.position;
			rows[23 - i].transform.position = p;
		}
		for (int i = 0; i < 24; i++) {
			for (int k = 0; k < 15; k++) {
				if (rows[i].nowpawn[k] != null) {
					rows[i].nowpawn[k].transform.position = rows[i].slice[k].transform.position;
				}
			}
		}
	}

	// hands and games
	void startposition(){
		for (int i = 0; i < 26; i++) {
			rows[i].startb(0, 0, string.Empty);
		}
		for (int i = 0; i < 2; i++) {
			firstposition[i].GetComponent<row>().startb(0, 0, string.Empty);
			outrow[i].GetComponent<row>().emptyslice();
		}
		rows[0].startb(2, 0, "white");
		rows[11].startb(5, 2, "white");
		rows[16].startb(3, 7, "white");
		rows[18].startb(5, 10, "white");
		rows[23].startb(2, 0, "black");
		rows[12].startb(5, 2, "black");
		rows[7].startb(3, 7, "black");
		rows[5].startb(5, 10, "black");
		clearslice();
		allledoff();
		hidedice();
	}
	/// <summary>
	/// A new hand from the start position; n 1 also starts the match (hands, rake, time banks, the game screen).
	/// </summary>
	public void newrand(int n){
		if (myturn != boardcontrol) {
			changerows();
			boardcontrol = myturn;
		}
		startposition();
		clearlastsend();
		for (int d = 0; d < 4; d++) {
			dicenumber[d] = 0;
		}
		forbiddenpawn = null;
		ingame = true;
		inchangehand = false;
		if (n == 1) {
			roomname.nowhand = 0;
			roomname.mywinhand = 0;
			roomname.otherwinhand = 0;
			tablob.reset(roomname.totalhand, System.Convert.ToInt32(roomname.money), roomname.comm);
			username.timebank = timerec;
			otherusername.timebank = timerec;
			insearch = false;
			gpt[2].SetActive(false);
			gpt[1].SetActive(true);
			canvases[1].SetActive(false);
		}
		goal.newrand();
		rollbutton.SetActive(nowturn == myturn);
		timerreconnect(nowturn == myturn ? 0 : 1);
	}
	public IEnumerator newrnadwait(){
		inchangehand = true;
		yield return new WaitForSeconds(3);
		if (ingame) {
			newrand(0);
		}
	}
	public void finishgame(){
		ingame = false;
		insearch = false;
		reciveok();
		rollbutton.SetActive(false);
		for (int d = 0; d < 4; d++) {
			dicenumber[d] = 0;
		}
		hidedice();
		allledoff();
		wifi[1].SetActive(false);
		wifi[2].SetActive(false);
		otherusername.timebankcontrol = false;
	}
	/// <summary>
	/// Asks the server whether my side has won the hand (answer 2) or the game (answer 1).
	/// </summary>
	public void sendeventwin(string color){
		credentials();
		weber.add("gamenumber", roomname.gamenumber.ToString());
		weber.add("color", color);
		weber.add("hand", roomname.nowhand.ToString());
		weber.add("winhand", roomname.mywinhand.ToString());
		weber.webconnect("checkwin");
	}
	// mars: the loser has borne off none
	void winmessage(string key, string color){
		addjsondot("username", username.username, true);
		addjsondot("color", color, true);
		addjsondot("mars", off(other(color)).nownumberpawn() == 0 ? "1" : "0", true);
		addjsondot("ramz", ramz, true);
		sendevent(key);
	}
	public void sendeventwinb(string color){
		winmessage("win", color);
	}
	public void sendeventwinhandb(string color){
		winmessage("winhand", color);
	}
	public void sendeventlossb(string s){
		addjsondot("username", username.username, true);
		sendevent("loss");
	}
}
