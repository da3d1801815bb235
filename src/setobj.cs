/*
 * Copies player profile values to every UI label that shows them and into the controler's data
 * objects, so each setter updates all copies of a value at once. The controler is taken from the
 * same GameObject in Start, so the setters need Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;
public class setobj : MonoBehaviour {
	controler control;
	void Start () {
		control=this.gameObject.GetComponent<controler>();
		
	}
	public void setusername(string x)
	{
		for(int i=0;i<control.myusername.Length;i++)
		{
			control.myusername[i].text=x;
		}
	    // The InputField on gpt[5] also receives the name.
	    control.gpt[5].GetComponent<InputField>().text=x;
	}
	public void setotherusername(string x)
	{
		for(int i=0;i<control.labelotherusername.Length;i++)
		{
			control.labelotherusername[i].text=x;
		}
		control.otherusername.username=x;
	}
	public void SetUsersObserve()
	{
		// Only index 1 of each label array receives the observed players' names.
		control.myusername[1].text = control.observerinfo.username1;
		control.labelotherusername[1].text = control.observerinfo.username2;
	}
	public void setemail(string x)
	{
		for (int i = 0; i < control.myemail.Length; i++)
		{
			control.myemail[i].GetComponent<InputField>().text=x;
		}
	}
	public void setphone(string x)
	{
		for (int i = 0; i < control.myphone.Length; i++)
		{
			control.myphone[i].GetComponent<InputField>().text=x;
		}
	}
	
	public void setavatar(string x)
	{
		for (int i = 0; i < control.myavatar.Length; i++)
		{
			control.myavatar[i].set(x);
		}
		control.username.avatar=x;
	}
	public void setotheravatar(string x)
	{
		for (int i = 0; i < control.otheravatar.Length; i++)
		{
			control.otheravatar[i].set(x);
		}
		control.otherusername.avatar=x;

	}
	public void setmoney(int x)
	{
		// Negative amounts are clamped to zero for both display and storage; for example, -50
		// shows and stores 0.
		if(x<0)x=0;
		for (int i = 0; i < control.mymoney.Length; i++)
		{
			control.mymoney[i].GetComponent<Text>().text=x.ToString();
		}
		control.username.money=x;
	}
	public void setlevel(int x)
	{
		for (int i = 0; i < control.mylevel.Length; i++)
		{
			control.mylevel[i].GetComponent<Text>().text=x.ToString();
		}
		control.username.level=x;
		// levelbandi runs after username.level is updated, so it sees the new level.
		control.levelbandi();
	}
	public void setotherlevel(int x)
	{
		for (int i = 0; i < control.otherlevel.Length; i++)
		{
			control.otherlevel[i].GetComponent<Text>().text=x.ToString();
		}
		control.otherusername.level=x;
		// levelbandiother likewise runs after otherusername.level is updated.
		control.levelbandiother();
	}
	public void setwin(int x)
	{
		for (int i = 0; i < control.mywin.Length; i++)
		{
			control.mywin[i].GetComponent<Text>().text=x.ToString();
		}
		control.username.win=x;
	}
	public void setplay(int x)
	{
		for (int i = 0; i < control.myplay.Length; i++)
		{
			control.myplay[i].GetComponent<Text>().text=x.ToString();
		}
		control.username.play=x;
	}
}
