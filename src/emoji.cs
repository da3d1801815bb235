/*
 * On click, finds and caches the controler object once, then sends id as a string.
 */
using UnityEngine;
using PersianSupport;

public class emoji : MonoBehaviour {

    private controler control;
    public int id;


    public void click() {

        if(control == null){control = GameObject.Find("controler").GetComponent<controler>();}
        control.sendemoji(id.ToString());
    }

}
