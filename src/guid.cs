/*
 * Runs a step-by-step tutorial by showing and hiding the GameObjects in the gp array, with each
 * stepN method moving on to the next panel. Several guid instances work together: step3, step5 and
 * step9 call stepm or stepm2 on, or set con in, the guid components of other gp entries. This
 * means con works as a per-instance gate that another instance opens. down and up, together with
 * Update, implement press-and-hold: holding for more than one second shows gp[4] and hides gp[5].
 * step9 also stores the "firstgame" PlayerPrefs flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class guid : MonoBehaviour
{
    public GameObject[] gp;
    public int con;
    /// <summary>
    /// Seconds since the last down call; it advances only while click is true.
    /// </summary>
    float timer;
    bool click;
    void Update()
    {
        if(click==true)
        {
            timer += Time.deltaTime;
            // Clearing click here makes this fire at most once per press, even if the button is
            // still held.
            if (timer > 1)
            {
                gp[4].SetActive(true);
                click=false;
                gp[5].SetActive(false);
            }
        }
    }
    public void step1(){
        gp[0].GetComponent<Image>().enabled = false;
        gp[1].SetActive(true);
    }
    public void step2()
    {
        gp[0].SetActive(false);
        gp[2].SetActive(true);
    }
    public void step3()
    {
        gp[4].GetComponent<AudioSource>().Play();
        gp[0].SetActive(true);
        gp[1].SetActive(true);
        gp[2].SetActive(false);
        gp[3].SetActive(false);
        gp[5].SetActive(true);
        // The gp[5] instance waits one second in step4 before showing its own gp[0].
        gp[5].GetComponent<guid>().stepm();
        // Opens the con==1 gate of the gp[6] instance, so its step5 or step7 branch can run.
        gp[6].GetComponent<guid>().con = 1;
    }
    public void stepm()
    {
        StartCoroutine(step4());
    }
    public void stepm2()
    {
        StartCoroutine(step6());
    }
    public IEnumerator step4()
    {
        yield return new WaitForSeconds(1);
        gp[0].SetActive(true);
    }
    public void step5()
    {
        if(con==1)
        {
            gp[0].SetActive(true);
            gp[1].SetActive(false);
            gp[2].SetActive(false);
            gp[0].GetComponent<guid>().stepm2();
            // Raising con to 2 turns later calls into no-ops.
            con = con + 1;
        }
    }
    public IEnumerator step6()
    {
        yield return new WaitForSeconds(1);
        gp[0].SetActive(true);
        gp[1].GetComponent<guid>().con = 1;
    }
        public void step7()
    {
        if(con==1)
        {
            gp[0].SetActive(false);
            gp[1].SetActive(true);
            gp[2].SetActive(false);
            gp[3].SetActive(true);
            con = con + 1; 
        }
         // Separate from the branch above: con is set to 7 by step9 on another instance, and it is
         // never incremented here, so this branch runs on every call.
         if(con==7)
        {
            gp[0].SetActive(false);
            gp[5].SetActive(true);
            gp[4].SetActive(true);
        }
    }
    public void step8()
    {
        if(con == 0)
        {
            gp[0].SetActive(false);
            gp[2].SetActive(true);
            con = con + 1; 
        }
         else if(con == 1)
        {
            gp[1].SetActive(false);
            gp[3].SetActive(true);
            gp[4].SetActive(false);
            gp[5].SetActive(true);
        }
    }
    public void step9()
    {
        gp[0].SetActive(false);
        gp[1].SetActive(true);
        gp[2].SetActive(true);
        gp[3].SetActive(false);
        gp[4].GetComponent<guid>().con = 7;
        PlayerPrefs.SetInt("firstgame",1);
    }
    public void down()
    {
        timer = 0;
        click=true;
    }
    public void up()
    {
        click=false;
    }
}
