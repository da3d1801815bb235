/*
 * Fills one row of a scrolling list with server data and reacts to clicks on that row; the same
 * component serves several row kinds, each with its own setter (ticket, cashout, transfer, game
 * result, room, transaction, judgment, observe). Each setter writes into tx slots and may keep
 * values in index, s, s1, money and hand. The click handlers later read those kept values: click
 * and infoclick push them into controler panels, playgame matches money and hand against
 * control.roomBox, and observeclick passes s to join_room_observe. The tx and checker arrays must
 * be long enough for every index a setter touches.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using PersianSupportForSilverlight;
public class rowgame : MonoBehaviour {
	public Text[] tx;
	int index;
	public GameObject[] checker;
	public string s,s1;
	public controler control;
	public film movie;
	/// <summary>
	/// money and hand are assigned only by set_room; now holds the roomBox index that playgame
	/// matched, which get_money returns.
	/// </summary>
	int money,hand,now;
	public void click()
	{
		// The controler is looked up by GameObject name on every click rather than through the
		// control field, so the scene needs an object named "controler".
		controler c=GameObject.Find("controler").GetComponent<controler>();
		c.listchat(index.ToString());
        c.nowticket = index.ToString();
		// lang 1 gives English text and lang 0 Persian; any other value leaves the header
		// untouched. s1 comes from set_ticket's close argument: "0" shows the ticket as open and
		// enables gpt[72], and any other value shows it closed and hides it.
		if(PlayerPrefs.GetInt("lang")==1)
		{
				if(s1=="0")
				{
		c.gpt[60].GetComponent<Text>().text="Ticket #"+index.ToString()+" OPEN " ;
		c.gpt[72].SetActive(true);
				}else
				{
		c.gpt[60].GetComponent<Text>().text="Ticket #"+index.ToString()+" CLOSE ";
		c.gpt[72].SetActive(false);
					
				}
		}
		if(PlayerPrefs.GetInt("lang")==0)
		{
 
			PersianMaker pm = new PersianMaker();
				if(s1=="0")
				{
			c.gpt[60].GetComponent<Text>().text="تیکت #"+index.ToString()+" باز ";
			// ToPersian reshapes the Persian header for display, and any newlines in its result
			// are removed so the header stays on one line.
			c.gpt[60].GetComponent<Text>().text=pm.ToPersian(c.gpt[60].GetComponent<Text>().text).Replace("\n",string.Empty);
						c.gpt[72].SetActive(true);
				}else
				{
			c.gpt[60].GetComponent<Text>().text="تیکت #"+index.ToString()+" بسته ";
			c.gpt[60].GetComponent<Text>().text=pm.ToPersian(c.gpt[60].GetComponent<Text>().text).Replace("\n",string.Empty);
			c.gpt[72].SetActive(false);
   
				}


		}
	}
	public void   set(string cheap, string hands,string player1,string player2,string winner,string num)
	{
		tx[0].text=cheap;
		tx[1].text=hands;
		// A cheap value of "0" marks a tournament row, so the stake shows as TM and the hand count
		// is forced to "1".
		if (cheap == "0")
		{
			tx[0].text="TM";
			tx[1].text="1";
		}
		tx[4].text=num;
		// An empty winner is shown as Disconnect with checker[1]. Otherwise the row shows Finish
		// with checker[0], the winner in green and the other player in red. Only player1 is
		// compared, so any non-empty winner other than player1 turns player2 green.
		if(winner!=string.Empty)
		{
			tx[3].text="Finish";
			checker[0].SetActive(true);
		}else
		{
			checker[1].SetActive(true);
			tx[3].text="Disconnect";
		}
		if(winner!=string.Empty)
		{
			tx[2].text=player1;tx[5].text=player2;
			if(winner==player1)
			{
				tx[5].color=Color.red;
				tx[2].color=Color.green;
			}else
			{
				tx[2].color=Color.red;
				tx[5].color=Color.green;
			}
		}else
		{
			tx[2].text=player1;tx[5].text=player2;
		}  
	}

 
	public void play_video()
	{
		controler c=GameObject.Find("controler").GetComponent<controler>();
		movie.gameObject.SetActive(true);
		// tx[4] holds the num written by set, so the video URL is filmurl followed by that number.
		movie.getfile(c.filmurl+tx[4].text);
	}
	public void set_ticket(string num,string topic,string priority,string title,string time,string text,string close)
	{
		// Convert.ToInt32 throws FormatException on a non-numeric num before any label is written.
		index=System.Convert.ToInt32(num);
		tx[0].text=num;
		tx[1].text=title;
		tx[1].GetComponent<persian_text>().checkme();

		tx[2].text=priority;tx[3].text=topic;tx[4].text=time;
		s=text;
		s1=close;
	}
	public void set_cashout(string num,string cheap,string cart,string time,string checks,string fill)
	{
		index=System.Convert.ToInt32(num);
		tx[0].text=num;tx[1].text=cheap;tx[3].text=cart;
		tx[2].text=time;
		tx[5].text=fill;
		// The progress bar fraction is fill divided by cheap; for example, fill "250" and cheap
		// "1000" give 0.25.
		checker[0].GetComponent<Image>().fillAmount=float.Parse(fill)/float.Parse(cheap);
		string x=string.Empty;
		if(PlayerPrefs.GetInt("lang")==1)
		{
		if(checks=="0")x="pending";
		if(checks=="1")x="accepted";
		if(checks=="2")x="rejected by return money";
		if(checks=="3")x="rejected without return money";
		// The in-process test runs after the status mapping, so a partial fill overrides it. For
		// example, 250 of 1000 with checks "0" shows in process. These strings must be whole
		// numbers for Convert.ToInt32.
		if(Convert.ToInt32(fill)>0 && Convert.ToInt32(fill)<Convert.ToInt32(cheap))x="in process";
		}
		if(PlayerPrefs.GetInt("lang")==0)
		{
			if(checks=="0")x="در انتظار";
			if(checks=="1")x="پذیرفته شد";
			if(checks=="2")x="پول برگشت داده شد";
			if(checks=="3")x="رد شد";
			if(Convert.ToInt32(fill)>0 && Convert.ToInt32(fill)<Convert.ToInt32(cheap))x="در حال انجام";
		}
		tx[4].text=x;
		tx[4].GetComponent<persian_text>().checkme();
	}
	public void set_transfer(string time,string cheap,string status)
	{
		tx[2].text=time;
		tx[0].text=cheap;
		tx[1].text=status;
	}
	public void playgame()
	{
		// The bussy flag on the waitroom attached to checker[1] blocks a second start; nowbussy is
		// called before the room search.
		if (!checker[1].GetComponent<waitroom>().bussy)
		{
			checker[1].GetComponent<waitroom>().nowbussy();
		  
			// The loop picks the first roomBox entry with the same price and hand. If none
			// matches, i stays -1 and nothing more happens after nowbussy.
			int i = -1;
			for (int j = 0; j < control.roomBox.Length; j++)
			{
				if (money == control.roomBox[j].price && hand == control.roomBox[j].hand)
				{
					i = j;
					break;
				}
			}
			if (i > -1)
			{
				Debug.Log(i + " " + money);

				// set_now registers this row with the controler before checkmoneygamewaiting runs.
				// The join button is then disabled so it cannot be pressed again.
				control.set_now(this);

				now = i;
				control.checkmoneygamewaiting(money);
				checker[0].GetComponent<Button>().interactable = false;
			}



		}
	}
	public void set_room(string room,string player,string Money,string Hand)
	{
		tx[0].text=Money;tx[1].text=Hand;tx[2].text=player;
		// This must run before playgame, because money and hand are set only here. A non-numeric
		// Money or Hand throws.
		money=System.Convert.ToInt32(Money);
		hand=System.Convert.ToInt32(Hand);
		s=room;
	}
	public void set_transection(string time,string cheap,string status,string num,string discription)
	{   
		tx[0].text=time;
		tx[1].text=cheap;
		tx[2].text=status;
		// Numeric status codes are mapped to labels, and an unmapped code keeps its raw text.
		// checker[status] is activated, so checker needs status+1 entries; for example, status 8
		// needs 9.
		if(Convert.ToInt32(status)==5)tx[2].text="WIN";
		if(Convert.ToInt32(status)==6)tx[2].text="LOSS";
		if(Convert.ToInt32(status)==3)tx[2].text="GIFT";
		if(Convert.ToInt32(status)==2)tx[2].text="CASHOUT";
		if(Convert.ToInt32(status)==1)tx[2].text="BUY";
		if(Convert.ToInt32(status)==7)tx[2].text="ADMIN";
		if(Convert.ToInt32(status)==8)tx[2].text="START TM";
		if(Convert.ToInt32(status)==4)tx[2].text="RAKE";
		checker[Convert.ToInt32(status)].SetActive(true);
		tx[3].text=num;
		tx[4].text=discription;
		tx[4].gameObject.GetComponent<persian_text>().checkme();
   
	}
    public void set_jud(string time, string cheap, string status, string num, string discription,string res,string txt)
    {
		tx[0].text=time;
		tx[1].text=cheap;
		// The checks run in order and the last match wins. An empty status shows pending, a status
		// equal to num shows Accepted, and a status equal to discription shows Rejected. If status
		// and num are both empty, Accepted replaces pending.
		if(status==string.Empty)
		{
		tx[2].text="pending";
		}
		if(status.Trim()==num.Trim())
		{
		tx[2].text="Accepted";
		}
		if(status.Trim()==discription.Trim())
		{
		tx[2].text="Rejected";
		}
		// infoclick later shows these values in the judgment panel.
		s=res;
		s1=txt;
		tx[4].text=num+" / "+discription;
	}
	public void infoclick()
	{
			controler c=GameObject.Find("controler").GetComponent<controler>();
		c.gpt[67].GetComponent<Text>().text="judgment";
		c.gpt[68].GetComponent<Text>().text=s;
		c.gpt[68].GetComponent<persian_text>().checkme();
		c.gpt[70].GetComponent<Text>().text=s1;
				c.gpt[70].GetComponent<persian_text>().checkme();
		c.gpt[69].SetActive(true);
		
	}
	// this butoon for observe
	public void setobserve(string tx1,string tx2,string tx3,string tx4,string tx5,string tx6)
	{
		// tx1 and tx2 are joined with a dash and tx4/tx3 is shown as a ratio. tx6 is kept in s for
		// observeclick. English uses checker[0] and any other language uses checker[1].
		tx[0].text=tx1+" - "+tx2;
		tx[1].text=tx4+"/"+tx3;
		tx[2].text=tx5;
		s=tx6;
		if(PlayerPrefs.GetInt("lang")==1)
		{
			checker[0].SetActive(true);
		}else
		{
		checker[1].SetActive(true);
		}
	}
	public void observeclick()
	{
		controler c=GameObject.Find("controler").GetComponent<controler>();
		c.join_room_observe(s); 
	}
	/// <summary>
	/// Returns the matched roomBox index, not a money amount.
	/// </summary>
	public int get_money()
	{
		return now;
	}
	/// <summary>
	/// s holds whatever the last setter stored in it.
	/// </summary>
	public string get_room()
	{
		return s;
	}
}
