/*
 * Asks the server for a challenge name, then downloads the image at url plus that name and shows
 * it in img.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine.UI;

public class capcha : MonoBehaviour {

	public string server = "http://203.0.113.10:81/capcha/capcha.php";
	public string url = "http://203.0.113.10:81/capcha/capcha/";

	public Image img;

	public controler control;


	public void getcapcha(){
		StartCoroutine(connect(string.Empty));
	}
	public void getimg(string s){
		StartCoroutine(getimgserver(url+s));
	}

	public IEnumerator connect(string sub_url)
    {

		WWW www = new WWW(server);
        yield return www;
        // On success the reply text serves both as the image name and as the value stored in
        // control.capcha; on error nothing happens.
        if (www.error == null)
        {
			getimg(www.text);
			control.capcha = www.text;
        }


    }
	public IEnumerator getimgserver(string url){
		WWW www = new WWW(url);
		yield return www;

		Texture2D texture = www.texture;
		img.sprite = Sprite.Create (texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
	}
}
