/*
 * Shows a timed message banner and an exit prompt. alarmon sets the text, plays the "alarmon" clip
 * and starts a timer, and Update calls alarmoff once five seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using PersianSupportForSilverlight;

public class alarm : MonoBehaviour {


	public Text tx;
	/// <summary>
	/// 1 while the banner is shown and 0 otherwise; the timer only advances while this is 1.
	/// </summary>
	int pos;
	float timer;
    public Canvas can;
    public GameObject exitbox;
	
	// Update is called once per frame
	void Update () {

		if (pos == 1) {
			timer+=Time.deltaTime;
			if(timer>5){
				alarmoff();
			}
		}

	}

    public void yesbtn()
    {
        Application.Quit();
    }
    public void exit()
    {
        can.enabled = false;
        exitbox.SetActive(true);
        can.enabled = true;
        
    }

	public void alarmon(string s){
        can.enabled = false;
		tx.text = s;
		PersianMaker converter = new PersianMaker();
        // A stored "lang" of 0 selects Persian shaping, with newlines removed.
        if (PlayerPrefs.GetInt("lang") == 0)
        {
            tx.text = converter.ToPersian(tx.text).Replace("\n", string.Empty);
        }


        gameObject.GetComponent<Animation> ().Play ("alarmon");
		pos = 1;
		timer = 0;

        can.enabled = true;
    }



	public void alarmoff(){
        can.enabled = false;
		gameObject.GetComponent<Animation> ().Play ("alarmoff");
		pos = 0;
		timer = 0;

        can.enabled = true;
    }
}
