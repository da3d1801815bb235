/*
 * Lets players open a chat field and send messages while sends remain. Each send posts the text
 * and username through control.weber, uses up one send and hides the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class chater : MonoBehaviour {
    public GameObject chat_text;
    bool check;
    public int number;

    public controler control;
    public void clickdice()
    {
        // Below level 3, the field is not opened and alarm code 101 is shown instead.
        if (control.username.level < 3)
        {
            control.alarms(101);
            return;
        }
        if(number<1){
			return;
		}
		if (check == false) {
			check = true;
		} else {
			check = false;		
		}
		chat_text.SetActive (check);
	}
	public void sendchat(){

		control.weber.add ("chat", chat_text.GetComponent<InputField> ().text);
		control.weber.add ("username", control.username.username);
		control.weber.webconnect ("chattext");
		number--;
		check = false;
		chat_text.SetActive (check);
	}
}
