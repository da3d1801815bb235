using System.Collections;
using UnityEngine;

/// <summary>
/// Posts the fields collected with add as an HTTP form to server/page and hands the answer text to geteventdata.getdata,
/// as every other server message. add2 collects the bank form, which bank() posts to the bank page.
/// </summary>
public class webform : MonoBehaviour {
	// The game server's address, e.g. http://127.0.0.1:8080; the scene sets it.
	public string server;
	WWWForm form = new WWWForm();
	WWWForm bankform = new WWWForm();

	public void add(string key, string value){
		form.AddField(key, value);
	}
	public void add2(string key, string value){
		bankform.AddField(key, value);
	}
	public void webconnect(string page){
		WWWForm sent = form;
		form = new WWWForm();
		StartCoroutine(post(page, sent));
	}
	public void bank(){
		WWWForm sent = bankform;
		bankform = new WWWForm();
		StartCoroutine(post("bank", sent));
	}
	IEnumerator post(string page, WWWForm sent){
		WWW www = new WWW(server + "/" + page, sent);
		yield return www;
		if (www.error == null) {
			GameObject.Find("controler").GetComponent<geteventdata>().getdata(www.text);
		} else {
			Debug.Log(page + ": " + www.error);
		}
	}
}
