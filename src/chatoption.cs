/*
 * Sends the text of txt through enfegar and then hides this object's grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class chatoption : MonoBehaviour {
	public Text txt;
    public Text[] chatmessage;
    public websocketenfegar enfegar;

    public void chat()
    {
    
         enfegar.sendchat(txt.text);
         transform.parent.transform.parent.gameObject.SetActive(false);
    }
}
