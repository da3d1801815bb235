/*
 * Replays a recorded game from a text file loaded by getfile. getfiles splits the file into lines
 * and starts playback. Update then steps one move each time the timer passes speed, and nextline
 * or backline finds a "move" line and hands the line after it to setboard, which places pieces on
 * the row objects. The speed methods change both the interval and the direction. Start must have
 * run first, because getfiles uses the cached control on its error path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class film : MonoBehaviour {

    private controler control;
    public string[] line;
    /// <summary>
    /// Seconds between steps; speedup and speeddown keep it between 0.5 and 6 in half-second steps.
    /// </summary>
    private float speed = 1.5f;
    private bool play;
    private float timer;
    private int linecontrol;
    private bool next = true;
    // Use this for initialization
    void Start () {
		control = GameObject.Find("controler").GetComponent<controler>();
        // Calls changerows only when myturn is set and differs from boardcontrol, then records
        // myturn so a repeat call is skipped.
        if(control.myturn != string.Empty && control.myturn != control.boardcontrol) { 
        control.changerows();
        control.boardcontrol = control.myturn;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (play)
        {
            timer += Time.deltaTime;
            if (timer > speed)
            {
                if(next)
                {
                    nextline();

                }else
                {
                    backline();
                }
                timer = 0;
            }
        }
	}


    public void speedup()
    {
        if(speed > 0.5)
        { 
        speed -= 0.5f;
         }
        next = true;
        
    }

    /// <summary>
    /// Slows the pace by half a second, up to 6, and switches playback to run backward through the
    /// moves.
    /// </summary>
    public void speeddown()
    {
        if(speed < 6f)
        { 
        speed += 0.5f;
         }
        next = false;
        
    }

    public void speednormal()
    {
        speed = 1.5f;
        next = true;
    }

    void nextline()
    {
        // Looks at most 100 lines ahead for a "move" marker; the board is the line after it and
        // the dice the fourth line after, and the next scan resumes three lines past the marker.
        for (int a = linecontrol; a< linecontrol + 100; a++)
        {
            if(a >= line.Length)
            {
                break;
            }
           if (line[a].Trim() == "move")
            {
                  dice(line[a+4]);
                setboard(line[a+1]);
                linecontrol = a+3;
                break;
            }
        }
    }

        void backline()
    {
        // Scans back up to 100 lines without going below zero, and stops at once when already at
        // the start; afterwards linecontrol sits one line before the marker found.
        for (int a = linecontrol; a > linecontrol - 100 && a >= 0; a--)
        {
            if(linecontrol == 0)
            {
                break;
            }
           if (line[a].Trim() == "move")
            {
                  dice(line[a+4]);
                  setboard(line[a+1]);
                linecontrol = a -1;
                break;
            }
        }
    }

    public void getfile(string address)
    {
                StartCoroutine(getfiles(address));
    }

    IEnumerator getfiles(string address)
    {
              WWW w = new WWW(address);
              yield return w;
              if (w.error != null)
              {
                control.alarms(99);
              }
              else
              {
                    // Each text line becomes one entry; playback starts from the first line as soon
                    // as the file is split.
                    line = w.text.Split('\n');
                    linecontrol = 0;
                    play = true;
              }
              w.Dispose();
    }

    void dice(string dice)
    {

    }

    void setboard(string move)
    {
        int whitered = 0;
        int blackred = 0;
        // Parts come in triples of row number, colour and count; for "3*white*2*" the split gives
        // four parts, so the loop runs once at a=0.
        string[] all = move.Split('*');
        for(int a = 0; a < all.Length -3; a+=3)
        {
            if(all[a+1] == "white")
            {
               GameObject.Find("row ("+all[a]+")").GetComponent<row>().startb(System.Convert.ToInt32(all[a+2]),whitered,"white");
                // Running total of white pieces placed so far, passed to startb as the second
                // argument for the next white row.
                whitered += System.Convert.ToInt32(all[a+2]);
                // Rows holding four or more pieces are maximized when numbered above 11 and
                // minimized otherwise.
                if(System.Convert.ToInt32(all[a+2]) >= 4)
                {
                    if(System.Convert.ToInt32(all[a]) > 11)
                   { 
                    GameObject.Find("row ("+all[a]+")").GetComponent<row>().maximize(0.15f);
                   }
                   else
                   {
                    GameObject.Find("row ("+all[a]+")").GetComponent<row>().minimize(0.15f);
                   }
                }
                
            }
            if(all[a+1] == "black")
            {
                GameObject.Find("row ("+all[a]+")").GetComponent<row>().startb(System.Convert.ToInt32(all[a+2]),blackred,"black");
                blackred += System.Convert.ToInt32(all[a+2]);
                if(System.Convert.ToInt32(all[a+2]) >= 4)
                {
                    if(System.Convert.ToInt32(all[a]) > 11)
                   { 
                    GameObject.Find("row ("+all[a]+")").GetComponent<row>().maximize(0.15f);
                   }
                   else
                   {
                    GameObject.Find("row ("+all[a]+")").GetComponent<row>().minimize(0.15f);
                   }
                }
            }
        }
    }



}
