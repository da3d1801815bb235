/*
 * Decides, on a 24-row backgammon-style board with two unequal dice, whether a die has to be used
 * in a particular way. calculate and calculate_out return 0 or 1 as an index into
 * control.dicenumber, or -1 when this code imposes nothing. calculate_out reads the live row
 * components. calculate and calculate2 copy colors and pawn counts into the rows scratch array and
 * move pawns there to test follow-up moves without touching the board. dicesentence is the shared
 * move test, reading that scratch array, control.myturn and control.forbiddenpawn. White moves
 * toward higher indices and black toward lower ones; doubles and a die of 0 yield -1.
 */
using UnityEngine;

public class hokmdice : MonoBehaviour
{
    public controler control;
    /// <summary>
    /// Live row components, refreshed from control.rows at the start of each calculate; the scratch
    /// array is reset from them before each simulation.
    /// </summary>
    row[] fixedrows=new row[24];
    row deadw,deadb;
    /// <summary>
    /// Scratch board of color and pawn count per index. dicesentence reads this instead of the live
    /// rows, so it answers for the simulated position.
    /// </summary>
    rrs[] rows=new rrs[24];
    /// <summary>
    /// Copy of control.dicenumber taken in calculate and used to restore both dice after each
    /// simulation.
    /// </summary>
    int []dicenumber=new int[2];
    GameObject[] leds;
    // Start is called before the first frame update
    void Start()
    {
        for(int i=0;i<24;i++)
        {
            fixedrows[i]=control.rows[i];
        }
        deadw=control.deadrowblack.GetComponent<row>();
        deadb=control.deadrowwhite.GetComponent<row>();
    }

    /// <summary>
    /// Handles a pawn waiting in a dead row: numrowt must be 0 or 25, and each is mapped to the
    /// control.rows index used for that dead row. When both entry rows are open but the row reached
    /// with both dice holds two or more opposing pawns, it checks which die still has a move
    /// elsewhere on the board. It returns the index of the one die that has none, or -1 in every
    /// other case.
    /// </summary>
    public int calculate_out(int numrowt)
    {
        Debug.Log("calculate_out");
        if(numrowt!=25 && numrowt!=0)
        {
            //this row is not dead
            return -1;
        }
        int numrow=0;
        if(numrowt==0)
        {
            numrow=25;
        }
        if(numrowt==25)
        {
            numrow=24;
        }

        if(control.dicenumber[0]==control.dicenumber[1])
        {
            return -1;
        }
        if(control.dicenumber[0]==0)
        {
            return -1;
        }
        if(control.dicenumber[1]==0)
        {
            return -1;
        }

        int ad1=0;
        int ad2=0;
        // The entry analysis runs only while that dead row holds at least one pawn.
        if(control.rows[numrow].GetComponent<row>().nownumberpawn()>0)
        {
            //have dead
            if(control.myturn=="white" && control.rows[control.dicenumber[0]-1].GetComponent<row>().nownumberpawn()<2 && control.rows[control.dicenumber[1]-1].GetComponent<row>().nownumberpawn()<2)
            {
                // Both entry rows d0-1 and d1-1 hold fewer than two pawns here. If row d0+d1-1 is
                // also open or already white, -1 is returned. Example: dice 3 and 5 check rows 2
                // and 4, then row 7.
                if(control.rows[control.dicenumber[0]+control.dicenumber[1]-1].GetComponent<row>().nownumberpawn()<2 
                 || control.rows[control.dicenumber[0]+control.dicenumber[1]-1].GetComponent<row>().nowcolor()=="white")
                {
                    return -1;
                }
                ad1=0;
                ad2=0;
                // Looks for any white row whose destination i+d0 is white or holds fewer than two
                // pawns. The bound 24-d0 keeps i+d0 on the board, and ad1 becomes 1 at the first
                // hit.
                for(int i=0;i<24-control.dicenumber[0];i++)
                {
                    if(control.rows[i].GetComponent<row>().nowcolor()==control.myturn)
                    {
                        if(control.rows[control.dicenumber[0]+i].GetComponent<row>().nowcolor()==control.myturn ||
                         control.rows[control.dicenumber[0]+i].GetComponent<row>().nownumberpawn()<2)
                         {
                             Debug.Log(i+"**");
                            ad1++;
                            break;
                         }
                    }
                }
                // Same search for die 1, setting ad2.
                for(int i=0;i<24-control.dicenumber[1];i++)
                {
                    if(control.rows[i].GetComponent<row>().nowcolor()==control.myturn)
                    {
                        if(control.rows[control.dicenumber[1]+i].GetComponent<row>().nowcolor()==control.myturn ||
                         control.rows[control.dicenumber[1]+i].GetComponent<row>().nownumberpawn()<2)
                         {
                            ad2++;
                            Debug.Log(i+"**");
                            break;
                         }
                    }
                }

                Debug.Log(ad1+" "+ad2);
                // If both dice have another move, the result is -1. If only die 1 has one, the
                // result is 0, and if only die 0 has one, it is 1. If neither has one, control
                // falls through to the final -1.
                if(ad1==1 && ad2==1)
                {
                    return -1;
                }
                if(ad1==0 && ad2==1)
                {
                    return 0;
                }
                if(ad1==1 && ad2==0)
                {
                    return 1;
                }
            }
            Debug.Log("calculate_out2"+control.myturn);
            // Black mirrors white: the entry rows are 24-d and the combined entry is 24-(d0+d1).
            // The searches run downward from index 23 with destinations i-d.
            if(control.myturn=="black" && control.rows[24-control.dicenumber[0]].GetComponent<row>().nownumberpawn()<2
             && control.rows[24-control.dicenumber[1]].GetComponent<row>().nownumberpawn()<2)
            {
                if(control.rows[24-(control.dicenumber[0]+control.dicenumber[1])].GetComponent<row>().nownumberpawn()<2 
                 || control.rows[24-(control.dicenumber[0]+control.dicenumber[1])].GetComponent<row>().nowcolor()=="black")
                {
                    return -1;
                }
                ad1=0;
                ad2=0;
                // The lower bound d0-1 keeps i-d0 at or above 0. Example: d0=4 scans i from 23
                // down to 4, with destinations 19 down to 0.
                for(int i=23;i>control.dicenumber[0]-1;i--)
                {
                    if(control.rows[i].GetComponent<row>().nowcolor()==control.myturn)
                    {
                        if(control.rows[i-control.dicenumber[0]].GetComponent<row>().nowcolor()==control.myturn ||
                         control.rows[i-control.dicenumber[0]].GetComponent<row>().nownumberpawn()<2)
                         {
                            
                            ad1++;
                            break;
                         }
                    }
                }
                for(int i=23;i>control.dicenumber[1]-1;i--)
                {
                    if(control.rows[i].GetComponent<row>().nowcolor()==control.myturn)
                    {
                        if(control.rows[i-control.dicenumber[1]].GetComponent<row>().nowcolor()==control.myturn ||
                         control.rows[i-control.dicenumber[1]].GetComponent<row>().nownumberpawn()<2)
                         {
                            ad2++;
                            break;
                         }
                    }
                }
                // Same result mapping as the white branch.
                if(ad1==1 && ad2==1)
                {
                    return -1;
                }
                if(ad1==0 && ad2==1)
                {
                    return 0;
                }
                if(ad1==1 && ad2==0)
                {
                    return 1;
                }
            }
        }
        Debug.Log("return -1");
        return -1;
    }

    /// <summary>
    /// Decides for the pawn on row numrowt (1-based) whether the two dice must be played in one
    /// order. When both single moves are legal, it plays each die first on the scratch board and
    /// checks whether the other die then has any legal move. If exactly one order leaves a
    /// follow-up, it returns the index of the die to play first; otherwise it defers to calculate2.
    /// </summary>
    public int calculate(int numrowt)
    {
        Debug.Log("claculate ");
        //Now1 : we calculate dice can go two place or no?
        //Now2 : we calculate one place from dice and calculate the other place from dice
        
        if(!control.ingame)
        {
            return -1;
        }
        if(numrowt<0)
        {
            return -1;
        }
        if(numrowt>24)
        {
            return -1;
        }

        // numrowt 0 becomes -1, for which dicesentence always returns false, so that case ends
        // with -1 from calculate2.
        int numrow=numrowt-1;
        if(control.dicenumber[0]==control.dicenumber[1])
        {
            //dice number is double
            return -1;
        }
        if(control.dicenumber[0]==0)
        {
            //dice number not has number
            return -1;
        }
        if(control.dicenumber[1]==0)
        {
            //dice number not has number
            return -1;
        }

        dicenumber[0]=control.dicenumber[0];
        dicenumber[1]=control.dicenumber[1];
        int orders=0;
        int forced=0;
        int i=0;

        // Copies the current position into the scratch board so that simulations start from it.
        for(i=0;i<24;i++)
        {
            fixedrows[i]=control.rows[i];
        }
        for(i=0;i<24;i++)
        {
            rows[i].nowcolor=fixedrows[i].nowcolor();
            rows[i].nownumberpawn=fixedrows[i].nownumberpawn();
        }


        //Now1
        if(dicesentence(numrow,control.dicenumber[0]+control.dicenumber[1]))
        {
            // The sum of both dice is a legal single step from this row, so no order is forced.
            return -1;
        }
        if(dicesentence(numrow,control.dicenumber[0]) && dicesentence(numrow,control.dicenumber[1]))
        {
            //if one dice is possible and other dice is possible . we need the other calculate.
            int closed1=0,closed2=0,closed3=0;
            if(control.myturn=="white")
            {

                //your label is white and we calculate all rows light is exit or no?
                for(i=0;i<18;i++)
                {
                    // Counts white pawns on indices 0..17 using the live rows, stopping once more
                    // than one is found, so closed1 is 0, 1 or at least 2.
                    if(control.rows[i].color=="white")
                    {
                        closed1=closed1+control.rows[i].nownumberpawn();
                    }
                    if(closed1>1)
                    {
                        break;
                    }
                }
                // With exactly one such pawn, the result depends on whether rows 24-d0 and 24-d1
                // show the mover's color in their color field. Only the first gives 1, only the
                // second gives 0, both give -1, and neither continues to the simulation. Example:
                // dice 4 and 2, with row 20 white and row 22 not, gives 1.
                if(closed1==1)
                {
                    //your t type is in first of board and you need go back or is short.
                    if(control.rows[24-control.dicenumber[0]].color==control.myturn)
                    {
                        closed2=1;
                    }
                    if(control.rows[24-control.dicenumber[1]].color==control.myturn)
                    {
                        closed3=1;
                    }
                    if(closed2==1 && closed3==1)
                    {
                        return -1;
                    }
                    if(closed2==1 && closed3==0)
                    {
                        return 1;
                    }
                    if(closed2==0 && closed3==1)
                    {
                        return 0;
                    }
                }
            }

            if(control.myturn=="black")
            {
                //your label is black and we calculate all rows light is exit or no?
                for(i=23;i>5;i--)
                {
                    // Black mirror: counts black pawns on indices 23 down to 6, then tests rows
                    // d0-1 and d1-1.
                    if(control.rows[i].color=="black")
                    {
                        closed1=closed1+control.rows[i].nownumberpawn();
                    }
                    if(closed1>1)
                    {
                        break;
                    }
                }
                Debug.Log("X is "+closed1);
                if(closed1==1)
                {
                    //your t type is in first of board and you need go back or is short.
                    if(control.rows[control.dicenumber[0]-1].color==control.myturn)
                    {
                        closed2=1;
                    }
                    if(control.rows[control.dicenumber[1]-1].color==control.myturn)
                    {
                        closed3=1;
                    }
                    Debug.Log(closed2+"  "+closed3);
                    if(closed2==1 && closed3==1)
                    {
                        return -1;
                    }
                    if(closed2==1 && closed3==0)
                    {
                        return 1;
                    }
                    if(closed2==0 && closed3==1)
                    {
                        return 0;
                    }
                }
            }

            Debug.Log("can move 2dice row number is "+numrow);
            //dice1 first check
            //dice1 first row 
            rows[numrow].nownumberpawn--;
            // Lifts the pawn off numrow on the scratch board; an emptied row loses its color so
            // later checks treat it as open.
            if(rows[numrow].nownumberpawn==0)
            {
                rows[numrow].nowcolor=string.Empty;
            }
            Debug.Log(rows[numrow].nowcolor+"/ "+rows[numrow].nownumberpawn);

            //dice1 first row second(other row)
            if(control.myturn=="white")
            {
                // Lands the pawn d0 rows further on (upward for white, downward for black). A
                // landing past the board edge adds nothing to any row.
                if(numrow+control.dicenumber[0]<24)
                {
                    rows[numrow+control.dicenumber[0]].nownumberpawn++;
                    if(rows[numrow+control.dicenumber[0]].nownumberpawn==1)
                    {
                        rows[numrow+control.dicenumber[0]].nowcolor=control.myturn;
                    }
                    Debug.Log("here");
                }
            }
            else
            {
                if(numrow-control.dicenumber[0]>-1)
                {
                    rows[numrow-control.dicenumber[0]].nownumberpawn++;
                    if(rows[numrow-control.dicenumber[0]].nownumberpawn==1)
                    {
                        rows[numrow-control.dicenumber[0]].nowcolor=control.myturn;
                    }
                }
            }
            Debug.Log(rows[numrow].nowcolor+"/ "+rows[numrow].nownumberpawn);
            // The played die is zeroed while the other is tried; it is restored right after.
            control.dicenumber[0]=0;
            // Looks through every scratch row of the mover's color for a legal move with die 1; i
            // stays 24 when none exists.
            for(i=0;i<24;i++)
            {
                if(rows[i].nowcolor==control.myturn)
                {
                    Debug.Log("i is:"+i+" "+control.dicenumber[1]);
                    if(dicesentence(i,control.dicenumber[1]))
                    {
                        Debug.Log("break");
                        break;
                    }
                }
            }
            if(i<24)
            {
                Debug.Log("res");
                orders++;
                forced=0;
            }
            Debug.Log(i+" after dice1 res is :"+orders);
            // Restores both dice from the saved copy.
            control.dicenumber[0]=dicenumber[0];
            control.dicenumber[1]=dicenumber[1];


            //dice2 first check
            //dice2 first row
            for(i=0;i<24;i++)
            {
                // Resets the scratch board before the second simulation, which plays die 1 first
                // and then looks for any move with die 0.
                rows[i].nowcolor=fixedrows[i].nowcolor();
                rows[i].nownumberpawn=fixedrows[i].nownumberpawn();
            }
            rows[numrow].nownumberpawn--;
            if(rows[numrow].nownumberpawn==0)
            {
                rows[numrow].nowcolor=string.Empty;
            }

            //dice2 first row second(other row)
            if(control.myturn=="white")
            {
                if(numrow+control.dicenumber[1]<24)
                {
                    rows[numrow+control.dicenumber[1]].nownumberpawn++;
                    if(rows[numrow+control.dicenumber[1]].nownumberpawn==1)
                    {
                        rows[numrow+control.dicenumber[1]].nowcolor=control.myturn;
                    }
                }
            }
            else
            {
                if(numrow-control.dicenumber[1]>-1)
                {
                    rows[numrow-control.dicenumber[1]].nownumberpawn++;
                    if(rows[numrow-control.dicenumber[1]].nownumberpawn==1)
                    {
                        rows[numrow-control.dicenumber[1]].nowcolor=control.myturn;
                    }
                }
            }
            Debug.Log(rows[numrow].nowcolor+"/ "+rows[numrow].nownumberpawn);
            control.dicenumber[1]=0;
            for(i=0;i<24;i++)
            {
                if(rows[i].nowcolor==control.myturn)
                {
                    Debug.Log(i+"//"+control.dicenumber[0]);
                    if(dicesentence(i,control.dicenumber[0]))
                    {
                        break;
                    }
                }
            }
            control.dicenumber[0]=dicenumber[0];
            control.dicenumber[1]=dicenumber[1];
            
            // forced=1 records that playing die 1 first leaves a follow-up. If die 0 first also
            // did, orders becomes 2 and the decision passes to calculate2. Example: only
            // die-0-first succeeds, so orders is 1, forced is 0, and the result is 0.
            if(i<24)
            {
                Debug.Log("res");
                orders++;
                forced=1;
            }
            
            Debug.Log(i+" after dice2 res is :"+orders);
            Debug.Log(orders+" "+forced+"****************");


            // Only one order allowed follow-up play, and forced records which die must go first.
            if(orders==1)
            {
                return forced;
            }
        }
        //Now2
        Debug.Log(calculate2(numrow));
        // calculate2 also ran once for the log line above. It only reads state and resets the
        // scratch board, so both calls return the same value.
        return calculate2(numrow);
        
    }
    /// <summary>
    /// Applies when both dice are legal singly from numrow but their sum is not. It adds up the
    /// pawns on rows whose control.leds entry is active, stopping once the total exceeds 2. If the
    /// total is exactly 1, it returns the index of the larger die. Example: dice 6 and 2 with one
    /// pawn on active rows returns 0.
    /// </summary>
    int calculate2(int numrow)
    {
        Debug.Log("calculate2");
        int i=0;
        int count=0;
        for(i=0;i<24;i++)
        {
            rows[i].nowcolor=fixedrows[i].nowcolor();
            rows[i].nownumberpawn=fixedrows[i].nownumberpawn();
        }
        if(dicesentence(numrow,control.dicenumber[0]) && dicesentence(numrow,control.dicenumber[1]) 
                                    && !dicesentence(numrow,control.dicenumber[0]+control.dicenumber[1]))
        {
            for(i=0;i<24;i++)
            {
                if(control.leds[i].active)
                {
                    count=count+control.rows[i].nownumberpawn();
                }
                if(count>2)
                {
                    break;
                }
            }
            if(count==1)
            {
                Debug.Log("hokme dice cal2*********************************************");
                if(control.dicenumber[0]>control.dicenumber[1])
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Tests on the scratch board whether the mover can take the pawn at index con exactly dice
    /// rows forward, or bear it off. A landing row is accepted when it holds fewer than two pawns
    /// or already has the mover's color. Each acceptance also checks forbiddenpawn against row
    /// number con+1. A con outside 0..23 returns false.
    /// </summary>
    public bool dicesentence(int con,int dice)
    {
        //con is row array and dice is number of dice.
        int numrow2=con+1;
        if(con>=0 && con<=23)
        {
            int i=0;
            if(control.myturn=="white")
            {
                // Only i = con+dice matches, so a landing row is found only when dice is positive
                // and that index is below 24. Example: con 3, dice 5 gives i 8.
                for(i=con+1;i<24;i++)
                {
                    if(i-con==dice)
                    {
                    Debug.Log(i+"   "+con);
                        if(i-con>0)
                        {
                            // && binds before ||, so this passes when there is no forbidden pawn,
                            // or it is on another row, or its row has more than one pawn, or the
                            // landing row holds one opposing pawn.
                            if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2 || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1 || control.forbiddenpawn!=null && rows[i].nownumberpawn==1 && rows[i].nowcolor!=control.myturn ))
                            {
                                if(rows[i].nownumberpawn<2)
                                {
                                    Debug.Log("aaaa");
                                    return true;
                                }
                            }   
                            if( rows[i].nowcolor=="white")
                            {
                                if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2 || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1 || control.forbiddenpawn!=null && rows[i].nownumberpawn==1 && rows[i].nowcolor!=control.myturn))
                                {
                                    Debug.Log("aaaa");
                                    return true;
                                }
                            }
                                
                        }
                    } 
                }
            }
            if(control.myturn=="black")
            {
                // Only i = con-dice matches, and only when it is at least 0. Example: con 10, dice
                // 4 gives i 6.
                for(i=con-1;i>-1;i--)
                {
                    if(Mathf.Abs(i-con)==dice && System.Math.Abs(i-con)>0)
                    {
                        if(rows[i].nownumberpawn<2)
                        {
                            if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2  || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1 || control.forbiddenpawn!=null && rows[i].nownumberpawn==1 && rows[i].nowcolor!=control.myturn))
                            {
                                return true;
                            }
                        }
                        if(rows[i].nowcolor=="black")
                            {
                                if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2  || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1 || control.forbiddenpawn!=null && rows[i].nownumberpawn==1 && rows[i].nowcolor!=control.myturn))
                                {
                                Debug.Log("here");
                                    return true;
                                }
                            }
                    }
                }
            }

            if(control.myturn=="white")
            {
                int closed=0;
                // White bears off only from indices 18..23, and only when the scratch board has no
                // white pawn on 0..17; the scan then leaves i at 18.
                if(con>17)
                {
                    for(i=0;i<18;i++)
                    {
                        if(rows[i].nowcolor==control.myturn)
                        {
                            break;
                        }
                    }
                    if(i==18)
                    {
                        // Exact bear-off needs dice equal to 24-con. Example: con 21 needs a 3.
                        if(dice>0 && con==24-dice)
                        {
                            if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2 || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1))
                            {
                                return true;
                            }
                        }
                        // A larger die bears off only when no white pawn sits on 18..con-1.
                        // Example: con 21 with a 5 scans rows 18 to 20.
                        if(dice>0 && con>24-dice)
                        {
                            for(closed=18;closed<con;closed++)
                            {
                                if(rows[closed].nowcolor==control.myturn)
                                {
                                    break;
                                }
                            }
                        }
                        // closed starts at 0, so this passes only after the scan above reached con.
                        if(closed==con)
                        {
                            if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2 || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            if(control.myturn=="black")
            {
                int closed=-1;
                // Black bears off from indices 0..5 only when 6..23 hold no black pawn; an exact
                // die equals con+1.
                if(con<6)
                {
                    for(i=6;i<24;i++)
                    {
                        if(rows[i].nowcolor==control.myturn)
                        {
                            break;
                        }
                    }
                    if(i==24)
                    {
                        if(dice>0 && con==dice-1)
                        {
                            if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2 || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1))
                            {
                            Debug.Log("here");
                                return true;
                            }
                        }
                        // A larger die needs rows 6 down to con+1 free of black. closed starts at
                        // -1, so without this scan the closed==con test cannot pass. Example: con
                        // 1 with a 4 scans rows 6 to 2.
                        if(dice>0 && con<dice-1)
                        {
                            for(closed=6;closed>con;closed--)
                            {
                                if(rows[closed].nowcolor==control.myturn)
                                {
                                    break;
                                }
                            }
                        }

                        if(closed==con)
                        {
                            if((control.forbiddenpawn==null) || (control.forbiddenpawn!=null && control.forbiddenpawn.GetComponent<row>().number!=numrow2  || control.forbiddenpawn.GetComponent<row>().nownumberpawn()>1))
                            {
                            Debug.Log("here");
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
