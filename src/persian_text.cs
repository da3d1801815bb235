/*
 * Rewrites text with PersianMaker.ToPersian when its first character is not a Latin letter;
 * checkstart and x steer when this happens and whether newlines are stripped. Start converts the
 * object's own Text once, but only when checkstart is 0 and no input field is assigned. The other
 * methods convert an input field in place, mirror it into txt, or recheck the Text.
 */
using UnityEngine;
using System;

using UI = UnityEngine.UI;
using P = PersianSupportForSilverlight;
public class persian_text : MonoBehaviour {
	public UI.InputField inp;
	public UI.Text txt;
	public int x ;
	public int checkstart;
	/// <summary>
	/// The lookup lowercases the first character first, so uppercase Latin letters also count as
	/// Latin here.
	/// </summary>
	string[] alphabet = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m","n","o","p","q","r","s","t","u","v","w","x","y","z"} ;

	// Use this for initialization
	void Start () {
		if (checkstart == 0 && inp==null) {
			UI.Text myText = gameObject.GetComponent<UI.Text>();
			P.PersianMaker pe = new P.PersianMaker();
			if(myText!=null){
				if(x==0){
					myText.text = pe.ToPersian(myText.text).Replace("\n",string.Empty);
				}else{
					myText.text = pe.ToPersian(myText.text);
				}
			}
		}
	
	}
	public void change(){
		P.PersianMaker pe = new P.PersianMaker();
		inp.text = pe.ToPersian(inp.text).Replace("\n",string.Empty);
	}
	/// <summary>
	/// This needs at least two characters; a single typed character is left untouched.
	/// </summary>
	public void changeFa(){
		inp = GetComponent<UI.InputField>();
		string text = inp.text;
		char[] t = inp.text.ToCharArray();
		if (text.Length>1 && Array.IndexOf(alphabet, t[0].ToString().ToLower())==-1){
			P.PersianMaker pe = new P.PersianMaker();
			if(x==0){
				inp.text = pe.ToPersian(inp.text).Replace("\n",string.Empty);
			}else{
				inp.text = pe.ToPersian(inp.text);
			}

		}

		
	}
	/// <summary>
	/// Both x branches strip newlines here, and an empty input clears txt.
	/// </summary>
	public void test(){
		inp = GetComponent<UI.InputField>();
		char[] t = inp.text.ToCharArray();
		P.PersianMaker pe = new P.PersianMaker();
		if (inp.text.Length >0 ){
			if(Array.IndexOf(alphabet, t[0].ToString().ToLower())==-1){
				if(x==0){
					txt.text = pe.ToPersian(inp.text).Replace("\n",string.Empty);
				}else{
					txt.text = pe.ToPersian(inp.text).Replace("\n",string.Empty);
				}
				
			}else{
				txt.text = inp.text;
			}
		
		}
		if (inp.text.Length == 0 ){
			txt.text = string.Empty;
		}
		
	}
	/// <summary>
	/// Here x == 0 keeps newlines and any other x strips them.
	/// </summary>
	public void checkme(){
		UI.Text myText = gameObject.GetComponent<UI.Text>();
		char[] t = myText.text.ToCharArray();
		P.PersianMaker pe = new P.PersianMaker();
		if(myText.text.Length >0 && Array.IndexOf(alphabet, t[0].ToString().ToLower())==-1){
			if(x==0){
				myText.text = pe.ToPersian(myText.text);
			}else{
				myText.text = pe.ToPersian(myText.text).Replace("\n",string.Empty);
			}
		}else{
			
		}
		
	}
}
