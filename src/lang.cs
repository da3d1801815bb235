/*
 * Switches the UI between Persian and English by swapping sprites, label texts and input
 * placeholders from parallel arrays that must be index-aligned with list_image, list_text and
 * list_input. changefa reshapes each Persian string with PersianMaker.ToPersian and strips
 * newlines; changeEN assigns the English strings unchanged. The two checkbox objects mark the
 * active language, and PlayerPrefs "lang" stores 0 for Persian and 1 for English.
 */
using UnityEngine;
using UnityEngine.UI;


public class lang : MonoBehaviour
{
    public Font myNewFont = null;
    public Image[] list_image=null;
    public Text[] list_text=null;
    public InputField[] list_input=null;
    public Sprite[] list_imageEN=null;
    public string[] list_textEN=null;
    public string[] list_errorEN=null;
    public string[] list_inputEN=null;
    public Sprite[] list_imageFA=null;
    public string[] list_textFA=null;
    public string[] list_errorFA=null;
    public string[] list_inputFA=null;
    public GameObject[] checkbox;
    public void changefa()
    {
        for(int i=0;i<list_image.Length;i++)
        {
            list_image[i].sprite=list_imageFA[i];
        }
        PersianSupportForSilverlight.PersianMaker converter = new PersianSupportForSilverlight.PersianMaker();
            // While English is shown (its checkbox on), saves the current texts as English before
            // overwriting, so changeEN restores whatever was shown, not the inspector values.
            if(checkbox[1].activeSelf)
            for(int i=0;i<list_text.Length;i++)
        {
            list_textEN[i]=list_text[i].text;
        }
        for(int i=0;i<list_text.Length;i++)
        {
            list_text[i].text=list_textFA[i];
            list_text[i].font=myNewFont;
            // The shaping runs on the string just assigned, so each label shows the converted
            // Persian text with its newlines removed.
            list_text[i].text=converter.ToPersian(list_text[i].text).Replace("\n",string.Empty);
        }
        if(checkbox[1].activeSelf)
        for(int i=0;i<list_input.Length;i++)
        {
            // Same save-before-overwrite for placeholders, again only while English is active.
            list_inputEN[i]=list_input[i].placeholder.GetComponent<Text>().text;
        }
        for(int i=0;i<list_input.Length;i++)
        {
            list_input[i].placeholder.GetComponent<Text>().text=list_inputFA[i];
            list_input[i].placeholder.GetComponent<Text>().font=myNewFont;
            
            list_input[i].placeholder.GetComponent<Text>().text=converter.ToPersian(list_inputFA[i]).Replace("\n",string.Empty);
        }

        checkbox[0].SetActive(true);
        checkbox[1].SetActive(false);
        PlayerPrefs.SetInt("lang",0);
    }

    public void changeEN()
    {
        for(int i=0;i<list_image.Length;i++)
        {
            Debug.Log(i);
            list_image[i].sprite=list_imageEN[i];
        }
        for(int i=0;i<list_text.Length;i++)
        {
            try
            {
                list_text[i].text=list_textEN[i];
                // Both languages use myNewFont.
                list_text[i].font=myNewFont;
            }
            catch(System.Exception)
            {
                // If list_textEN is shorter than list_text, the exception ends the method here,
                // leaving placeholders, checkboxes and the saved preference unchanged.
                return;
            }
            
            
        }
        for(int i=0;i<list_input.Length;i++)
        {
            list_input[i].placeholder.GetComponent<Text>().text=list_inputEN[i];
            list_input[i].placeholder.GetComponent<Text>().font=myNewFont;
        }
        checkbox[0].SetActive(false);
        checkbox[1].SetActive(true);
        PlayerPrefs.SetInt("lang",1);
    }
}
