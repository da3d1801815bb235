/*
 * Copies a chosen Text's string into maintext, and onoff toggles the under object's visibility;
 * onoff does nothing when under is null.
 */
using UnityEngine;
using PersianSupport;
using UnityEngine.UI;

public class dropbox : MonoBehaviour {

    public Text maintext;
    public GameObject under;
    public void click(Text t) {
        maintext.text = t.text;
    }
    public void onoff() {
          if (under != null)
       {
        if(under.active) {
            under.SetActive(false);
        }else {
            under.SetActive(true);
        }
       }
    }


}
