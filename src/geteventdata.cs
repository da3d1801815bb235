/*
 * Turns each text message from the server connection into updates on a shared controler component.
 * getdata handles the backgammon client's lobby, account, payment, chat, game, observer and
 * tournament messages, and getdata2 handles the enfegar round game. Both parse the text with
 * LitJson and then test the "key" field in a long sequence of separate if blocks rather than a
 * switch. A block that returns early skips every block after it, and each block reads its further
 * fields only after its key matches. Almost all state lives on control, reached through indexed
 * arrays such as gpt, canvases and alarms codes. Coroutines delay work by two or three seconds:
 * retrying a win report, re-sending game setup, delivering invites, checking a reconnect and
 * starting an observed new hand.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

using PersianSupportForSilverlight;

/// <summary>
/// Expects a controler on the same GameObject. Every handler goes through the control reference
/// cached in Start, so getdata and getdata2 rely on Start having run first.
/// </summary>
public class geteventdata : MonoBehaviour {
	controler control;
	/// <summary>
	/// Starts at 0 and becomes 1 on the first message. Because of this, the first received message
	/// of either kind triggers one captcha request and later messages do not.
	/// </summary>
	int firstlogin=0;
	/// <summary>
	/// Cleared before startcheckifuser2 waits. Its value after the three-second wait decides
	/// between nowcheck and the disconnect alarm.
	/// </summary>
	bool checkifcontrol=false;
    /// <summary>
    /// Set when a newplayer2 message names this player as master and starts the games coroutine,
    /// and cleared by a successful "game" reply. While it stays true, games re-sends its "gamer"
    /// request every three seconds.
    /// </summary>
    bool gamecontrol = false;
    StreamWriter writer;

    // Use this for initialization
    void Start() {
		// Cached once. Every handler below dereferences control without a null check.
		control=gameObject.GetComponent<controler>();
	}
    public void tester()
    {
     
    }
	/// <summary>
	/// Entry point for the main message stream. Each call parses one JSON text and runs every
	/// branch whose key and guard fields match. Unless a branch returns early, the method ends by
	/// hiding gpt[35], so each handled message also clears that object.
	/// </summary>
	public void getdata (string s) {
	    bool stop=false;
		// Runs once per component lifetime: the first message of any key requests a captcha
		// through Cap[0].
		if(firstlogin==0){
			control.Cap[0].getcapcha();
			firstlogin=1;
		}

		// nowbtn is whatever the controler last stored. Any reply re-enables it, whatever its key.
		if(control.nowbtn!=null){
			control.nowbtn.SetActive(true);
		}



		JsonData message;
		try{
			// Parsing fails on text that is not JSON. The catch path still inspects the raw text:
			// if it contains both "order" and "checkwin", a win report is retried after three
			// seconds through sendeventwintry. Then gpt[35] is hidden and the method returns
			// before any key is read.
			message =JsonMapper.ToObject(s);
		}catch(Exception E){
			Debug.Log("not"+E);
            if (s.Contains("order") && s.Contains("checkwin"))
            {
                StartCoroutine(sendeventwintry());
            }
                 
			control.gpt[35].SetActive(false);
            
            stop =true;
			return;
		}
		// A zero-length text that parsed without an exception also stops here, before
		// message["key"] is read.
		if(s.Length<1){
			stop=true;
		}
		if(stop)
		{
			return;
		}
		// A new observer joined. When it is not this player's turn, the current board is sent to
		// that user with sendmap. In both cases the name goes into control.guest and the observer
		// count is raised; outobserv reverses both steps.
		if(message["key"].ToString()=="newobserve"){
			if(control.nowturn!=control.myturn){
				control.sendmap(message["username"].ToString());
			}
			control.guest.Add(message["username"].ToString());
			control.observerControl.addsee ();
		}
		if(message["key"].ToString()=="outobserv"){
			control.observerControl.decsee ();
			control.guest.Remove(message["username"].ToString());
		}
		// Marks which lobby room boxes have open rooms. Each incoming room and each roomBox is
		// reduced to one number by joining its money and hand digits. For example, money 500 and
		// hand 3 give "5003", parsed as 5003, which matches a box with price 500 and hand 3.
		// Matching boxes play the "roomibox" animation; the others stop and return to unit scale.
		// Any exception inside, including a non-numeric field, is caught and ignored.
		if(message["key"].ToString()=="readyroom"){
			try {
				

				JsonData rooms;


				// Holds one flag per roomBox index and has room for 20 boxes. roomBox must not
				// hold more than 20 entries, or the indexing throws into the surrounding catch.
				int[] list = new int[20];
				int found=0;
				for(int i=0;i<control.roomBox.Length;i++)
				{
					list[i]=0;
				}
	
				rooms=message["data"];
				// The full room list is handed to wr.getlist before the box highlighting runs.
				control.wr.getlist(rooms);


				for(int i=0;i<rooms.Count;i++){
					// found only records that rooms has at least one entry. With an empty list it
					// stays 0 and every box is reset.
					found=1;
				    for(int j=0;j<control.roomBox.Length;j++){
					if(System.Convert.ToUInt32(rooms[i]["money"].ToString()+rooms[i]["hand"].ToString()) == System.Convert.ToUInt32(control.roomBox[j].price.ToString()+control.roomBox[j].hand.ToString())) {
						list[j]=1;
					}
					}
				}

				if(found==0){
					for(int i=0;i<control.roomBox.Length;i++)
					{
						control.roomBox[i].gameObject.GetComponent<Animation>().Stop();
						control.roomBox[i].gameObject.transform.localScale= new Vector3(1f,1f,1f);
					}
				}else
				{
				for(int i=0;i<control.roomBox.Length;i++)
				{
					if(list[i]==1)
					{
						control.roomBox[i].gameObject.GetComponent<Animation>().Play("roomibox");
					}else
					{
						control.roomBox[i].gameObject.GetComponent<Animation>().Stop();
						control.roomBox[i].gameObject.transform.localScale= new Vector3(1f,1f,1f);
					}
				}
				}
			} catch (Exception E) {
			}



			
		}
        // A full board snapshot addressed to this user, sent when they start observing. Everything
        // is cleared first: the 26 rows, both "out" rows and both firstposition rows. MapIsReady
        // is false while the board is rebuilt and set true at the end, so dice and move messages
        // for observers are ignored until the snapshot is in place.
        if ((message["key"].ToString() == "map") && (message["username"].ToString() == control.username.username))
        {
            for (int i = 0; i < 26; i++)
            {
                control.rows[i].startb(0, 0, " ");
            }
            GameObject.Find("out").GetComponent<row>().clearslice();
            GameObject.Find("out (1)").GetComponent<row>().clearslice();

            control.firstposition[0].GetComponent<row>().startb(0, 0, " ");
            control.firstposition[1].GetComponent<row>().startb(0, 0, " ");

            control.controlsendeventwin = -1;
            Debug.Log("now in room");
            control.observerinfo.MapIsReady = false;
            control.observerinfo.username1 = message["username1"].ToString();
            control.observerinfo.username2 = message["username2"].ToString();
            control.observerinfo.level1 = message["level1"].ToString();
            control.observerinfo.level2 = message["level2"].ToString();
            control.observerinfo.nowturn = message["username2"].ToString();
            // color1 decides which side the observer treats as "my" side: myturn takes color1 and
            // nowturn takes the other colour. observerinfo.nowturn is set to username2 whatever
            // the colours are.
            if (message["color1"].ToString() == "white")
            {
                control.observerinfo.color1 = "white";
                control.observerinfo.color2 = "black";
                control.myturn = "white";
                control.nowturn = "black";


            }

            if (message["color1"].ToString() == "black")
            {
                control.observerinfo.color1 = "black";
                control.observerinfo.color2 = "white";
                control.myturn = "black";
                control.nowturn = "white";


            }
            int black = 0;
            int white = 0;
            // The map string holds at least 28 '$'-separated segments, each "colour*count".
            // Segments 0–23 are the board points, 24 and 25 the bar for black and white, and 26
            // and 27 the first-position rows. A segment such as "white*3" puts three white pieces
            // on that point.
            s = message["map"].ToString();
            string[] list = s.Split(new char[] { '$' });
            // activeboard is parsed as an int and passed to observerControl.set before any rows
            // are filled.
            control.observerControl.set(int.Parse(message["activeboard"].ToString()));

            // For each point, pieces of a named colour are placed with startb. Segments whose
            // colour is neither "white" nor "black" stay cleared. white and black hold the pieces
            // of each colour placed so far and are passed as startb's second argument, so each
            // later row receives that colour's running total.
            for (int g = 0; g < 24; g++)
            {
                string[] list1 = list[g].Split(new char[] { '*' });
                Debug.Log(list[g]);

                if(g==0)
                {
                    Debug.Log("start set");
                }
                if (control.myturn == "white")
                {

                    if (list1[0] == "white")
                    {
                        
                        GameObject.Find("row (" + g + ")").GetComponent<row>().startb(int.Parse(list1[1]), white, list1[0]);
                        // Stacks of more than four pieces are squeezed with minimize or maximize
                        // at 0.15. The choice depends on the point index (below 11, or 11 and up)
                        // and on the viewer's side. The white-side branch uses minimize for low
                        // points and the black-side branch uses maximize, mirroring the board.
                        if (int.Parse(list1[1]) > 4)
                        {

                            if (g < 11)
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().minimize(.15f);

                            }
                            else
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().maximize(.15f);
                            }
                        }
                        white += int.Parse(list1[1]);
                    }
                    else
                    if (list1[0] == "black")
                    {

                        GameObject.Find("row (" + g + ")").GetComponent<row>().startb(int.Parse(list1[1]), black, list1[0]);
                        if (int.Parse(list1[1]) > 4)
                        {
                            if (g < 11)
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().minimize(.15f);

                            }
                            else
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().maximize(.15f);
                            }
                        }
                        black += int.Parse(list1[1]);
                    }

                }
                if (control.myturn == "black")
                {
                    if (list1[0] == "white")
                    {
                        GameObject.Find("row (" + g + ")").GetComponent<row>().startb(int.Parse(list1[1]), white, list1[0]);
                        if (int.Parse(list1[1]) > 4)
                        {
                            if (g < 11)
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().maximize(.15f);

                            }
                            else
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().minimize(.15f);
                            }
                        }
                        white += int.Parse(list1[1]);
                    }
                    else
                     if (list1[0] == "black")
                    {
                        GameObject.Find("row (" + g + ")").GetComponent<row>().startb(int.Parse(list1[1]), black, list1[0]);
                        if (int.Parse(list1[1]) > 4)
                        {
                            if (g < 11)
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().maximize(.15f);
                                
                            }
                            else
                            {
                                GameObject.Find("row (" + g + ")").GetComponent<row>().minimize(.15f);
                            }
                        }
                        black += int.Parse(list1[1]);
                    }

                }

            }

            // bar part 
            string[] list1_bar = list[24].Split(new char[] { '*' });
            // Bar counts are added only when positive, continuing the same running colour totals
            // used for the points.
            if (int.Parse(list1_bar[1]) > 0)
            {
                control.deadrowblack.GetComponent<row>().startb(int.Parse(list1_bar[1]), black, "black");
                Debug.Log("inja");
                black += int.Parse(list1_bar[1]);

            }

            list1_bar = list[25].Split(new char[] { '*' });
            if (int.Parse(list1_bar[1]) > 0)
            {
                control.deadrowwhite.GetComponent<row>().startb(int.Parse(list1_bar[1]), white, "white");
                Debug.Log("inja1");
                white += int.Parse(list1_bar[1]);

            }
            //first position part



            if (control.myturn == "black")
            {
                string[] list1_out = list[26].Split(new char[] { '*' });
                if (int.Parse(list1_out[1]) > 0)
                {
                    control.firstposition[1].GetComponent<row>().startb(int.Parse(list1_out[1]), black, "black");

                    for (int i = 0; i < int.Parse(list1_out[1]); i++)
                    {
                        control.outrow[1].GetComponent<row>().showlast();

                    }
                    Debug.Log("inja");

                }

                 list1_out = list[27].Split(new char[] { '*' });
                if (int.Parse(list1_out[1]) > 0)
                {
                    control.firstposition[0].GetComponent<row>().startb(int.Parse(list1_out[1]), white, "white");

                    for (int i = 0; i < int.Parse(list1_out[1]); i++)
                    {
                        control.outrow[0].GetComponent<row>().showlast();

                    }
                    Debug.Log("inja1");

                }

            }
            else
            {
                string[] list1_out = list[26].Split(new char[] { '*' });
                if (int.Parse(list1_out[1]) > 0)
                {
                    control.firstposition[1].GetComponent<row>().startb(int.Parse(list1_out[1]), black, "black");

                    for (int i = 0; i < int.Parse(list1_out[1]); i++)
                    {
                        control.outrow[0].GetComponent<row>().showlast();

                    }
                    Debug.Log("inja");

                }

                list1_out = list[27].Split(new char[] { '*' });
                if (int.Parse(list1_out[1]) > 0)
                {
                    control.firstposition[0].GetComponent<row>().startb(int.Parse(list1_out[1]), white, "white");

                    for (int i = 0; i < int.Parse(list1_out[1]); i++)
                    {
                        control.outrow[1].GetComponent<row>().showlast();

                    }
                    Debug.Log("inja1");
                }
            }




            


            // From here on, the dice and move handlers accept observer updates.
            control.observerinfo.MapIsReady = true;

            




        }
		// The opponent accepted this player's room as master. The opponent name and nowturn are
		// copied, and myturn is set to the colour opposite "turn": turn "white" gives myturn
		// "black". The roll button is shown when myturn equals nowturn. Setting gamecontrol to
		// true starts the repeating games coroutine. Exceptions are logged and swallowed.
		if(message["key"].ToString()=="newplayer2"){
			Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
			if(message["master"].ToString()==control.username.username){
				Debug.Log("x");
				try{
				control.otherusername.username=message["username"].ToString(); 
				control.nowturn=message["nowturn"].ToString();
				if(message["turn"].ToString()=="white"){
					control.myturn="black";
				}
				if(message["turn"].ToString()=="black"){
					control.myturn="white";
				}

				if(control.myturn==control.nowturn){
					control.rollbutton.SetActive(true);
				}
				Debug.Log("x");

				gamecontrol=true;
				StartCoroutine(games (message));
				control.setobj.setotherusername(message["username"].ToString());

				control.gpt[80].SetActive(false);
				}catch(Exception E){
					Debug.Log(E.ToString());
				}
				Debug.Log("x");

			}else if(control.gettypegame()=="tm")
            {
                if (message["username"].ToString() == control.username.username)
                {

                }
			}
		}

		// The opponent joined this master's room with a game number and hash. The opponent's
		// profile goes to setobj, and gamenumber and hash are stored on roomname. A "game2"
		// request is then sent carrying both players, the room, the money, the gamenumber, and the
		// hash under the "time" field.
		if(message["key"].ToString()=="newplayer1"){
            if (message["master"].ToString() == control.username.username)
            {
                control.otherusername.username = message["username"].ToString();
                control.setobj.setotherlevel(Convert.ToInt32(message["level"].ToString()));
                control.setobj.setotheravatar(message["avatar"].ToString());
                control.setobj.setotherusername(message["username"].ToString());
					control.weber.add ("username", control.username.username);
					control.weber.add ("password", control.username.password);
					control.weber.add ("harif"   , message["username"].ToString());
					control.weber.add ("room"    , control.roomname.name);
					control.weber.add ("money"   , control.roomname.money);
					control.roomname.gamenumber=Convert.ToInt32(message["gamenumber"].ToString());
					control.weber.add ("gamenumber"   , message["gamenumber"].ToString());
					control.roomname.hash=message["hash"].ToString();
					control.weber.add ("time"   , message["hash"].ToString());

					control.weber.webconnect ("game2");
				control.gpt[80].SetActive(false);
			}
		}

		// Successful game creation. Room and game numbers are stored, newplayer1 and newrand(1)
		// run, and gamecontrol is cleared so the games coroutine stops re-sending. The hash and
		// ramz values are shown in input fields gpt[93] and gpt[94], as the "hash" key also does.
		if(message["key"].ToString()=="game" && message["result"].ToString()=="1"){
			control.roomname.roomnumber=Convert.ToInt32(message["gameid"].ToString());
			control.roomname.gamenumber=Convert.ToInt32(message["gamenumber"].ToString());

			control.newplayer1();
			control.newrand(1);
			gamecontrol=false;
			control.gpt[93].GetComponent<InputField>().text=message["hash"].ToString();
			control.gpt[94].GetComponent<InputField>().text=message["ramz"].ToString();

		}else{


		}
		if(message["key"].ToString()=="hash"){
			control.gpt[93].GetComponent<InputField>().text=message["hash"].ToString();
				control.gpt[94].GetComponent<InputField>().text=message["ramz"].ToString();

			
			
		}
        // Only a disconnect of the current opponent is acted on. When the opponent has timebank
        // left and a game is running, the wait panel gpt[55] is shown and timebankcontrol is
        // turned on. The texts are English when PlayerPrefs lang is 1; otherwise the alternative
        // texts are set and passed through persian_text.checkme. A "disconnectongame" request is
        // sent whenever the opponent matches, even with no timebank.
        if (message["key"].ToString()== "disconnected")
        {


				try{
				if(message["username"].ToString()==control.username.username){

				}
				if(message["username"].ToString()==control.otherusername.username){
				    // canvases[5] is switched off before the panel changes and on after them, the
				    // same order the reconnect handlers use.
				    if(control.otherusername.timebank>0 && control.ingame){
						control.canvases[5].SetActive(false);
					    control.gpt[55].SetActive(true);
					    control.otherusername.timebankcontrol=true;
				        control.canvases[5].SetActive(true);
						if(PlayerPrefs.GetInt("lang")==1){
                             control.gpt[75].GetComponent<Text>().text = "OPPONENT DISCONNECT";
                             control.gpt[76].GetComponent<Text>().text = "please wait opponent reconnect\nto game\n";

						}else{
							control.gpt[75].GetComponent<Text>().text="قطع ارتباط حریف";
							control.gpt[76].GetComponent<Text>().text="لطفا صبر کنید تا حریف متصل شود";
							control.gpt[75].GetComponent<persian_text>().checkme();
							control.gpt[76].GetComponent<persian_text>().checkme();

						}

					} 
					control.weber.add("username" , control.username.username);
					control.weber.add("password" , control.username.password);
					control.weber.add("gamenumber" , control.roomname.gamenumber.ToString());
					control.weber.add("other" , control.otherusername.username);

					control.weber.webconnect("disconnectongame");
				}


				}catch(Exception E){
					control.setlog("disconnected"+E);
				
			}
		}


        // Works like a successful "game" reply but without newplayer1. In tournament mode
        // tm.offplayer2 is also called.
        if (message["key"].ToString() == "game2" && message["result"].ToString() == "1")
        {
            control.roomname.roomnumber = Convert.ToInt32(message["gameid"].ToString());
            control.roomname.gamenumber = Convert.ToInt32(message["gamenumber"].ToString());

            control.newrand(1);

            if (control.gettypegame() == "tm")
            {
                control.tm.offplayer2();
            }
            control.gpt[93].GetComponent<InputField>().text = message["hash"].ToString();
            control.gpt[94].GetComponent<InputField>().text = message["ramz"].ToString();

        }
        else
        {


        }

        // Outside tournament mode, this ends the current game: the canvases are switched,
        // finishgame and then leftroom run, and alarm 76 is raised. In tournament mode nothing
        // happens.
        if (message["key"].ToString() == "is2player" && message["result"].ToString() == "1")
        {
            if (control.gettypegame() == "tm")
            {
            }

            if (control.gettypegame() != "tm")
            {
                control.canvases[5].SetActive(false);
                control.canvases[1].SetActive(true);
                control.gpt[4].SetActive(false);
                control.gpt[1].SetActive(false);
                control.finishgame();
                control.leftroom();
                control.canvases[5].SetActive(true);
                control.alarms(76);
                

            }
        }

        if (message["key"].ToString() == "capcha" && message["result"].ToString() == "0")
        {

        }

        if (message["key"].ToString() == "leftgame" && message["result"].ToString() == "1")
        {

            control.sendeventlossb("sss");


        }

		// A beep reply resets beepcontrol to 0 and calls _dis2, the same steps the reconnect
		// handlers take.
		if(message["key"].ToString()=="beep" && message["result"].ToString()=="1")
        {
				control.beepcontrol=0;
				control._dis2();
		}


		if(message["key"].ToString()=="chattext" && message["username"].ToString()==control.otherusername.username)
        {
		}


		// A beepphoton for this user resets its own counter and calls _dis1. For the opponent it
		// resets their counter, and _otherdis runs only when dis2 was set; the flag is cleared
		// first, so _otherdis runs once for each time dis2 is set.
		if(message["key"].ToString()=="beepphoton"){

			if(message["username"].ToString()==control.username.username){

				control.username.beepcontrolphoton=0;
				control._dis1();



			}

			if(message["username"].ToString()==control.otherusername.username){

				control.otherusername.beepphoton=0;
				if(control.otherusername.dis2==true){
					control.otherusername.dis2=false;
					control._otherdis();

				}
			}
		}
       


		if(message["key"].ToString()=="disorder" && message["result"].ToString()=="1"){
            control.alarms(77);
            control.ingame=false;
		}

		if(message["key"].ToString()=="getadmin"){
		   control.todaycurrency[0]=float.Parse(message["perfectmoney"].ToString());

        }


		// A successful roll stores both dice in tempdicenumber and dice_hi, resets sendmovecontrol
		// to -1 and clears the last sent data. A result other than "1", or a die value that cannot
		// be converted, falls back to control.getdice(0).
		if(message["key"].ToString()=="getdice"){
			try{
				if(message["result"].ToString()=="1")
                {
                    try{
				control.tempdicenumber[0]=Convert.ToInt32(message["dice1"].ToString());
				control.tempdicenumber[1]=Convert.ToInt32(message["dice2"].ToString());
				control.dice_hi[0]=Convert.ToInt32(message["dice1"].ToString());
				control.dice_hi[1]=Convert.ToInt32(message["dice2"].ToString());
				control.sendmovecontrol=-1;
				control.clearlastsend();
                    }catch(Exception egb){
                        control.getdice(0);
                    }

				}else{
					control.getdice(0);
				}

			}catch(Exception E){
				control.setlog("getdice"+E);
			}

		}

		// Result "-1" raises alarm 33. Any other result is converted to int and handed to
		// Roulette.letsgob.
		if(message["key"].ToString()=="wheelroulette"){

		if(message["result"].ToString()=="-1"){

			control.alarms(33);

		}else{

			control.Roulette.letsgob(Convert.ToInt32(message["result"].ToString()));
		}

        }

		// Startup configuration. informationcontrol is set only when active is "1" and the version
		// equals getversion. Only for game "backgammon" does it then copy the server addresses,
		// links, codes, enfegar bet limits, reconnect time and the three ad-board image URLs and
		// links. A version mismatch shows gpt[88] with the download link and raises alarm 26. An
		// inactive flag raises alarm 70.
		if(message["key"].ToString()=="information"){
			if(message["active"].ToString() == "1"){
				if(message["version"].ToString()==control.getversion()){
					control.informationcontrol=true;
					 if (message["game"].ToString()=="backgammon"){
						control.webs.websaddress=message["server1"].ToString();
						control.webs.httpaddress=message["server3"].ToString();
						control.webb.server=message["server3"].ToString();
						control.enfegar.websaddress=message["serverenfegar"].ToString();
					    control.opentm=Convert.ToInt32(message["tm"].ToString());
					    control.invitelink=message["invitelink"].ToString();
					    control.downloadlink=message["downloadlink"].ToString();
                        control.code=message["code1"].ToString();
                        control.filmurl = message["filmlink"].ToString();
					    control.hashsite=message["hashsite"].ToString();
					    control.guidsite=message["guidsite"].ToString();
                        control.code3 = message["code3"].ToString();
                        control.enfegar.maxbet = Convert.ToInt32(message["Emaxbet"].ToString());
                        control.enfegar.minbet = Convert.ToInt32(message["Eminbet"].ToString());
                        control.timerec=Convert.ToInt32(message["timereconnect"].ToString());
						// These two switches can only disable their buttons; this handler never
						// re-enables them.
						if(message["actcasino"].ToString()=="0"){
							control.gpt[92].GetComponent<Button>().interactable = false;
						}
						if(message["actwaitting"].ToString()=="1"){
							control.gpt[91].GetComponent<Button>().interactable=false;
						}
						// Poyan is deactivated only when poyancontrol is already true and poyanact
						// is "0".
						if(control.poyancontrol && message["poyanact"].ToString()=="0"){
							control.Poyan.diactive();
						}
					    control.addboard.urlimg[0]=message["img1"].ToString();
					    control.addboard.urlimg[1]=message["img2"].ToString();
					    control.addboard.urlimg[2]=message["img3"].ToString();

					    control.addboard.url[0]=message["img1link"].ToString();
					    control.addboard.url[1]=message["img2link"].ToString();
					    control.addboard.url[2]=message["img3link"].ToString();







					}
				}else{
					control.gpt[88].SetActive(true);
					control.downloadlink=message["downloadlink"].ToString();
					control.alarms(26);

				}
			}
			else{
				control.alarms(70);
			}
		}


		// controlsendeventwin is reset on every checkwin reply. During a game, result 0 retries
		// the win report after three seconds, 1 stores ramz and reports the game win, 2 reports a
		// hand win, and 3 does nothing.
		if(message["key"].ToString()=="checkwin"){
			control.controlsendeventwin = -1;

			if(control.ingame==true){
				if(message["result"].ToString() == "0"){
                    StartCoroutine(sendeventwintry());
				}
				if(message["result"].ToString() == "1"){
					control.gpt[94].GetComponent<InputField>().text=message["ramz"].ToString();
					control.ramz=message["ramz"].ToString();
					control.sendeventwinb(control.myturn);
				}
				if(message["result"].ToString() == "2"){
					control.sendeventwinhandb(control.myturn);
				}
				if(message["result"].ToString() == "3"){

				}
			}
		}

		if(message["key"].ToString()=="capchaimg"){
			control.capcha=message["id"].ToString();
			control.Cap[0].getimg(message["id"].ToString());
		}
		// Result 1 stores the server's code in codex, and result 3 raises alarm 27. Any other
		// value raises alarm 28 and closes gpt[36] and gpt[63].
		if(message["key"].ToString()=="verify"){
			if(message["result"].ToString()=="1"){
				control.codex=message["code"].ToString();
			}else if(message["result"].ToString()=="3")
            {
                control.alarms(27);
            }
            else
            {
                control.alarms(28);
                control.gpt[36].SetActive(false);
                control.gpt[63].SetActive(false);

            }
		}

		// The same reply serves two flows, chosen by whether username is set. With no logged-in
		// user it completes signup verification: inputf[5] becomes read-only and verify is set.
		// With a user it sends a "phonechange" request using the number typed in gpt[64]. A failed
		// result raises alarm 30 in both flows.
		if(message["key"].ToString()=="checkerverify"){
			if(control.username.username == null){
		     if(message["result"].ToString()=="1"){
				control.inputf[5].readOnly=true;
			control.alarms(29);
				control.gpt[36].SetActive(false);
                control.gpt[47].SetActive(false);
                control.verify=true;
                }else{
			control.alarms(30);
				}
			}else{
				if(message["result"].ToString()=="1"){
					control.weber.add ("username",control.username.username);
					control.weber.add ("password", control.username.password);
					control.weber.add ("changer", control.gpt[64].GetComponent<InputField>().text);

					control.weber.webconnect("phonechange");
				}else{
					control.alarms(30);
				}
			}
		}

		// Fields "0" to "11" fill honors[0..11] in order. Then level, nowhand and nowwin fill
		// honors[12..14], and checkhonors records that the values were loaded.
		if(message["key"].ToString()=="honors"){
			for(int i=0;i<12;i++){
				control.honors[i].text=message[i.ToString()].ToString();
			}
			control.honors[12].text=message["level"].ToString();
			control.honors[13].text=message["nowhand"].ToString();
			control.honors[14].text=message["nowwin"].ToString();

			control.checkhonors=true;
		}
		
		// On success the login canvas is shown, and the registered name in inputf[2] is copied
		// into inputf[0]. inputf[2] and inputf[3] are cleared, verify is reset and a fresh captcha
		// is requested. Results 2, 6 and any other value raise different alarms. gpt[35] is hidden
		// in every case.
		if(message["key"].ToString()=="register"){
			if(message["result"].ToString()=="1"){
				control.canvases[0].SetActive(true);

				control.canvases[3].SetActive(false);
				control.inputf[0].text=control.inputf[2].text;
				control.inputf[2].text=string.Empty;
				control.inputf[3].text=string.Empty;
                control.alarms(107);
                control.verify=false;
                control.Cap[0].getcapcha();
            }else if(message["result"].ToString()=="2"){
				control.alarms(31);

			}else if(message["result"].ToString()=="6"){
				control.alarms(75);

			}else{
					control.alarms(32);
			}
			control.gpt [35].SetActive (false);
		}

        // A successful tournament money check passes the amount to checktm, shows gpt[77] and
        // empties the seven boxtm slots. Each slot must hold a boxtm component.
        if (message["key"].ToString() == "checkmoneytm")
        {
            if (message["result"].ToString() == "1")
            {

                control.checktm(int.Parse(message["money"].ToString()));
                control.gpt[77].SetActive(true);



                for (int i = 0; i < 7; i++)
                {
                    control.boxtm[i].GetComponent<boxtm>().empty();
                }


            }
            else
            {
                control.alarms(33);
            }
        }

		// Result 2 on joinroom stores the room name and both turn colours, stops audiob[0], plays
		// audiob[1] and shows gpt[2]. While gpt[2] stays active, invition refuses invites.
		if(message["key"].ToString()=="joinroom" && message["result"].ToString()=="2"){
			control.roomname.name=message["roomname"].ToString();
			control.nowturn=message["nowturn"].ToString();
			control.myturn=message["turn"].ToString();

			control.audiob[0].Stop();
			control.audiob[1].Play();
			control.gpt[2].SetActive(true);
		}

		// Acts only while searching, and only on this user's own empty-room notice. insearch is
		// cleared after leaving, so a second notice is ignored.
		if(message["key"].ToString()=="emptyroom" && control.insearch && message["username"].ToString()==control.username.username){
			control.leftroom();
			control.alarms(95);
			control.insearch=false;
		}
		if(message["key"].ToString()=="checkmoneygame"){
			if(message["result"].ToString()=="1"){
				
					control.checkroom(control.lastroombox);
					control.gpt[80].SetActive(false);
					control.visablecontrol=false;
				
				
			}else{
				control.alarms(33);
			}
		}

		if(message["key"].ToString()=="checkmoneygamewaiting"){
			if(message["result"].ToString()=="1"){
				// Uses nowroom.get_money() as an index into roomBox.
				control.checkroomf2(control.roomBox[control.nowroom.get_money()],control.nowroom.s);
			}else{
				control.alarms(33);
			}
		}

		if(message["key"].ToString()=="finishroulette"){
				control.Roulette.otherCamera.SetActive(true);
		        control.gpt[89].SetActive(true);
		        control.gpt[90].SetActive(false);
		        if(control.outroulette==1){
				control.canvases[1].SetActive(true);}
			control.audiob[0].Play();
		}

		if(message["key"].ToString()=="checkmoneyroulette"){
			if(message["result"].ToString()=="1"){

				control.gpt[89].SetActive(false);
				control.gpt[90].SetActive(true);
				control.canvases[1].SetActive(false);

				control.audiob[0].Stop();
				control.Roulette.startgame(control.username.money,control.username.username,Convert.ToInt32(message["gamenumber"].ToString()));



			}else{
				control.alarms(33);
			}
		}

		// Result 1 creates the friend room from lastroombox. Three seconds later, inviteanss sends
		// the invite to the friend named in the reply. Results 0, 3 and 4 raise different alarms.
		if(message["key"].ToString()=="checkmoneygamefriend"){
			if(message["result"].ToString()=="1"){

				control.visablecontrol=false;
				
				
				string boardcommand=control.lastroombox.price.ToString()+""+control.lastroombox.hand.ToString()+"$"+control.username.username+"$"+UnityEngine.Random.Range(10000,10000000)+"$"+"1";
				
				control.checkroomf1(control.lastroombox,control.username.username);
				
				
				StartCoroutine(inviteanss(message));
				control.gpt[44].SetActive(false);
				control.canvases[1].SetActive(true);
			}else if(message["result"].ToString()=="0"){
				control.alarms(33);
			}
			else if(message["result"].ToString()=="3"){
				control.alarms(34);
			}
			else if(message["result"].ToString()=="4")
            {
				control.alarms(35);
			}
		}

		// Invites are handled two seconds after they arrive, by invition, which reads the client
		// state at that later time.
		if(message["key"].ToString()=="invite"){
			StartCoroutine(invite(message));
		}
		// Only the inviter, user1, reacts: result 3 or 4 raises an alarm and leaves the room.
		if(message["key"].ToString()=="inviteans"){
			if(message["user1"].ToString()==control.username.username){


				if(message["result"].ToString()=="3"){
					control.alarms(36);
					control.leftroom();
				}
				if(message["result"].ToString()=="4"){
					control.alarms(37);
					control.leftroom();
				}
			}
		}
		if(message["key"].ToString()=="transferyouno"){
			if(message["user1"].ToString()==control.username.username){
				control.otherusername.username=message["user2"].ToString();
				control.leftroom();
				control.alarms(37);
			}
		}

        // starttm passes the random value to start_tm and then calls starttmm. A starttmm reply
        // with result 0 calls starttmm again.
        if (message["key"].ToString() == "starttm")
        {

            control.start_tm(Convert.ToInt32(message["rand"].ToString()));
            control.starttmm();
        }
        if (message["key"].ToString() == "starttmm" && message["result"].ToString() == "0")
        {
            control.starttmm();

        }

        if (message["key"].ToString() == "alive")
        {
            control.tm.getalive(Convert.ToInt32(message["con"].ToString()), message["username"].ToString());
        }


        // On success the two ticket fields are cleared and PlayerPrefs lastid is set to the
        // returned id. lastid is also raised by listchat and reset to 0 by login when the user
        // name changes.
        if (message["key"].ToString() == "newticket")
        {
        if(message["result"].ToString()=="1"){
				control.ticketbox[0].GetComponent<InputField>().text=string.Empty;
				control.ticketbox[1].GetComponent<InputField>().text=string.Empty;
				control.alarms(38);
				PlayerPrefs.SetInt("lastid",Convert.ToInt32(message["lastid"].ToString()));

			}else {
				control.alarms(39);

			}
			control.gpt[35].SetActive(false);

		}

		if(message["key"].ToString()=="checkticket" && message["result"].ToString()=="1"){
			control.gpt[73].SetActive(true);
			control.gpt[74].GetComponent<Text>().text=message["number"].ToString();
				PlayerPrefs.SetInt("lastid",Convert.ToInt32(message["num"].ToString()));

			

		}else{


		}
		// Result 1 deducts the returned amount from local money and refreshes the display; other
		// results only raise alarms. gpt[35] is hidden in every case.
		if(message["key"].ToString()=="cashout"){
			if(message["result"].ToString()=="1"){
				control.alarms(40);
				control.username.money-=Convert.ToInt32(message["money"].ToString());
				control.setobj.setmoney(control.username.money);
                control.checktransection = false;

            }
			else if(message["result"].ToString()=="2"){
				control.alarms(41);

			}
			else if(message["result"].ToString()=="0"){
				control.alarms(42);

			}
            if(message["result"].ToString() == "7"){
            control.alarms(88);
            }
            if (message["result"].ToString() == "8")
            {
                control.alarms(89);
            }

			control.gpt[35].SetActive(false);

		}
		if(message["key"].ToString()=="payoffline"){
			if(message["result"].ToString()=="1"){
				// Clears bank[9], bank[10] and bank[11], since the loop's upper bound is
				// exclusive.
				for(int i=9;i<12;i++){
					control.bank[i].text=string.Empty;
				}
				control.alarms(43);
			}else{
				control.alarms(42);
			}
			control.gpt[35].SetActive(false);
		}




		// A failed login raises alarm 44 and requests a new captcha. On success with "active"
		// equal to "1", an alarm is raised and the method returns at once, before the user is
		// stored and before the final gpt[35] hide. Otherwise the name and password typed in
		// inputf[0] and inputf[1] become the session user and the profile fields are filled. Then
		// connection runs and the boards and waiting room are requested.
		if(message["key"].ToString()=="login"){
			if(message["result"].ToString()=="1"){
				if(control.gpt[48].active){
					control.gpt[50].SetActive(false);
					control.gpt[51].SetActive(true);
				}
				// A user different from the one last saved in PlayerPrefs resets lastid to 0, so
				// ticket and chat ids start again for that user.
				if(control.inputf[0].text!=PlayerPrefs.GetString("username")){
					PlayerPrefs.SetInt("lastid",0);
				}

				if(message["active"].ToString()=="1"){
                    control.alarms(73);
                   
					return;
				}


                    PlayerPrefs.SetString("username", control.inputf[0].text);
				control.setobj.setusername(control.inputf[0].text);
				control.setobj.setmoney(Convert.ToInt32(message["money"].ToString()));

				control.username.username=control.inputf[0].text;
				control.username.password=control.inputf[1].text;
				control.username.win=Convert.ToInt32(message["win"].ToString());
				control.username.play=Convert.ToInt32(message["play"].ToString());
                control.username.reconnect = message["reconnect"].ToString();

				control.honors[15].text=control.username.play.ToString();
				control.honors[16].text=control.username.win.ToString();


				// The invite link is the configured invitelink prefix with the user name appended.
				// The prefix is set only by the "information" message.
				control.gpt[24].GetComponent<InputField>().text=control.invitelink+control.username.username;


				control.username.level=Convert.ToInt32(message["level"].ToString());
				control.connection();
				control.setobj.setemail(message["email"].ToString());
				control.setobj.setphone(message["phone"].ToString());
				control.setobj.setavatar(message["avatar"].ToString());
				control.username.email=message["email"].ToString();
				control.username.mobile=message["phone"].ToString();
				
				// representation is optional, so its presence is tested through the IDictionary
				// interface before it is read. The other fields are read by direct indexing.
				if(((IDictionary)message).Contains("representation")){
                    control.set_representation(message["representation"].ToString());
				}

                control.getboards();
				control.setobj.setlevel(control.username.level);

                control.checkwaitingroomb();

			}else{
				control.alarms(44);
				control.Cap[0].getcapcha();
			}
			control.gpt[35].SetActive(false);
		}

		// Handles this user's own reconnect: the wait panel is closed, timebankcontrol is cleared
		// and beep state is reset. Status "continue" checks the opponent's connection, and
		// timerreconnect(0) runs when more than one unit of timebank remains. Status "loss"
		// records a lost game the same way the "win" handler records the opponent's win, including
		// the money deduction outside tournament mode.
		if(message["key"].ToString()=="reconnect"){
			try{
				if(control.username.username == message["username"].ToString()){

					control.canvases[5].SetActive(false);
					control.gpt[55].SetActive(false);
					control.username.timebankcontrol=false;
					control.canvases[5].SetActive(true);
					if(control.username.timebank>1){
						control.timerreconnect(0);
					}

					control.username.timebankcontrol=false;

					control.beepcontrol=0;
					control._dis2();
					if(message["status"].ToString()== "continue"){
							control.checkharifconnect();



							if(control.username.timebank>1){

								control.timerreconnect(0);

									

							}
					}else{if(message["status"].ToString()== "loss"){
						control.gpt[55].SetActive(false);
						control.roomname.otherwinhand++;
						control.tablob.win(0);		
						control.gpt[94].GetComponent<InputField>().text=message["ramz"].ToString();

						control.audiob[10].Play();
						if(control.gettypegame()!="tm"){
							control.username.money-=Convert.ToInt32(control.roomname.money);
							control.setobj.setmoney(control.username.money);
						}
						control.username.level+=10;
						control.username.play++;
						control.honors[15].text=control.username.play.ToString();
						control.setobj.setlevel(control.username.level);
						control.gpt[4].SetActive(true);
							control.gpt[14].GetComponent<winlossbox>().set(0);
							control.gpt[3].GetComponent<Text>().text="You loss!";
						control.finishgame();



					}						
				}


				}
			}catch(Exception E){
				UnityEngine.Debug.Log(E);
				control.setlog("reconnect"+E);
			}
		}
		// Handles both sides of a reconnect. If the opponent reconnected during a game, dis1 is
		// cleared and _otherdis updates their indicator. If this user reconnected, the same steps
		// as "reconnect" run, except that the loss branch neither deducts money nor shows ramz.
		if(message["key"].ToString()=="reconnectother"){
			try{
				if(control.ingame==true && control.otherusername.username == message["username"].ToString()){
					control.otherusername.dis1=false;
					control._otherdis();
				}
				if(control.username.username == message["username"].ToString()){

					control.canvases[5].SetActive(false);
					control.gpt[55].SetActive(false);
					control.username.timebankcontrol=false;
					control.canvases[5].SetActive(true);
					control.beepcontrol=0;
					control.beepcontrol=0;
					


					control._dis2();
					if(message["status"].ToString()== "continue"){
						control.checkharifconnect();
						if(control.username.timebank>1){
							control.timerreconnect(0);

						}
					}else
					{
						if(message["status"].ToString()== "loss"){
						control.gpt[55].SetActive(false);
						control.roomname.otherwinhand++;
						control.tablob.win(0);				
						   
						control.audiob[10].Play();
							control.username.level+=10;
							control.username.play++;
							control.honors[15].text=control.username.play.ToString();
							control.setobj.setlevel(control.username.level);
							control.gpt[4].SetActive(true);
							control.finishgame();
						control.gpt[3].GetComponent<Text>().text="You loss!";
							control.gpt[14].GetComponent<winlossbox>().set(0);

						


					}						
				}


				}
			}catch(Exception E){
				control.setlog("reconnectother"+E);

			}
		}

		// Completes a login that needed verification. It fills the session and profile like
		// "login" does, but skips the active check, the lastid reset, the reconnect and
		// representation fields, and the waiting-room request.
		if(message["key"].ToString()=="checkerverifylogin"){
			if(message["result"].ToString()=="1"){
                PlayerPrefs.SetString("username", control.inputf[0].text);
				control.setobj.setusername(control.inputf[0].text);
				
				control.setobj.setmoney(Convert.ToInt32(message["money"].ToString()));
				
				control.username.username=control.inputf[0].text;
				control.username.password=control.inputf[1].text;
				control.username.win=Convert.ToInt32(message["win"].ToString());
				control.username.play=Convert.ToInt32(message["play"].ToString());
				
				control.honors[15].text=control.username.play.ToString();
				control.honors[16].text=control.username.win.ToString();
				
				
				control.gpt[24].GetComponent<InputField>().text=control.invitelink+control.username.username;
				
				control.username.level=Convert.ToInt32(message["level"].ToString());
				control.connection();
				control.setobj.setemail(message["email"].ToString());
				control.setobj.setphone(message["phone"].ToString());
				control.setobj.setavatar(message["avatar"].ToString());
               
				control.gpt[50].SetActive(false);
				control.gpt[51].SetActive(true);
				control.getboards();
				control.setobj.setlevel(control.username.level);

			}else{
				control.alarms(45);
			}
		}





		if(message["key"].ToString()=="block"){
			if(message["result"].ToString()=="24"){
				control.alarms(46);
			}
		}

		if(message["key"].ToString()=="step2"){
			if(message["result"].ToString()=="1"){
				control.alarms(47);
			}if(message["result"].ToString()=="0"){
				control.alarms(48);
			}
		}


		if(message["key"].ToString()=="sendmail"){
			if(message["result"].ToString()=="1"){
				control.alarms(49);
			}
			else if(message["result"].ToString()=="6"){
				control.alarms(78);
			}else{
				control.alarms(50);
			}
			control.gpt[35].SetActive(false);
			control.gpt[25].GetComponent<InputField>().text=string.Empty;
			
		}
		// Result 1 clears the mobile field gpt[26]. Results 4, 6 and other failures close gpt[36],
		// and 4 and 6 also close gpt[63]. Result 3 leaves both open.
		if(message["key"].ToString()=="sendmobile"){
			if(message["result"].ToString()=="1"){
				control.alarms(51);
				control.gpt[26].GetComponent<InputField>().text=string.Empty;

			}
			else if(message["result"].ToString()=="3"){
				control.alarms(27);
			}
            else if (message["result"].ToString() == "4")
            {
             
                control.gpt[36].SetActive(false);
                control.alarms(52);
                control.gpt[63].SetActive(false);
            }else if(message["result"].ToString()=="6"){
				control.gpt[36].SetActive(false);
				control.alarms(78);
				control.gpt[63].SetActive(false);
			}
			else
            {
				control.gpt[36].SetActive(false);
				control.alarms(53);
			
			}
			control.gpt[35].SetActive(false);
			
		}

		if(message["key"].ToString()=="verifylogin"){
			if(message["result"].ToString()=="1"){
				control.alarms(51);
				control.gpt[48].SetActive(true);
                control.codex=message["code"].ToString();
			}
			else
            {
				control.alarms(53);
				
			}
		}
		if(message["key"].ToString()=="addcart"){
			if(message["result"].ToString()=="1"){
				control.alarms(54);
			}
			else
            {
				control.alarms(42);
			}
			control.gpt[35].SetActive(false);
		}

		if(message["key"].ToString()=="passwordchange"){
			if(message["result"].ToString()=="1"){
				// passwordchange holds the new password while the request is pending. It replaces
				// the session password only after the server confirms.
				control.username.password=control.username.passwordchange;
				control.alarms(55);
			}
			else if(message["result"].ToString()=="6"){
				control.alarms(75);

			}
			else
            {
				control.alarms(42);	
			}
			control.gpt[35].SetActive(false);
		}
		if(message["key"].ToString()=="phonechange"){
			if(message["result"].ToString()=="1"){
				control.alarms(56);

				control.gpt[63].SetActive(false);
			}
			else
            {
				control.alarms(42);	
			}
			control.gpt[35].SetActive(false);
		}
		if(message["key"].ToString()=="emailchange"){
			if(message["result"].ToString()=="1"){
				control.alarms(57);
			}
			else
            {
				control.alarms(42);	
			}
			control.gpt[35].SetActive(false);
		}
		// Each result code is checked separately, and only result 3 completes a transfer. The
		// transfer list is refreshed and the returned amount is deducted locally. A "transferyou"
		// message is then sent, with the recipient typed in gpt[29] (lower-cased) as user1, this
		// user as user2, and the amount from gpt[28].
		if(message["key"].ToString()=="transfer"){
			if(message["result"].ToString()=="1"){
				control.alarms(58);
			}
			if(message["result"].ToString()=="2"){
				control.alarms(85);
			}
			if(message["result"].ToString()=="6"){
				control.alarms(86);
			}
			if(message["result"].ToString()=="7"){
				control.alarms(88);
			}
			if(message["result"].ToString()=="8"){
				control.alarms(89);
			}
			if(message["result"].ToString()=="3"){
				control.alarms(59);
				control.listtransfer();
                control.username.money -= Convert.ToInt32(message["money"].ToString());
                control.setobj.setmoney(control.username.money);
                // The fields are read into this message before the next two lines clear them, so
                // the order matters.
                control.webs.SendData ("{'key':'transferyou','user1':'"+control.gpt[29].GetComponent<InputField>().text.ToLower()+"','user2':'"+control.username.username+"','money':'"+control.gpt[28].GetComponent<InputField>().text.ToLower()+"','x':'0'}");
				control.gpt[29].GetComponent<InputField>().text=string.Empty;
				control.gpt[28].GetComponent<InputField>().text=string.Empty;
                control.checktransection = false;
            }
		}
		if(message["key"].ToString()=="operation" && message["result"].ToString()=="0"){
			control.alarms(87);
		}

			if(message["key"].ToString()=="divice" && message["result"].ToString()=="1"){
			control.alarms(90);
		}if(message["key"].ToString()=="email" && message["result"].ToString()=="1"){
			control.alarms(106);
		}

		if(message["key"].ToString()=="forget"){
			if(message["result"].ToString()=="1"){
				control.alarms(69);
            }
			if(message["result"].ToString()=="2"){
				control.alarms(82);
			}
			if(message["result"].ToString()=="0"){
				control.alarms(42);
			}
		}
         
		// The receiving side of a transfer. When user1 is this user, the sender name and amount
		// are shown (in English when lang is 1) and the amount is added to local money.
		if(message["key"].ToString()=="transferyou" && message["user1"].ToString()==control.username.username){

            if(PlayerPrefs.GetInt("lang")==1){
				control.alarmss (message["user2"].ToString()+" send "+message["money"].ToString()+" cheap for you");
			}else{
                control.alarmss(message["user2"].ToString() + " " + message["money"].ToString() + "  چیپ برای شما ارسال کرد");

            }
			control.username.money+=Convert.ToInt32(message["money"].ToString());
			control.setobj.setmoney(control.username.money);
            control.checktransection = false;
        }

		// List replies share one layout: the message holds "key" plus entries "0", "1" and so on,
		// each a JSON string that is parsed again. So message.Count-1 entries are read; four
		// entries plus the key give Count 5 and indices 0 to 3. A parse failure returns from
		// getdata without hiding gpt[35]. Each row is instantiated from a template, parented
		// without keeping its world position, and given the template's size and scale.
		if(message["key"].ToString()=="activegame"){
            GameObject mother = GameObject.Find("mother_observe");

			for(int i=0;i<message.Count-1;i++){
                JsonData col;

				try{
                col= JsonMapper.ToObject(message[i.ToString()].ToString());
                }catch(Exception E){
					return;
				}
                GameObject row;
                row = Instantiate(control.samplerowobserve, new Vector3(2, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.samplerowobserve.GetComponent<RectTransform>().sizeDelta;
                // The hand count is the character just before the first '$' in the room string,
                // when that '$' sits at index 2 or later. For example, room "5003$x" has '$' at
                // index 4 and yields "3". Otherwise the default "1" is kept. Only one digit is
                // ever read.
                int dollar = col["room"].ToString().IndexOf("$");
                string hands = "1";
                if(dollar>1){
				hands=col["room"].ToString()[dollar-1].ToString();
                }
                row.GetComponent<rowgame>().setobserve(col["username"].ToString(), col["harif"].ToString(), hands, col["money"].ToString(), col["timer"].ToString(),col["room"].ToString());

                row.transform.localScale = control.samplerowobserve.GetComponent<RectTransform>().localScale;
			}

		}
		if(message["key"].ToString()=="gamehistory"){
            GameObject mother = GameObject.Find("mother_gamehistory");

            for (int i = 0; i < message.Count - 1; i++)
            {
                JsonData col;
				try{
					col= JsonMapper.ToObject(message[i.ToString()].ToString());
				}catch(Exception E){
					return;
				}
                GameObject row;
                row = Instantiate(control.samplerowgame, new Vector3(2, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.samplerowgame.GetComponent<RectTransform>().sizeDelta;
                int dollar = col["room"].ToString().IndexOf("$");
                string hands = "1";
                if(dollar>1){
                    hands=col["room"].ToString()[dollar-1].ToString();
                }
                row.GetComponent<rowgame>().set(col["money"].ToString(), hands, col["username"].ToString(), col["harif"].ToString(), col["winner"].ToString(),col["num"].ToString());

                row.transform.localScale = control.samplerowgame.GetComponent<RectTransform>().localScale;
            }
            // checkgamerow marks the history as loaded, and the waiting indicator is hidden.
            control.checkgamerow = true;
            control.waitingrowgame.SetActive(false);
        }

		// Makes two passes over the same entries. The first configures roomBox[num] with hand,
		// price and commission. The second adds one invite choice per board under gpt[42],
		// labelled price, then "T/", then hand, then "h", for example "500T/3h". It stores num in
		// con so an invite can find the matching roomBox later.
		if(message["key"].ToString() == "listboards"){
			for(int i=0;i<message.Count-1;i++){

				JsonData col= JsonMapper.ToObject(message[i.ToString()].ToString());
				control.roomBox[Convert.ToInt32(col["num"].ToString())].set(Convert.ToInt32(col["hand"].ToString()),Convert.ToInt32(col["price"].ToString()),Convert.ToInt32(col["comm"].ToString()));
			}

			GameObject mother=control.gpt[42];
			for(int i=0;i<message.Count-1;i++){
				JsonData col= JsonMapper.ToObject(message[i.ToString()].ToString());
				GameObject ibox;
				ibox = Instantiate(control.sampleinvite, new Vector3(1, 0, 0), Quaternion.identity);
				ibox.transform.SetParent(mother.transform, false);
				ibox.GetComponent<RectTransform>().sizeDelta=control.sampleinvite.GetComponent<RectTransform>().sizeDelta;
				ibox.GetComponent<roombox>().set(Convert.ToInt32(col["hand"].ToString()),Convert.ToInt32(col["price"].ToString()),Convert.ToInt32(col["comm"].ToString()));
				ibox.GetComponent<roombox>().con=Convert.ToInt32(col["num"].ToString());
				ibox.GetComponent<Text>().text=col["price"].ToString()+"T/"+col["hand"].ToString()+"h";
				ibox.transform.localScale=control.sampleinvite.GetComponent<RectTransform>().localScale;
				// Runs once per entry inside the loop, leaving gpt[42]'s parent hidden once any
				// board exists. With no entries the parent's state is unchanged.
				mother.transform.parent.gameObject.SetActive(false);

			}

		}
		if(message["key"].ToString() == "listcart")
        {
            GameObject mother = GameObject.Find("mother_cart");

            for (int i = 0; i < message.Count - 1; i++)
            {
                JsonData col = JsonMapper.ToObject(message[i.ToString()].ToString());

                GameObject carts;
                carts = Instantiate(control.samplecart, new Vector3(1, 0, 0), Quaternion.identity);
                carts.transform.SetParent(mother.transform, false);
                carts.GetComponent<RectTransform>().sizeDelta = control.samplecart.GetComponent<RectTransform>().sizeDelta;
                carts.GetComponent<Text>().text = col["cartnumber"].ToString();


                carts.transform.localScale = control.samplecart.GetComponent<RectTransform>().localScale;

            }
            mother.transform.parent.gameObject.SetActive(false);
        }
		// The three leaderboards share the medals array and are filled by entry index. topplayer
		// numbers are divided by 10 in integer arithmetic, so 1234 shows as 123.
		if(message["key"].ToString()=="topwins" || message["key"].ToString()=="tophand" || message["key"].ToString() == "topplayer" ){
			for(int i=0;i<message.Count-1;i++){
				
				JsonData col= JsonMapper.ToObject(message[i.ToString()].ToString());
				if(message["key"].ToString() == "topplayer"){
					control.medals[i].set(col["username"].ToString(),(Convert.ToInt32(col["number"].ToString())/10).ToString());		
				}else{
				control.medals[i].set(col["username"].ToString(),col["number"].ToString());
				}
			}
			control.gpt[34].SetActive(false);
		}
		if(message["key"].ToString()=="listtransection"){
			Debug.Log("now here");
            GameObject mother = GameObject.Find("mother_transection");

			for(int i=0;i<message.Count-1;i++){
                JsonData col;
				col= JsonMapper.ToObject(message[i.ToString()].ToString());
				GameObject row;
				row = Instantiate(control.sampletransection, new Vector3(2, 0, 0), Quaternion.identity);
				Debug.Log(i);
				row.transform.SetParent(mother.transform, false);
				row.GetComponent<RectTransform>().sizeDelta=control.sampletransection.GetComponent<RectTransform>().sizeDelta;
				row.GetComponent<rowgame>().set_transection(col["time"].ToString(),col["cheap"].ToString(),col["status"].ToString(),col["num"].ToString(),col["description"].ToString());
			
				row.transform.localScale = control.sampletransection.GetComponent<RectTransform>().localScale;
			}
            control.checktransection = true;
            control.waitingtransection.SetActive(false);

        }

		// Chats from a manager (manager "1") use the gpt[58] template; all others use gpt[59].
		// lastid in PlayerPrefs is raised to the largest num seen and is never lowered here.
		if(message["key"].ToString()=="listchat"){
            GameObject mother = GameObject.Find("mother_chat");


			for(int i=0;i<message.Count-1;i++){

				GameObject row;
				JsonData col;
				try{
				
				col= JsonMapper.ToObject(message[i.ToString()].ToString());
                }catch(Exception E){
					return;
				}
				if (col["manager"].ToString()=="1")
                {
                    row = Instantiate(control.gpt[58], new Vector3(2, 0, 0), Quaternion.identity);
                    row.GetComponent<RectTransform>().sizeDelta = control.gpt[58].GetComponent<RectTransform>().sizeDelta;
                    row.transform.localScale = control.gpt[58].GetComponent<RectTransform>().localScale;
                }
				else{
					row = Instantiate(control.gpt[59], new Vector3(2, 0, 0), Quaternion.identity);
					row.GetComponent<RectTransform>().sizeDelta=control.gpt[59].GetComponent<RectTransform>().sizeDelta;
					row.transform.localScale = control.gpt[59].GetComponent<RectTransform>().localScale;
				}
				if(PlayerPrefs.GetInt("lastid")<Convert.ToInt32(col["num"].ToString())){
					PlayerPrefs.SetInt("lastid",Convert.ToInt32(col["num"].ToString()));
				}
		
				
                row.transform.SetParent(mother.transform, false);
				
				row.GetComponent<chat>().set(col["text"].ToString(),control.avatarstring);
			}

		}
		if(message["key"].ToString()=="newchat"){
			if(message["result"].ToString()=="1"){
                GameObject mother = GameObject.Find("mother_chat");


				GameObject row;
				
				
					row = Instantiate(control.gpt[59], new Vector3(2, 0, 0), Quaternion.identity);
					row.GetComponent<RectTransform>().sizeDelta=control.gpt[59].GetComponent<RectTransform>().sizeDelta;
					row.transform.localScale = control.gpt[59].GetComponent<RectTransform>().localScale;

                row.transform.SetParent(mother.transform, false);
				
				row.GetComponent<chat>().set(message["text"].ToString(),control.avatarstring);

				
			}else{
				control.alarms(42);
			}
		}
		// Result "6" closes the payment UI, hides gpt[35] itself and returns. Any other result is
		// a JSON string with a "message" field; if it cannot be parsed, only gpt[35] is hidden and
		// the method returns. A message equal to the fixed success literal is shown through
		// PersianMaker with newlines removed, the returned money is added, and bank[0..9] is
		// cleared. Any other message is shown unchanged. Both outcomes then reset
		// checktransection, the panels and bankcontrol.
		if(message["key"].ToString()=="bank"){
			if(message["result"].ToString()=="6"){
				control.alarms(93);
				control.gpt[35].SetActive(false);
                control.checktransection = false;
                control.gpt[35].SetActive(false);
                control.gpt[33].SetActive(false);
                control.gpt[71].SetActive(true);
                control.bankcontrol=0;
				return;
			}
			JsonData col;
			try{
               col = JsonMapper.ToObject(message["result"].ToString());
            }catch(Exception E){
				control.gpt[35].SetActive(false);
				return;
			}
			if(col["message"].ToString()=="عملیات موفق"){
				PersianMaker converter= new PersianMaker();
				control.alarmss(converter.ToPersian(col["message"].ToString()).Replace("\n",string.Empty));
				control.username.money+=Convert.ToInt32(message["money"].ToString());
				control.setobj.setmoney(control.username.money);
				for(int i=0;i<10;i++){
					control.bank[i].text=string.Empty;
				}
                control.checktransection = false;
            }else{
				control.alarmss(col["message"].ToString());
			}
            control.checktransection = false;
			control.gpt[35].SetActive(false);
            control.gpt[33].SetActive(false);
            control.gpt[71].SetActive(true);

            control.bankcontrol=0;

		}
		if(message["key"].ToString()=="judgement"){
			if(message["result"].ToString()=="1"){
				control.alarms(61);
				control.gpt[39].SetActive(false);
				control.gpt[40].SetActive(true);
				control.gpt[38].GetComponent<InputField>().text=string.Empty;
				control.gpt[84].SetActive(false);

			}  else{
				control.alarms(42);
			}



		}
		// Success clears the four cards fields.
		if(message["key"].ToString()=="newcart"){
			if(message["result"].ToString()=="1"){
				control.alarms(54);
				for(int i=0;i<4;i++){
					control.cards[i].text=string.Empty;
				}


			}else if(message["result"].ToString()=="3"){
				control.alarms(83);
			}else if(message["result"].ToString()=="4"){
				control.alarms(84);
			}  else{
				control.alarms(42);
			}
				control.gpt[35].SetActive(false);
		}

		// Compares against the name typed in inputf[0], not the session user, so it also applies
		// before login completes.
		if(message["key"].ToString()=="anotherplayer" && message["username"].ToString()==control.inputf[0].text){
			control.alarms(62);
		}
		if(message["key"].ToString()=="listtransfer"){
			GameObject mother = GameObject.Find("mother_transfer");
			for (int i = 0; i < message.Count - 1; i++)
            {
                
                JsonData col = JsonMapper.ToObject(message[i.ToString()].ToString());
                GameObject row;
                row = Instantiate(control.sampletransfer, new Vector3(1, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.sampletransfer.GetComponent<RectTransform>().sizeDelta;
                row.GetComponent<rowgame>().set_transfer(col["money"].ToString(), col["user2"].ToString(), col["time"].ToString());

                row.transform.localScale = control.sampletransfer.GetComponent<RectTransform>().localScale;
			}
			control.gpt[35].SetActive(false);

		}
		// Uses the same set_transfer row setter as listtransfer, but with the samplerake template.
		// checkrake records that the list was loaded.
		if(message["key"].ToString()=="listrake"){
            GameObject mother = GameObject.Find("mother_rake");
            for (int i = 0; i < message.Count - 1; i++)
            {

                JsonData col = JsonMapper.ToObject(message[i.ToString()].ToString());
                GameObject row;
                row = Instantiate(control.samplerake, new Vector3(1, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.samplerake.GetComponent<RectTransform>().sizeDelta;
                row.GetComponent<rowgame>().set_transfer(col["money"].ToString(), col["user2"].ToString(), col["time"].ToString());

                row.transform.localScale = control.samplerake.GetComponent<RectTransform>().localScale;
            }
            control.checkrake = true;
		}

		if(message["key"].ToString()=="listticket"){
			GameObject mother= GameObject.Find("mother_listticket");
			
			
			for(int i=0;i<message.Count-1;i++){
				JsonData col= JsonMapper.ToObject(message[i.ToString()].ToString());
				
				GameObject row;
				row = Instantiate(control.samplelistticket, new Vector3(2, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.samplelistticket.GetComponent<RectTransform>().sizeDelta;
                row.GetComponent<rowgame>().set_ticket(col["num"].ToString(), col["topic"].ToString(),col["priority"].ToString(),col["title"].ToString(),col["time"].ToString(),col["text"].ToString(),col["close"].ToString());

				row.transform.localScale = control.samplelistticket.GetComponent<RectTransform>().localScale;
			}
			control.gpt[35].SetActive(false);

		}
		if(message["key"].ToString()=="listcashout"){
			GameObject mother = GameObject.Find("mother_cashout");
			for (int i = 0; i < message.Count - 1; i++)
			{
				JsonData col = JsonMapper.ToObject(message[i.ToString()].ToString());
				GameObject row;
				row = Instantiate(control.samplecashout, new Vector3(2, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.samplecashout.GetComponent<RectTransform>().sizeDelta;
                row.GetComponent<rowgame>().set_cashout(col["num"].ToString(), col["money"].ToString(), col["cart"].ToString(), col["time"].ToString(), col["checks"].ToString(),col["fill"].ToString());
				row.transform.localScale = control.samplecashout.GetComponent<RectTransform>().localScale;
			}
			control.gpt[35].SetActive(false);

		}
		if(message["key"].ToString()=="listjudgement"){
            GameObject mother = GameObject.Find("mother_judgment");
            for (int i = 0; i < message.Count - 1; i++)
            {
                JsonData col = JsonMapper.ToObject(message[i.ToString()].ToString());
                GameObject row;
                row = Instantiate(control.samplejudgment, new Vector3(2, 0, 0), Quaternion.identity);

                row.transform.SetParent(mother.transform, false);
                row.GetComponent<RectTransform>().sizeDelta = control.samplejudgment.GetComponent<RectTransform>().sizeDelta;

                row.GetComponent<rowgame>().set_jud(col["gamenumber"].ToString(), col["cheap"].ToString(), col["result"].ToString(), col["user1"].ToString(), col["user2"].ToString(), col["resulttxt"].ToString(), col["text"].ToString());
                row.transform.localScale = control.samplejudgment.GetComponent<RectTransform>().localScale;
            }
            control.gpt[35].SetActive(false);

        }
		// In observer mode a roll is shown only once the board snapshot is ready. username2's roll
		// goes to otherdice and the dice sprites; username1's goes to tempdicenumber and the
		// mydice sprites. The handler returns in every observer case. As a player, only the
		// opponent's roll is shown, and only if its id is not older than otheridcommand; it clears
		// dicecontrol and plays the opponent dice animation.
		if(message["key"].ToString()=="dice"){


			if(control.observe){

                if (control.observerinfo.MapIsReady)
                {
                    if (message["username"].ToString() == control.observerinfo.username2)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            control.mydice[i].GetComponent<SpriteRenderer>().enabled = false;
                            control.mydicem[i].GetComponent<SpriteRenderer>().enabled = false;

                        }
                        control.otherdice[0] = Convert.ToInt32(message["col1"].ToString());
                        control.otherdice[1] = Convert.ToInt32(message["col2"].ToString());
                        for (int i = 0; i < 2; i++)
                        {

                            control.dicem[i].GetComponent<SpriteRenderer>().enabled = false;
                            control.dice[i].GetComponent<SpriteRenderer>().enabled = true;
                            control.dice[i].GetComponent<Animator>().enabled = true;
                            control.dice[i].GetComponent<Animator>().Play(0);


                        }






                    }

                    if (message["username"].ToString() == control.observerinfo.username1)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            control.mydice[i].GetComponent<SpriteRenderer>().enabled = false;
                            control.mydicem[i].GetComponent<SpriteRenderer>().enabled = false;

                        }
                        control.tempdicenumber[0] = Convert.ToInt32(message["col1"].ToString());
                        control.tempdicenumber[1] = Convert.ToInt32(message["col2"].ToString());

                        for (int i = 0; i < 2; i++)
                        {
                            control.mydicem[i].GetComponent<SpriteRenderer>().enabled = false;
                            control.mydice[i].GetComponent<SpriteRenderer>().enabled = true;
                            control.mydice[i].GetComponent<Animator>().enabled = true;
                            control.mydice[i].GetComponent<Animator>().Play(0);


                        }






                    }

                }



                return;
            }




			if(message["username"].ToString()==control.otherusername.username){
               // The difference must be zero or more, so a roll with the same id as the last
               // accepted move is still shown. With otheridcommand 7, id 7 passes and id 6 does
               // not.
               if((Convert.ToInt32(message["id"].ToString())-control.otheridcommand)>=0){
				control.dicecontrol=false;
				for(int i=0;i<2;i++){
					control.mydice[i].GetComponent<SpriteRenderer>().enabled=false;
						control.mydicem[i].GetComponent<SpriteRenderer>().enabled=false;

				}
				control.otherdice[0]=Convert.ToInt32(message["col1"].ToString());
				control.otherdice[1]=Convert.ToInt32(message["col2"].ToString());
				for(int i=0;i<2;i++){
					
						control.dicem[i].GetComponent<SpriteRenderer>().enabled=false;
						control.dice[i].GetComponent<SpriteRenderer>().enabled=true;
						control.dice[i].GetComponent<Animator>().enabled=true;
						control.dice[i].GetComponent<Animator>().Play(0);
						
						
				}
                }
















			}
		}

		// otherusername names the recipient. An emoji sent to this user plays on gpt[53], and one
		// this user sent plays on gpt[54]. num is an index into listemoji.
		if(message["key"].ToString()=="emoji"){

			if(message["otherusername"].ToString()==control.username.username){


				control.gpt[53].GetComponent<Image>().sprite=control.listemoji[Convert.ToInt32(message["num"].ToString())].gameObject.GetComponent<Image>().sprite;

				control.gpt[53].GetComponent<Animation>().Play("emoji");
			}
			if(message["username"].ToString()==control.username.username){


				control.gpt[54].GetComponent<Image>().sprite=control.listemoji[Convert.ToInt32(message["num"].ToString())].gameObject.GetComponent<Image>().sprite;
				control.gpt[54].GetComponent<Animation>().Play("emoji");
			}
		}
		// An opponent's loss counts a hand for this player and reports the win with this player's
		// colour.
		if(message["key"].ToString()=="loss"){
			if(message["username"].ToString()==control.otherusername.username){
				control.roomname.mywinhand++;
				control.sendeventwin(control.myturn);

				

			}
		}

        // Resets controlsendeventwin and checkifcontrol; after three seconds startcheckifuser2
        // decides what follows.
        if (message["key"].ToString() == "checkifuser2"){
            if(message["username"].ToString() == control.username.username)
            {
                control.controlsendeventwin = -1;

                checkifcontrol = false;
                StartCoroutine(startcheckifuser2());

            }
        }
		// The whole message is ignored while busymove is set. Observers apply moves only from
		// observerinfo.nowturn and then switch the turn. A player accepts an opponent move only
		// when not changing hands and when the id is exactly one above otheridcommand. An accepted
		// move is animated, acknowledged with an "ok" request, and restarts the turn timer. A move
		// echo carrying this user's name moves the timer to the opponent side. Exceptions are
		// logged through setlog.
		if(message["key"].ToString()=="move"){
            if (control.busymove)
            {
                return;
            }
            try
            {
                if (control.observe)
                {
                    if (control.observerinfo.MapIsReady)
                    {
                            if (message["username"].ToString() == control.observerinfo.nowturn)
                            {
                                int moves = 0;
                                // A move message carries up to four moves in field pairs col1/col2
                                // through col7/col8, each value shifted by +1. A pair is used only
                                // if the shifted first value is above -99, so raw values of -100
                                // or less mark an unused slot. After the shift, 0 is remapped: 0
                                // in the first value becomes 26, and 0 in the second becomes 25.
                                // Raw -1 and -1 therefore give setslice(25, 26), since setslice
                                // takes the second value first.
                                int col1 = Convert.ToInt32(message["col1"].ToString()) + 1;
                                int col2 = Convert.ToInt32(message["col2"].ToString()) + 1;

                                if (col1 > -99)
                                {
                                    if (col2 == 0)
                                    {
                                        col2 = 25;
                                    }

                                    if (col1 == 0)
                                    {
                                        col1 = 26;
                                    }
                                    control.setslice(col2, col1);
                                    moves++;

                                }
                                col1 = Convert.ToInt32(message["col3"].ToString()) + 1;
                                col2 = Convert.ToInt32(message["col4"].ToString()) + 1;

                                if (col1 > -99)
                                {
                                    if (col2 == 0)
                                    {
                                        col2 = 25;
                                    }

                                    if (col1 == 0)
                                    {
                                        col1 = 26;
                                    }
                                    control.setslice(col2, col1);
                                    moves++;

                                }
                                col1 = Convert.ToInt32(message["col5"].ToString()) + 1;
                                col2 = Convert.ToInt32(message["col6"].ToString()) + 1;

                                if (col1 > -99)
                                {
                                    if (col2 == 0)
                                    {
                                        col2 = 25;
                                    }

                                    if (col1 == 0)
                                    {
                                        col1 = 26;
                                    }
                                    control.setslice(col2, col1);
                                    moves++;

                                }
                                col1 = Convert.ToInt32(message["col7"].ToString()) + 1;
                                col2 = Convert.ToInt32(message["col8"].ToString()) + 1;

                                if (col1 > -99)
                                {
                                    if (col2 == 0)
                                    {
                                        col2 = 25;
                                    }

                                    if (col1 == 0)
                                    {
                                        col1 = 26;
                                    }
                                    control.setslice(col2, col1);
                                    moves++;

                                }
                                // moves counts the used slots, from 0 to 4, and tells moveothers
                                // how many staged moves to play.
                                StartCoroutine(control.moveothers(moves));

                                control.observerControl.ChangeTurn();

                            }
                    }

                    return;
                }
				control.forbiddenpawn=null;
                control.setlog(message.ToString());
                Debug.Log(control.otherusername.username);
                Debug.Log(message["id"].ToString()+"   "+control.otheridcommand);
				// The id test keeps delivery strictly ordered. With otheridcommand 7, id 8 is
				// applied, while a repeated 8 or a skipped-ahead 10 is ignored. cansend, reciveok
				// and clearslice run before the ingame check. otheridcommand is updated only after
				// that check, so outside a game it keeps its old value.
				if(control.inchangehand==false)
				if(Convert.ToInt32(message["id"].ToString())-control.otheridcommand==1){
					Debug.Log("xxx1");
                    if (message["username"].ToString()==control.otherusername.username){
					    control.cansend=true;
						control.reciveok();
						control.clearslice();
						if(control.ingame==false){
							return;

						}
						if(control.otherusername.timebankcontrol){
							control.otherusername.timebankcontrol=false;
							control.gpt[55].SetActive(false);
				
					}
					control.otheridcommand=Convert.ToInt32(message["id"].ToString());
					int moves =0;
					int col1=Convert.ToInt32(message["col1"].ToString())+1;
					int col2=Convert.ToInt32(message["col2"].ToString())+1;

					if(col1>-99){
						if(col2==0){
							col2=25;
						}

						if(col1==0){
							col1=26;
						}
						control.setslice(col2,col1);
						moves++;
						
					}
					col1=Convert.ToInt32(message["col3"].ToString())+1;
					col2=Convert.ToInt32(message["col4"].ToString())+1;
					
					if(col1>-99){
						if(col2==0){
							col2=25;
						}
						
						if(col1==0){
							col1=26;
						}
						control.setslice(col2,col1);
						moves++;
						
					}
					col1=Convert.ToInt32(message["col5"].ToString())+1;
					col2=Convert.ToInt32(message["col6"].ToString())+1;
					
					if(col1>-99){
						if(col2==0){
							col2=25;
						}
						
						if(col1==0){
							col1=26;
						}
						control.setslice(col2,col1);
						moves++;
						
					}
					col1=Convert.ToInt32(message["col7"].ToString())+1;
					col2=Convert.ToInt32(message["col8"].ToString())+1;
					
					if(col1>-99){
						if(col2==0){
							col2=25;
						}
						
						if(col1==0){
							col1=26;
						}
						control.setslice(col2,col1);
						moves++;
						
					}
					StartCoroutine(control.moveothers(moves));
					// After the opponent's move it is this player's turn, so nowturn takes
					// myturn's colour.
					if(control.myturn=="black"){
						control.nowturn="black";
					}else{
						control.nowturn="white";
					}

						if(control.poyancontrol){
							control.changedicenorafkan();
						}

					
					// Sends the accepted id back to the opponent. The "ok" branch of this method
					// compares such an id with myidcommand when the sender is the opponent.
					control.weber.add ("id",message["id"].ToString());
					control.weber.add ("username",control.username.username);
					control.weber.add ("otherusername",control.otherusername.username);
						control.weber.webconnect("ok");
						

					// The turn timer moves to this player's side: timer1 and the gpt[12] text,
					// restarted at 39.
					control.timergamef =39;
				control.timergame=control.timer1;
				control.timertext=control.gpt[12].GetComponent<Text>();
				control.timergamef =39;
					StartCoroutine(control.showroll(moves));




					// When dicecontrol is set, the move also carries the opponent's next dice.
					// dicecontrol stays set unless both dice are non-zero, so after a move with a
					// zero die it keeps expecting dice on later moves.
					if(control.dicecontrol){
						Debug.Log("dice roll");
						if(Convert.ToInt32(message["dice1"].ToString())!=0 && Convert.ToInt32(message["dice2"].ToString())!=0){
							control.dicecontrol=false;
						}

						
						for(int i=0;i<2;i++){
							control.mydice[i].GetComponent<SpriteRenderer>().enabled=false;
							control.mydicem[i].GetComponent<SpriteRenderer>().enabled=false;
							
						}
						control.otherdice[0]=Convert.ToInt32(message["dice1"].ToString());
						control.otherdice[1]=Convert.ToInt32(message["dice2"].ToString());
						
						for(int i=0;i<2;i++){
							
							control.dicem[i].GetComponent<SpriteRenderer>().enabled=false;
							control.dice[i].GetComponent<SpriteRenderer>().enabled=true;
							control.dice[i].GetComponent<Animator>().enabled=true;
							control.dice[i].GetComponent<Animator>().Play(0);
							
							
						}
					}
				}
				}
                

				// An echo of this user's own move runs whatever the id test decided. The timer
				// moves to the opponent side (timer2, gpt[13], 39) if it is not already there.
				// wifi[1] is deactivated, oksendme is set and oksendtimeme restarts at 0 while
				// waiting for the opponent's "ok".
				if(message["username"].ToString()==control.username.username){


					if(control.timergame!=control.timer2){

						control.timergame=control.timer2;
						control.timertext=control.gpt[13].GetComponent<Text>();
						control.timergamef =39;

					}
					if(control.username.timebankcontrol){
						control.username.timebankcontrol=false;
						control.gpt[55].SetActive(false);
						
					}
				control.wifi[1].active=false;
				control.oksendme=true;
				control.oksendtimeme=0;
			}

            }catch(Exception E){
				control.setlog("move"+E);
			}
		}

		// Observers get alarm 98 and a new observed hand after three seconds. When this user won
		// the hand, tablob.win(1) runs once, or twice when mars is "1". nowturn then becomes
		// myturn and newrnadwait starts the next hand. audiob[6] is stopped in the non-observer
		// cases.
		if(message["key"].ToString()=="winhand"){
			try {
				if (control.observe)
				{

                        control.alarms(98);
                    
                    StartCoroutine(waitnewhandobserve());
					return;

				}



				if(message["username"].ToString()==control.username.username){
                        if (message["mars"].ToString() == "1")
                        {
                            control.tablob.win(1);
                        }
                        control.tablob.win(1);
                        control.nowturn=control.myturn;
					StartCoroutine(control.newrnadwait());


				}else if(message["username"].ToString()==control.otherusername.username){


				}
				control.audiob[6].Stop();
	
			}catch(Exception E){
				control.setlog("winhand"+E);
			}
		}
		// Observers leave observe mode with alarm 97. In tournament mode the method returns early
		// when tm.checkwinduplicate, given the raw text, is true. The winner side adds the room
		// money less commission, plays a sound and raises level and win counts; in tournament mode
		// it also reports to tm and shows canvases[4]. The loser side deducts the full room money;
		// in tournament mode it also leaves the room and finishes the tournament.
		if(message["key"].ToString()=="win"){
			try {
				if (control.observe) {

                    control.OutObserve();
                    control.alarms(97);
                        
                    

					return;
				}
                    if (control.gettypegame()=="tm" && control.tm.checkwinduplicate(s))
                    {

                        return;
                    }

				control.gpt[94].GetComponent<InputField>().text=message["ramz"].ToString();

				if(message["username"].ToString()==control.username.username){

                        if (message["mars"].ToString() == "1")
                        {
                            control.tablob.win(1);
                        }
				control.gpt[55].SetActive(false);
						control.tablob.win(1);
						// Integer arithmetic multiplies before dividing. Room money 1000 with comm
						// 10 gives share 90 and a gain of 1000*90/100 = 900. Dividing first would
						// drop the remainder for small amounts.
						int share = 100-control.roomname.comm;
						if(control.gettypegame()!="tm"){
							control.username.money+=Convert.ToInt32(control.roomname.money)*share/100;

							control.setobj.setmoney(control.username.money);
						control.audiob[9].Play();
                        
					}
						control.username.level+=10;
					control.setobj.setlevel(control.username.level);
					control.gpt[3].GetComponent<Text>().text="You win!";
					control.gpt[4].SetActive(true);
					control.gpt[14].GetComponent<winlossbox>().set(1);
					control.username.play++;
					control.username.win++;
					control.honors[15].text=control.username.play.ToString();
					control.honors[16].text=control.username.win.ToString();
						if(control.gettypegame()=="tm"){
                            control.tm.win(control.username.username,control.otherusername.username);
                            control.gpt[4].SetActive(false);
                            control.gpt[1].SetActive(false);
                            control.canvases[4].SetActive(true);
						}
                        control.finishgame();

                }else if(message["username"].ToString()==control.otherusername.username){


                        // A mars win by the opponent counts an extra hand and calls tablob.win(0)
                        // twice, mirroring the winner side's double win(1).
                        if (message["mars"].ToString() == "1")
                        {
                            control.tablob.win(0);

                            control.roomname.otherwinhand++;
                        }
				control.gpt[55].SetActive(false);
				control.roomname.otherwinhand++;
				control.tablob.win(0);

                        control.gpt[94].GetComponent<InputField>().text = message["ramz"].ToString();

                        control.audiob[10].Play();
						if(control.gettypegame()!="tm"){
							control.username.money-=Convert.ToInt32(control.roomname.money);
						control.setobj.setmoney(control.username.money);
						}
						control.username.level+=10;
						control.username.play++;
						control.honors[15].text=control.username.play.ToString();
						control.setobj.setlevel(control.username.level);
						control.gpt[4].SetActive(true);
						control.gpt[14].GetComponent<winlossbox>().set(0);
						control.gpt[3].GetComponent<Text>().text="You loss!";
						control.finishgame();
						if(control.gettypegame()=="tm"){
							control.leftroom();
							control.finishtm();

						}

					}
				control.audiob[6].Stop();
			}catch(Exception E){
				control.setlog("win"+E);

			}
		}

		// Passes on tournament results for games this user did not win. This user's own wins
		// already reach tm.win in the "win" branch, so they are skipped here.
		if(message["key"].ToString()=="winintm"){
            if (message["winner"].ToString() != control.username.username)
            {
                control.tm.win(message["winner"].ToString(), message["losser"].ToString());
            }

		}

		// Accepts only the opponent's acknowledgement of the command id currently in myidcommand;
		// an older id is ignored. It hands the timer to the opponent side and clears oksendme,
		// which the own-move echo set.
		if(message["key"].ToString()=="ok"){
			if(message["username"].ToString()==control.otherusername.username){
				if(message["id"].ToString()==control.myidcommand.ToString())
				{

				control.reciveok();
				control.wifi[2].active=false;
				control.timergame=control.timer2;
				control.timertext=control.gpt[13].GetComponent<Text>();
				control.timergamef =39;
				control.oksendme=false;

			}






			}
		}
		// Reached by every message that did not return earlier.
		control.gpt[35].SetActive(false);
	}

    /// <summary>
    /// Started when a win report needs another try. It waits three seconds, then sends the win
    /// again with this player's colour. Each failing reply starts another retry.
    /// </summary>
    public IEnumerator sendeventwintry()
    {
        yield return new WaitForSeconds(3);
        control.sendeventwin(control.myturn);
    }

    /// <summary>
    /// After an observed hand ends, waits three seconds, then resets the observer dice, starts the
    /// new observed hand and switches the turn, in that order.
    /// </summary>
    public IEnumerator waitnewhandobserve()
    {
        yield return new WaitForSeconds(3);
                                control.newrandObserver(-1);
                               control.newhandObserve();
        control.observerControl.ChangeTurn();

    }
    /// <summary>
    /// checkifcontrol is false when this starts, and nowcheck runs if it became true during the
    /// wait. Otherwise the opponent's timebank decides: above zero shows disconnectalarm(1), and
    /// zero or less calls nowcheck directly.
    /// </summary>
    public IEnumerator startcheckifuser2()
    {
        yield return new WaitForSeconds(3);
        if (checkifcontrol)
        {
            control.nowcheck();


        }
        else
        {
            

        if (control.otherusername.timebank > 0)
        {
            control.disconnectalarm(1);
                Debug.Log("here");
            }
        else
        {
            control.nowcheck();
        }
        }
    }



	/// <summary>
	/// Fetches a small JSON document from a fixed web address with WWW and reads its "ip" field.
	/// The ip and the email typed in myemail[0] are added to the weber request, and bank() sends
	/// it. A request error or a parse failure instead closes the payment UI and resets
	/// checktransection and bankcontrol, the same cleanup as bank result 6.
	/// </summary>
	public IEnumerator getip(){
		WWW www = new WWW("https://api.ipify.org/?format=json");
		
		yield return www;
		
		if (www.error == null)
		{
			try {
				JsonData message= JsonMapper.ToObject(www.text);
				control.iplocation=message["ip"].ToString();
				control.weber.add2("ip",control.iplocation);
				control.weber.add2("email",control.myemail[0].GetComponent<InputField>().text);
				control.weber.bank();
			

			} catch (Exception EE) {
				control.gpt[35].SetActive(false);
                control.checktransection = false;
                control.gpt[35].SetActive(false);
                control.gpt[33].SetActive(false);
                control.gpt[71].SetActive(true);
                control.bankcontrol=0;

			}
		}
		else
		{
			control.gpt[35].SetActive(false);
            control.checktransection = false;
            control.gpt[35].SetActive(false);
            control.gpt[33].SetActive(false);
            control.gpt[71].SetActive(true);
            control.bankcontrol=0;
        }
	}

	/// <summary>
	/// Puts the client in observe mode and plays this side's dice animation with the fixed values 4
	/// and 1. It uses the same steps the observer dice branch uses for username1.
	/// </summary>
	public void test(){
		control.observe=true;

		for(int i=0;i<2;i++){
			control.mydice[i].GetComponent<SpriteRenderer>().enabled=false;
			control.mydicem[i].GetComponent<SpriteRenderer>().enabled=false;
			
		}
		control.tempdicenumber[0]=4;
		control.tempdicenumber[1]=1;
		for(int i=0;i<2;i++){
			control.mydicem[i].GetComponent<SpriteRenderer>().enabled=false;
			control.mydice[i].GetComponent<SpriteRenderer>().enabled=true;
			control.mydice[i].GetComponent<Animator>().enabled=true;
			control.mydice[i].GetComponent<Animator>().Play(0);
			
			
		}

	}

    /// <summary>
    /// Handles the enfegar round game with the same parse-and-dispatch pattern as getdata,
    /// including the first-message captcha request and the checkwin retry on unparsable text.
    /// Unlike getdata, it logs every raw message and does not hide gpt[35] at the end.
    /// </summary>
    public void getdata2(string s)
    {
        Debug.Log(s);
        if (firstlogin == 0)
        {
            control.Cap[0].getcapcha();
            firstlogin = 1;
        }

        if (control.nowbtn != null)
        {
            control.nowbtn.SetActive(true);
        }



        JsonData message;
        try
        {
            message = JsonMapper.ToObject(s);
        }
        catch (Exception E)
        {
            Debug.Log("not" + E);
            if (s.Contains("order") && s.Contains("checkwin"))
            {
                StartCoroutine(sendeventwintry());
            }

            control.gpt[35].SetActive(false);

            return;
        }
        // Syncs a running round. If gamenumber matches the current turn, intime becomes
        // nownumber/1000, so 2500 gives 2.5. If the client was not yet in game, the round board is
        // started as in "startgame". A different gamenumber resets the client to the pregame state
        // as "finishgame" does, but adds no history entry and starts no autobet.
        if (message["key"].ToString() == "continue")
        {
            if (message["gamenumber"].ToString() == control.enfegar.turn)
            {
                if (control.enfegar.status == "ingame")
                {
                    control.enfegar.intime = float.Parse(message["nownumber"].ToString()) / 1000;
                }
                else
                {
                    control.enfegar.intime = float.Parse(message["nownumber"].ToString()) / 1000;

                    // intime is assigned, reset to 0 by the startgame steps, and assigned again,
                    // so its final value is nownumber/1000.
                    control.enfegar.status = "ingame";
                    control.enfegar.turn = message["gamenumber"].ToString();
                    control.enfegar.intime = 0;
                    control.enfegar.pregame = false;
                    control.enfegar.ingame = true;
                    control.enfegar.board[0].SetActive(true);
                    control.enfegar.board[1].SetActive(false);
                    control.enfegar.board[2].GetComponent<Animation>().Play("chartlinestart");
                    if (control.enfegar.stopbetnow[0] != "-")
                    {
                        control.enfegar.siah.SetActive(true);
                    }
                    control.enfegar.betbtn.GetComponent<Button>().interactable = false;
                    control.enfegar.intime = float.Parse(message["nownumber"].ToString()) / 1000;
                }

            }
            else
            {
                control.enfegar.status = "pregame";
                control.enfegar.mothergraph.GetComponent<StreamingGraph>().delete();
                control.enfegar.board[0].SetActive(false);
                control.enfegar.turn = message["gamenumber"].ToString();
                control.enfegar.board[1].SetActive(true);
                control.enfegar.txt[0].text = "Finish Round";
                control.enfegar.pregame = true;
                control.enfegar.pretime = 10;
                control.enfegar.ingame = false;
                control.enfegar.number[0].color = control.enfegar.color[0];
                control.enfegar.txt[1].gameObject.SetActive(false);
                control.enfegar.cl = 3;
                control.enfegar.finishgame();
                // Both stopbetnow slots go back to "-", the value the round-start code compares
                // against before showing siah.
                control.enfegar.stopbetnow[0] = "-";
                control.enfegar.stopbetnow[1] = "-";
                control.enfegar.siah.SetActive(false);
                if (control.enfegar.status == "ingame")
                {
                    control.enfegar.intime = float.Parse(message["nownumber"].ToString()) / 1000;

                    control.enfegar.status = "ingame";
                    control.enfegar.turn = message["gamenumber"].ToString();
                    control.enfegar.intime = 0;
                    control.enfegar.pregame = false;
                    control.enfegar.ingame = true;
                    control.enfegar.board[0].SetActive(true);
                    control.enfegar.board[1].SetActive(false);
                    control.enfegar.board[2].GetComponent<Animation>().Play("chartlinestart");
                    if (control.enfegar.stopbetnow[0] != "-")
                    {
                        control.enfegar.siah.SetActive(true);
                    }
                    control.enfegar.betbtn.GetComponent<Button>().interactable = false;
                    control.enfegar.intime = float.Parse(message["nownumber"].ToString()) / 1000;
                }
                Debug.Log("in other game");
            }
        }

        // On connection the client logs in to enfegar. If an earlier login already succeeded (beep
        // set), cont is also called.
        if (message["key"].ToString() == "enfegarconnected")
        {
            control.loginenfegar();
            if (control.enfegar.beep)
            {
                control.enfegar.cont();
            }
          
        }



        // Only the first successful login sets up the game screen. Once beep is set, later login
        // replies only hide the disconnect panel, which is hidden in every case.
        if (message["key"].ToString() == "loginenfegar")
        {
            if (!control.enfegar.beep)
            {
                if (message["result"].ToString() == "1")
                {
                    control.enfegar.status = "wait";
                    control.enfegar.beep = true;
                    control.enfegar.startgame();
                    control.enfegar.board[1].SetActive(true);
                    control.enfegar.txt[0].text = "please wait for the next round...";
                    control.enfegar.txt[1].text = string.Empty;
                    control.enfegar.chip.text = message["money"].ToString();
                    control.enfegar.usernamelabel.text = message["username"].ToString();
                    control.enfegar.set_money(message["money"].ToString());

                    control.gpt[95].SetActive(true);

                    control.enfegar.totalplayer.text = "0";
                    control.enfegar.winplayer.text = "0";

                    control.audiob[0].Stop();

                }
            }
            control.enfegar.disconnect.SetActive(false);

        }
        if (message["key"].ToString() == "prestart")
        {

        }
        // Ends a round. The history entry is written with this round's stop values before
        // stopbetnow is reset to "-", so the order of those lines matters. The bet result is shown
        // in number[0] and autobet starts.
        if (message["key"].ToString() == "finishgame")
        {
            control.enfegar.status = "pregame";
            control.enfegar.board[0].SetActive(false);
            control.enfegar.turn = message["gamenumber"].ToString();
            control.enfegar.board[1].SetActive(true);
            control.enfegar.txt[0].text = "Finish Round";
            control.enfegar.pregame = true;
            control.enfegar.pretime = 10;
            control.enfegar.ingame = false;
            control.enfegar.number[0].color = control.enfegar.color[0];
            control.enfegar.txt[1].gameObject.SetActive(false);
            control.enfegar.cl = 3;
            control.enfegar.finishgame();
            control.enfegar.newhistory(message["bet"].ToString(), control.enfegar.stopbetnow[0], control.enfegar.stopbetnow[1]);
            control.enfegar.stopbetnow[0] = "-";
            control.enfegar.stopbetnow[1] = "-";

            control.enfegar.siah.SetActive(false);
            control.enfegar.number[0].text = message["bet"].ToString();
            StartCoroutine(control.enfegar.autobet());
        }


        if (message["key"].ToString() == "beep" && message["result"].ToString()=="1")
        {
            control.enfegar.beepenf();
        }

        // Starts a round: the chart board is shown, its animation is played and betting is
        // disabled. siah is shown only when stopbetnow[0] holds something other than "-".
        if (message["key"].ToString() == "startgame")
        {
            control.enfegar.status = "ingame";
            control.enfegar.turn = message["gamenumber"].ToString();
            control.enfegar.intime = 0;
            control.enfegar.pregame = false;
            control.enfegar.ingame = true;
            control.enfegar.board[0].SetActive(true);
            control.enfegar.board[1].SetActive(false);
            control.enfegar.board[2].GetComponent<Animation>().Play("chartlinestart");
            if (control.enfegar.stopbetnow[0] != "-")
            {
                control.enfegar.siah.SetActive(true);

            }
            control.enfegar.betbtn.GetComponent<Button>().interactable = false;



        }

        // This user's own bets go to newplayer and other players' bets to newplayer2. stopplayer
        // splits the same way between stopbet and stopbet2.
        if (message["key"].ToString() == "setbet" && message["result"].ToString()=="1")
        {

            if (message["username"].ToString() == control.username.username)
            {
                control.enfegar.newplayer(message["username"].ToString(), message["bet"].ToString());

            }
            else
            {
                control.enfegar.newplayer2(message["username"].ToString(), message["bet"].ToString());

            }
            
        }
        if (message["key"].ToString() == "stopplayer" && message["result"].ToString() == "1")
        {

            if (message["username"].ToString() == control.username.username)
            {
                control.enfegar.stopbet(message["username"].ToString(), message["bet"].ToString());

            }
            else
            {
                control.enfegar.stopbet2(message["username"].ToString(), message["bet"].ToString());

            }

        }

        // result holds the count n, and entries value1 through valuen are read. Result "3" reads
        // value1, value2 and value3, each added with "-" for both stop values.
        if (message["key"].ToString() == "historynumber")
        {
            int many = Convert.ToInt32(message["result"].ToString());
            for (int i = 1; i < many+1; i++)
            {
                control.enfegar.newhistory(message["value"+i.ToString()].ToString(), "-", "-");
            }

        }
        if (message["key"].ToString() == "newchat")
        {
            control.enfegar.newchat(message["username"].ToString(), message["message"].ToString());

        }








    }

	/// <summary>
	/// Delays invite handling by two seconds, then calls invition.
	/// </summary>
	private IEnumerator invite(JsonData message){

		yield return new WaitForSeconds(2);

		invition(message);

		
	}
	/// <summary>
	/// Only the invited user, user1, reacts. The invite is refused with result 3, sent back to the
	/// inviter named in user2, while this user is observing, in a game, in the casino, searching,
	/// or while gpt[2] is shown; the first matching check returns. Otherwise a sound plays and the
	/// inviter becomes otherusername. The invite box is filled, and lastroombox is taken from
	/// roomBox at the roomibox index the inviter sent.
	/// </summary>
	private void invition(JsonData message){
		if(message["user1"].ToString()==control.username.username){
			
			bool keep=true;
			if(control.observe){
				control.webs.SendData ("{'key':'inviteans','user1':'"+message["user2"].ToString()+"','user2':'"+control.username.username+"','result':'"+"3"+"','x':'0'}");
				keep=false;
				return ;
			}
			if(control.ingame){
				
				control.webs.SendData ("{'key':'inviteans','user1':'"+message["user2"].ToString()+"','user2':'"+control.username.username+"','result':'"+"3"+"','x':'0'}");
				keep=false;
				return ;
			}
			if(control.incasino){
				control.webs.SendData ("{'key':'inviteans','user1':'"+message["user2"].ToString()+"','user2':'"+control.username.username+"','result':'"+"3"+"','x':'0'}");
				keep=false;
				return ;
			}
			if(control.insearch){
				
				control.webs.SendData ("{'key':'inviteans','user1':'"+message["user2"].ToString()+"','user2':'"+control.username.username+"','result':'"+"3"+"','x':'0'}");
				keep=false;
				return ;
			}
			if(control.gpt[2].active){
				
				control.webs.SendData ("{'key':'inviteans','user1':'"+message["user2"].ToString()+"','user2':'"+control.username.username+"','result':'"+"3"+"','x':'0'}");
				keep=false;
				return ;
			}
			
			if(keep){
				control.audiob[8].Play();
				control.otherusername.username=message["user2"].ToString();
				control.gpt[43].GetComponent<invitebox>().set(message["user2"].ToString(),message["hand"].ToString(),message["avatar"].ToString(),message["cheap"].ToString(),message["user2"].ToString());
				control.lastroombox=control.roomBox[Convert.ToInt32(message["roomibox"].ToString())];
				control.gpt[43].GetComponent<invitebox>().invite_alarm();
				
			}
		}
	}
	/// <summary>
	/// Every three seconds while gamecontrol is true, sends a "gamer" request describing the room,
	/// both turns, hand count, money, level, avatar and game number, then starts itself again. It
	/// stops only when gamecontrol is false at a wake-up, which a successful "game" reply causes.
	/// </summary>
	private IEnumerator games(JsonData message){
		yield return new WaitForSeconds(3);
		if(gamecontrol){
			control.roomname.name=message["roomname"].ToString();
			Debug.Log("aaaa");
				control.weber.add ("username", control.username.username);
				control.weber.add ("password", control.username.password);
				control.weber.add ("harif"   , message["username"].ToString());
				control.weber.add ("room"    , control.roomname.name);
				Debug.Log("aaaa");
				control.weber.add ("turnnow"   , control.nowturn);
				control.weber.add ("myturn"    , control.myturn);
				control.weber.add ("nowhand"    , control.lastroombox.hand.ToString());
				control.weber.add ("money"   , control.roomname.money);
				control.weber.add ("master"   , control.otherusername.username);
				control.weber.add ("level"   , control.username.level.ToString());
				control.weber.add ("avatar"   , control.username.avatar.ToString());
				// The "hash" field carries the hash stored before this run. roomname.hash is then
				// replaced by the message's hash, which goes out in the "time" field. On later
				// runs both fields carry the message's hash.
				control.weber.add ("hash"   , control.roomname.hash);
				control.weber.add ("gamenumber"   , control.roomname.gamenumber.ToString());
				Debug.Log("aaaa");
				control.roomname.hash=message["hash"].ToString();
				
				control.weber.add ("time"   , control.roomname.hash);
				
				
				control.weber.webconnect ("gamer");
				Debug.Log("aaaa");
				StartCoroutine(games(message));
		}
				
	}

	/// <summary>
	/// Waits three seconds after the friend room is created, then sends the invite to the friend
	/// named in the reply. The invite carries this user as sender, the amount from the reply,
	/// lastroombox's hand and con index, the avatar, and the user name as the room name.
	/// </summary>
	private IEnumerator inviteanss(JsonData message)

	{
		
		yield return new WaitForSeconds(3);
		
		control.webs.SendData ("{'key':'invite','user1':'"+message["friend"].ToString()+"','user2':'"+control.username.username+"','cheap':'"+message["money"].ToString()+"','hand':'"+control.lastroombox.hand.ToString()+"','roomibox':'"+control.lastroombox.con.ToString()+"','avatar':'"+control.username.avatar.ToString()+"','roomname':'"+control.username.username+""+"','x':'0'}");

	}
}
