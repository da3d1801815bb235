/*
 * Runs an eight-player knockout tournament on the client. lottery fills temp from the player list,
 * swaps two pairs of positions chosen by randp and seats the pairs in boxes 0-3; box[4] and box[5]
 * receive round-one winners and box[6] the semifinal winners. Each win call moves the winner up,
 * and checknewrand then finds the local player's next opponent and schedules waitforstartrand.
 * Every ten seconds Update sends an alive heartbeat, getalive stamps counters, and
 * checktowplayerout awards wins when players fall more than 20 counts behind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class tournoment : MonoBehaviour {
	private string username;
	/// <summary>
	/// rand is the round: 0 before lottery and after the final, 1 in round one, and 2 afterwards,
	/// because checknewrand clamps it at 2.
	/// </summary>
	public int rand;
	public boxtm[] box=new boxtm[8];
	public string[] temp=new string[8];
	public string[] allusername=new string[8];
	/// <summary>
	/// alive[i] holds the counter stamped for temp[i], and 10000000 marks that player as
	/// eliminated.
	/// </summary>
	public int[] alive=new int[8];
	public int alivecont;
	public float timer;
	controler control;
	public Text txtwaiting;
	public GameObject waiting;
	bool nowplayer2;
	Text tmalarms;
	int award,award2;
	public string[] winstring=new string[200];
	// Update is called once per frame
	void Update () 
	{
		// The timer runs only while rand is above zero. After more than 10 seconds it retries
		// contact if nowplayer2 is set, then sends a heartbeat.
		if(rand>0)timer+=Time.deltaTime;
		if(timer>10)
		{
			if(nowplayer2)
			{
				StartCoroutine(waitforstartrand(10,2));
			}
			timer=0;

			sendalive();
		}
	}
	void alarm(string s1,string s2)
	{
		if(PlayerPrefs.GetInt("lang")==0)
		{
			tmalarms.text=s1;
			tmalarms.GetComponent<persian_text>().checkme();
		}else
		{
			tmalarms.text=s2;
		}
	}
	public void start(int a)
	{
		// With a = 100, the local champion is paid 700 and 800 is sent with the champion event.
		award=a*7;
		award2=a*8;
		tmalarms=GameObject.Find("tmalarms").GetComponent<Text>();
		control=GameObject.Find("controler").GetComponent<controler>();
		control.gpt[77].SetActive(false);
		this.alarm("شروع تورنمنت","start tm");
		username=control.username.username;
		// Seven bracket boxes are bound and cleared.
		for (int i = 0; i < 7; i++)
		{
			box[i]=control.boxtm[i].GetComponent<boxtm>();
			box[i].empty();
		}
		for (int i = 0; i < 8; i++)
		{
			alive[i]=0;
		}
		control.gpt[46].GetComponent<Text>().text="1/8";
		// Clearing all 200 slots lets checkwinduplicate start from an empty list.
		for (int i = 0; i < 200; i++)
		{
			winstring[i]=string.Empty;
		}
	}
	public void offplayer2()
	{
		nowplayer2=false;
	}
	void sendalive()
	{
		control.addjsondot("username",username,true);
		control.addjsondot("con",alivecont.ToString(),true);
		control.sendevent("alive");
		checktowplayerout();
	}
	/// <summary>
	/// Every matching name is stamped with the local alivecont, but only the local player's own
	/// echo advances it. Players whose heartbeats stop therefore fall behind.
	/// </summary>
	public void getalive(int con,string user)
	{
		for (int i = 0; i < 8; i++)
		{
			if(temp[i]==user)
			{
				alive[i]=alivecont;
				if(temp[i]==username)
				{
					alivecont++;
	
				}
			}
		}
	}
	public void lottery(PhotonPlayer[] playerlist,int randp)
	{
		this.alarm("شروع قرعه کشی","start lottery");
		control.gpt[45].SetActive(false);
		for (int i = 0; i < 8; i++)
		{
			// playerlist must hold at least eight players.
			temp[i]=playerlist[i].name;
		}

		// Each randp value swaps two pairs of positions; for example, 2 swaps 1 with 3 and then 2
		// with 6. A value outside 0-10 keeps the order as received.
		if(randp==0)
		{
			mini_lottery(2,5);
			mini_lottery(0,7);
		}
		if(randp==1)
		{
			mini_lottery(2,5);
			mini_lottery(0,7);
		}
		if(randp==2)
		{
			mini_lottery(1,3);
			mini_lottery(2,6);
		}
		if(randp==3)
		{
			mini_lottery(2,5);
			mini_lottery(4,7);
		}
		if(randp==4)
		{
			mini_lottery(1,3);
			mini_lottery(2,6);
		}
		if(randp==5)
		{
			mini_lottery(3,6);
			mini_lottery(0,2);
		}
		if(randp==6)
		{
			mini_lottery(0,3);
			mini_lottery(4,7);
		}
		if(randp==7)
		{
			mini_lottery(0,7);
			mini_lottery(3,5);
		}
		if(randp==8)
		{
			mini_lottery(1,5);
			mini_lottery(2,7);
		}
		if(randp==10)
		{
			mini_lottery(1,7);
			mini_lottery(2,3);
		}
		if(randp==9)
		{
			mini_lottery(1,7);
			mini_lottery(2,3);
		}
		int x=0;
		// Pairs (0,1), (2,3), (4,5) and (6,7) fill boxes 0-3. Only the second player of a pair
		// calls with j 2, the only path that contacts the opponent.
		for (int i = 0; i < 7; i+=2)
		{
			box[x].set(temp[i],temp[i+1]);
			if(temp[i]==username)
			{
				control.otherusername.username=temp[i+1];
				StartCoroutine(waitforstartrand(5,1));
			}
			if(temp[i+1]==username)
			{
                control.otherusername.username=temp[i];
				StartCoroutine(waitforstartrand(10,2));
			}
			x++;
		}
		// Setting rand starts the heartbeat timer in Update.
		rand=1;


	}
	void mini_lottery(int i,int j)
	{
		string s=temp[i];
		temp[i]=temp[j];
		temp[j]=s;
	}
	public IEnumerator waitforstartrand(int n,int j)
	{
		int nx=0;
		
		// The delay comes from j, not n: j 2 waits 5 seconds, j 1 waits 10, and any other j does
		// not wait.
		if(j==2)nx=5;
		if(j==1)nx=10;
		yield return new WaitForSeconds(nx);
		this.alarm("تلاش برای اتصال به کاربر دیگر","try to connection other player");
		if(j==2)
		{
			// A placeholder name means no opponent is known, so the pairing is resolved again
			// without advancing the round. Contact is sent only while canvases[4] is active.
			if(control.otherusername.username!=string.Empty && 
				control.otherusername.username!="username" && 
				control.otherusername.username!="Searching...")
			{
				if(control.canvases[4].active)
				{
					control.send_data_player2(control.otherusername.username);
					nowplayer2=true;
				}
			}else 
			{
				this.alarm("اتصال ناموفق! تلاش دوباره","connection to otherplayer lost! pls wait");
				
				checknewrandwrand();
			}
		}
	}
	/// <summary>
	/// Returns true when s is found in one of the first 185 slots. Otherwise it stores s in the
	/// first empty slot and returns false.
	/// </summary>
	public bool checkwinduplicate(string s)
	{
		int i=0;
		for (; i < 200; i++)
		{
			if(winstring[i]==s)
				break;
		}
		if(i<185)
		{
			return true;
		}
		i=0;
		for (; i < 200; i++)
		{
			if(winstring[i].Length==0)
				break;
		}
		winstring[i]=s;
		return false;
	}
	public void win(string user,string losser)
	{
		// isfull is read before this win moves anyone, so the win counts as the final only when
		// box[6] was already full.
		bool isfull=box[6].full();
		if(rand==1)
		{
			for (int i = 0; i < 8; i++)
			{
				if(temp[i]==user)
				{
					// Positions 0-3 advance to box[4] and positions 4-7 to box[5] through i/4+4.
					// Positions 0, 1, 4 and 5 use set2 and the rest use set; for example, position
					// 6 goes to box[5].set.
					if(i==0 || i==1 || i==4 || i==5)
						box[i/4+4].set2(user);
					else
					box[i/4+4].set(user,null);
				}
				if(temp[i]==losser)
				{
					alive[i]=10000000;
				}
			}
		}
		if(rand==2)
		{
			for (int i = 0; i < 8; i++)
			{
				if(temp[i]==user)
				{
					// In round two, the top half (0-3) fills box[6] through set and the bottom
					// half through set2.
					if(i==0 || i==1 || i==2 || i==3)
						box[6].set(user,null);
					else
					box[6].set2(user);
				}
				if(temp[i]==losser)
				{
					alive[i]=10000000;
				}
			}
		}
		// Before the final, a local winner resets the scoreboard to one hand, reports winintm, and
		// then checknewrand runs. In the final, the local champion is paid, and rand 0 stops the
		// heartbeat.
		if(!isfull)
		{
		if(user==username)
		{
			control.tablob.reset(1,0,0);
			control.gpt[1].SetActive(false);
			control.canvases[4].SetActive(true);
			control.canvases[4].SetActive(true);
			control.addjsondot("winner",username,true);
			control.addjsondot("losser",control.otherusername.username,true);
			control.sendevent("winintm");

		}
		checknewrand();
		}else
		{
			if(user==username)
			{
				control.username.money+=award;
				control.setobj.setmoney(control.username.money);
				control.sendeventchampion(control.otherusername.username,award2.ToString());
				control.addjsondot("winner",username,true);
				control.sendevent("winnertm");
				control.audiob[7].Play();
				rand=0;
				control.gpt[78].SetActive(true);
				control.cleartypegame();
				
			}
		}
	}
	public void endtm()
	{
		
		control.finishtm();
	}
	void checknewrand()
	{
		this.alarm("بررسی مرحله بعد","check new rand");
		offplayer2();
		if(rand==1)
		{
			// The code reads a Pose of 1 as the opponent being in username[1], 2 as username[0],
			// and 0 as the player not being in box[4], which sends the search to box[5].
			int x=box[4].Pose(username);
			
			if(x==1)
			{
                control.otherusername.username = box[4].username[1].text;

            }
			if(x==2)
			{
                control.otherusername.username = box[4].username[0].text;
            }
			if(x==0)
			{
				x=box[5].Pose(username);
				if(x==1)
				{
                    control.otherusername.username = box[5].username[1].text;
                }
				if(x==2)
				{
                    control.otherusername.username = box[5].username[0].text;
                }
			}
			// The round advances only when both round-two boxes are full. Counters of players who
			// are not eliminated are reset, so stale counts do not knock anyone out.
			if(x>0 && rand==1 && box[4].full() && box[5].full())
			{
				rand++;
				for (int i = 0; i < 8; i++)
				{
					if(alive[i]!=10000000)
						alive[i]=alivecont;
				}
				StartCoroutine(waitforstartrand(5,x));
			}

		}
		else if(rand==2)
		{
			
			int x=box[6].Pose(username);
			if(x==1)
			{
                control.otherusername.username = box[6].username[1].text;
            }
			if(x==2)
			{
                control.otherusername.username = box[6].username[0].text;
            }
			if(box[6].full() && box[6].full())
			{
				rand++;
				for (int i = 0; i < 8; i++)
				{
					if(alive[i]!=10000000)
						alive[i]=alivecont;
				}
				
			
			}
			StartCoroutine(waitforstartrand(5,x));
		}
		// Keeps rand at 2 after the final box fills.
		if(rand>2)rand=2;

	}
	/// <summary>
	/// Works like checknewrand but never advances rand, so a retry recomputes the current pairing.
	/// </summary>
	void checknewrandwrand()
	{
		this.alarm("بررسی مرحله بعد","check new rand");
		offplayer2();
		if(rand>2)rand=2;
		if(rand==1)
		{
			int x=box[4].Pose(username);
			if(x==1)
			{
				
                control.otherusername.username = box[4].username[1].text;
            }
			if(x==2)
			{
				
                control.otherusername.username = box[4].username[0].text;
            }
			if(x==0)
			{
				x=box[5].Pose(username);
				if(x==1)
				{
					control.otherusername.username = box[5].username[1].text;
                }
				if(x==2)
				{
                    control.otherusername.username = box[5].username[0].text;
                }
			}
			if(x>0 && rand==1 && box[4].full() && box[5].full())
			{
				for (int i = 0; i < 8; i++)
				{
					if(alive[i]!=10000000)
						alive[i]=alivecont;
                    
				}
				StartCoroutine(waitforstartrand(5,x));
				
			}

		}
		else if(rand==2)
		{
			int x=box[6].Pose(username);
			if(x==1)
			{
				control.otherusername.username=box[6].username[1].text;
			}
			if(x==2)
			{
				control.otherusername.username=box[6].username[0].text;
			}
			if(box[6].full() && box[6].full())
			{
				for (int i = 0; i < 8; i++)
				{
					if(alive[i]!=10000000)
						alive[i]=alivecont;
				}
			
			}
			StartCoroutine(waitforstartrand(5,x));
		}
	}
	/// <summary>
	/// A player counts as dropped when their counter trails alivecont by more than 20; for example,
	/// with alivecont 50, an alive value of 29 is dropped. If both players in a round-one pair
	/// dropped, the first listed wins. If the opponent dropped, the local player wins.
	/// </summary>
	void checktowplayerout()
	{
		if(rand==1)
		{
			for (int i = 0; i < 8; i+=2)
			{
				if(alive[i]<alivecont-20 && alive[i+1]<alivecont-20)
				{
					win(temp[i],temp[i+1]);

				}
			}
			for (int i = 0; i < 8; i++)
			{
				if(alive[i]<alivecont-20 && temp[i]==control.otherusername.username)
				{
					win(username,control.otherusername.username);

				}
			}
		}
		else if(rand==2)
		{

			// In each half, the first two dropped players are paired, and the earlier one is
			// declared the winner.
			int[] index=new int[2];
			int con=0;
			for (int i = 0; i < 4; i++)
			{
				if(alive[i]<alivecont-20)
				{
					index[con]=i;
					con++;
				}
				if(con==2)
				{
				win(temp[index[0]],temp[index[1]]);
				break;
				}
			}
			con=0;
			for (int i = 4; i < 8; i++)
			{
				if(alive[i]<alivecont-20)
				{
					index[con]=i;
					con++;
				}
				if(con==2)
				{
				win(temp[index[0]],temp[index[1]]);
				break;
				}
			}
			for (int i = 0; i < 8; i++)
			{
				if(alive[i]<alivecont-20 && temp[i]==control.otherusername.username)
				{
					win(username,control.otherusername.username);
					control.otherusername.username=string.Empty;

				}
	
				// An opponent already marked eliminated also gives the local player the win, and
				// the opponent's name is then cleared.
				if(alive[i]==10000000 && temp[i]==control.otherusername.username)
				{
					win(username,control.otherusername.username);
					control.otherusername.username=string.Empty;
				}
			}
		}
		else
		{
			// After round two, a dropped opponent counts only once box[6] is full.
			if(box[6].full())
			{
			for (int i = 0; i < 8; i++)
			{
				if(alive[i]<alivecont-20 && temp[i]==control.otherusername.username)
				{
					win(username,control.otherusername.username);
				}
			}
			}
		}
	}
}
