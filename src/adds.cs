/*
 * Cycles three UI image slots. At start it downloads each slot's picture, then shows one slot at a
 * time. Every five seconds, or when next or back is called, it hides all three slots and enables
 * the one at index con, wrapping from 2 to 0 and from 0 to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class adds : MonoBehaviour {
    public Image[] ads;
    /// <summary>
    /// Seconds since the last switch. Every switch resets it, so pressing next or back restarts the
    /// five-second wait.
    /// </summary>
    private float timer;
    private int con;
    public string[] url;
    public string[] urlimg;
    // Use this for initialization
    void Start () {
        StartCoroutine(downloadimg());
	}
    /// <summary>
    /// Downloads one image per slot in order and skips any slot whose address is empty; a null
    /// texture leaves that slot's sprite unchanged.
    /// </summary>
    IEnumerator downloadimg()
    {
        for (int i = 0; i < 3; i++)
        {
            if (urlimg[i].Length > 0)
            {
                WWW imageURLWWW = new WWW(urlimg[i]);
                yield return imageURLWWW;
                Texture2D texture = imageURLWWW.texture;
                if (texture != null)
                {
                    // A pivot of (0,0) puts the sprite's origin at its lower-left corner.
                    Sprite spri = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                    ads[i].sprite = spri;
                }
                yield return null;
            }
            
        }

    }
    public void openweb(int i)
    {
        if (url[i].Length > 0)
        {
            Application.OpenURL(url[i]);
        }
    }
    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
        if (timer > 5f)
        {
            timer = 0;
            con++;
            if (con > 2)
            {
                con = 0;
            }
            for (int i = 0; i < 3; i++)
            {
                ads[i].enabled = false;
            }
            ads[con].enabled = true;
        }
	}
    public void next()
    {
        timer = 0;
        con++;
        if (con > 2)
        {
            con = 0;
        }
        for (int i = 0; i < 3; i++)
        {
            ads[i].enabled = false;
        }
        ads[con].enabled = true;
    }
    public void back()
    {
        timer = 0;
        con--;
        if (con < 0)
        {
            con = 2;
        }
        for (int i = 0; i < 3; i++)
        {
            ads[i].enabled = false;
        }
        ads[con].enabled = true;
    }
}
