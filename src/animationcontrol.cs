/*
 * Toggles obj between its up and down animations; each call flips ac, so calls alternate, and the
 * string argument is not used.
 */
using UnityEngine;

public class animationcontrol : MonoBehaviour {

    bool ac;
    public GameObject obj;
	public void playit(string s){
        if (ac == false)
        {
            ac = true;
            obj.GetComponent<Animation>().Play("topplayer");
        }
        else
        {
            ac = false;
            obj.GetComponent<Animation>().Play("topplayer_down");
        }
    }
}
