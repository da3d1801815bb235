/*
 * Sends one profile field change to the server through control.weber. The request name is index.
 */
using UnityEngine;
using Xml = System.Xml;
using UI = UnityEngine.UI;
public class profileeditor : MonoBehaviour {
	public UI.InputField inp;
	public string index;
	private controler control;
	public void change(){
	
		control = GameObject.Find("controler").GetComponent<controler>();
		if (index == "passwordchange") {
			// The new password is stored before its length is checked, so a rejected value still
			// stays in passwordchange.
			control.username.passwordchange = inp.text;
			if (inp.text.Length<4){
				control.alarms(64);
				return;
			}
		}
		if (index == "phonechange") {
			// A phone number must be exactly 11 characters, or an alarm is raised and nothing is
			// sent.
			if(inp.text.Length!=11){
				control.alarms(65);
				return;
			}

		}

		if ( control != null) {
			control.gpt[35].SetActive(true);
			control.weber.add ("username", control.username.username);
			control.weber.add ("password", control.username.password);
			control.weber.add ("changer", inp.text );
			control.weber.webconnect( index);
			
		}
	}

}
