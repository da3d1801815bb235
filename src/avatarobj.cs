/*
 * Builds an avatar from a "|"-separated string of four sprite indices and copies the string onto
 * the object named "controler".
 */
using UnityEngine;
using UnityEngine.UI;
using PersianSupportForSilverlight;

public class avatarobj : MonoBehaviour {
    public Sprite[] hatsp;
    public Sprite[] hairsp;
    public Sprite[] mustachesp;
    public Sprite[] glasssp;

	public Image hat;
    public Image hair;
    public Image mustache;
    public Image glass;

	
	public void set(string s){
        string[] val = s.Split(new string[] { "|" }, System.StringSplitOptions.None);
        // Fields are read in the order hat, hair, glass, mustache, so "1|0|2|3" gives glass index
        // 2 and mustache index 3.
        hat.sprite = hatsp[System.Convert.ToInt32(val[0])];
        hair.sprite = hairsp[System.Convert.ToInt32(val[1])];
        mustache.sprite = mustachesp[System.Convert.ToInt32(val[3])];
        glass.sprite = glasssp[System.Convert.ToInt32(val[2])];


        controler control = GameObject.Find("controler").GetComponent<controler>();
        control.avatarstring = s;
    }
    
}
