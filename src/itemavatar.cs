/*
 * Stores this item's index as the chosen avatar part for category type in control.avatarme and
 * copies this item's sprite into the img preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemavatar : MonoBehaviour
{
    controler control;
    public Image img;
    public string type;
    public void set(int i)
    {
        control=GameObject.Find("controler").GetComponent<controler>();
            control.avatarme[type]=i.ToString();
            img.sprite=gameObject.GetComponent<Image>().sprite;
    }
}
