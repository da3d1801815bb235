/*
 * Shows a pip count for the local player and for the opponent in two Text fields. calculate
 * weights each white pawn on index i by 24-i and each black pawn by i+1. It then corrects a side
 * whose dead-row count has grown since the previous call, so that a pawn just sent there counts as
 * 25. Raw sums, displayed sums and dead counts carry over between calls; newrand clears them and
 * recomputes.
 */
using UnityEngine;
using UnityEngine.UI;

public class numbertogoal : MonoBehaviour
{
    public Text text;
    public Text othertext;
    int mysum;
    int othersum;
    /// <summary>
    /// Raw board sums from the previous call, used to measure how many pips a side lost when a pawn
    /// left the board.
    /// </summary>
    int lastrawb,lastraww;
    int myout;
    int otherout;
    public controler control;
    row[] rows=new row[24];
    row deadw,deadb;
    void Start()
    {
        for(int i=0;i<24;i++)
        {
            rows[i]=control.rows[i];
        }
        deadb=control.deadrowblack.GetComponent<row>();
        deadw=control.deadrowwhite.GetComponent<row>();
    }
    public void newrand()
    {
        mysum=0;
        othersum=0;
        lastrawb=0;
        lastraww=0;
        myout=0;
        otherout=0;
        calculate();
    }
    public void calculate()
    {
        int sumb=0;
        int sumw=0;
        bool cannb=true;
        bool cannw=true;

        if(control.myturn=="black")
        {
            // While a side still has the same positive dead count as last time, its displayed sum
            // is not updated.
            if(myout>0 && myout==deadb.nownumberpawn())
            {
                cannb=false;
            }
            if(otherout>0 && otherout==deadw.nownumberpawn())
            {
                cannw=false;
            }
        }
        if(control.myturn=="white")
        {
            if(myout>0 && myout==deadw.nownumberpawn())
            {
                cannw=false;
            }
            if(otherout>0 && otherout==deadb.nownumberpawn())
            {
                cannb=false;
            }
        }

        for(int i=0;i<24;i++)
        {
            if(rows[i].nowcolor()=="white")
            {
                sumw+=(24-i)*rows[i].nownumberpawn();
            }
            // cannb guards only the black sum; white pawns are always summed.
            if(cannb && rows[i].nowcolor()=="black")
            {
                sumb+=(i+1)*rows[i].nownumberpawn();
            }
        }

        int rawb=sumb;
        int raww=sumw;



        if(control.myturn=="black")
        {
            if(myout<deadb.nownumberpawn())
            {
                // The raw drop lastrawb-sumb is the value of the removed pawn, and the display
                // adds 25 minus that value. Example: a black pawn on index 4 (value 5) is hit, so
                // the raw sum drops by 5 and the display rises by 20, making that pawn count 25.
                sumb=mysum+(24-(lastrawb-sumb)+1);
            }
            if(otherout<deadw.nownumberpawn())
            {
                sumw=othersum+(24-(lastraww-sumw)+1);
            }
        }
        if(control.myturn=="white")
        {
            if(myout<deadw.nownumberpawn())
            {
                sumw=mysum+(24-(lastraww-sumw)+1);
            }
            if(otherout<deadb.nownumberpawn())
            {
                sumb=othersum+(24-(lastrawb-sumb)+1);
            }
        }


        // Saves the raw sums for the next delta.
        lastraww=raww;
        lastrawb=rawb;

        // The dead counts are stored only after the corrections above, so the next call compares
        // against this position.
        if(control.myturn=="black")
        {
            if(cannb)
            {
                mysum=sumb;
            }
            myout=deadb.nownumberpawn();
            if(cannw)
            {
                othersum=sumw;
            }
            otherout=deadw.nownumberpawn();
        }
        if(control.myturn=="white")
        {
            if(cannw)
            {
                mysum=sumw;
            }
            if(cannb)
            {
                othersum=sumb;
            }
            myout=deadw.nownumberpawn();
            otherout=deadb.nownumberpawn();
        }




        text.text=mysum.ToString();
        othertext.text=othersum.ToString();
    }
}
