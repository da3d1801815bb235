/*
 * Runs one roulette table session. startgame resets the table and the balance. Clicks on betting
 * spots call set_selected, which stacks chips within the table limits, and letsgo sends the
 * encoded bets to control. letsgob then takes the landing number, deducts the total stake and
 * starts the ball and camera animations. finishgame settles the round in win, and a delayed
 * coroutine restores the music, camera and buttons. selectStack, controlstack and sumcheaps form
 * the shared bet record that set_selected, undo, clear, letsgo and win all read or rewrite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class roulette : MonoBehaviour {

    public controler control;
    
    public GameObject camerA;

    public GameObject ball;

    public GameObject[] point;

    /// <summary>
    /// Number of bets recorded in selectStack; the next bet is written at this index.
    /// </summary>
    int controlstack;

    /// <summary>
    /// Index into point of the number the ball lands on, set by letsgob.
    /// </summary>
    int nowpoint;

    /// <summary>
    /// Stake that a single click adds, taken from cheapsNumber by setcheap.
    /// </summary>
    int nowcheap;

    public int[] cheapsNumber;

    int minodds;

    int maxodds;

    /// <summary>
    /// Total stake on the table, kept in step with the entries in selectStack.
    /// </summary>
    int sumcheaps;

    int money;

    public GameObject[] cheaps;

    /// <summary>
    /// Index into cheaps choosing which chip prefab is placed.
    /// </summary>
    int cheapcontrol;

    public GameObject mothercheap;

    public Image[] cheapImg;

    public Text sumcheapText;

    public Text moneyText;

    public GameObject letsgoBtn,undoBtn;

    int gamenumber;

    /// <summary>
    /// Seconds since letsgo started a spin; Update uses it to expire inprocess.
    /// </summary>
    float timer;

    /// <summary>
    /// Bets in the order they were placed, used as an undo stack; selected holds the total stake
    /// per betting spot index.
    /// </summary>
    stack[] selectStack = new stack[2000];
    int[] selected = new int[250];

    public GameObject canvas;

    int[] history;

    int finalstop;

    public AudioSource mainmusic;

    public AudioSource cheapSound;

    public AudioSource[] winAudio;
    public AudioSource[] lossAudio;

    public Text usernameText;

    int winning;

    public Text winningText;

    /// <summary>
    /// Blocks a second letsgo while a spin is pending.
    /// </summary>
    bool inprocess;

    public GameObject[] mute;

    public GameObject otherCamera;

    public GameObject his;

    public GameObject motherHistory,row;
    

    void Start()
    {
        
    }

    void Update()
    {
        if(inprocess)
            timer += Time.deltaTime;

        // If finishgame has not run within 5 seconds, the lock lifts so letsgo can be sent again;
        // timer then stays above 5 until letsgo resets it.
        if(timer > 5)
        {
            inprocess = false;
        }
    }

    public void setcheap(int i)
    {
        // i must be a valid index into both cheapsNumber and cheaps, since cheapcontrol later
        // picks the prefab.
        nowcheap = cheapsNumber[i];
        cheapcontrol = i;
    }

    public GameObject target()
    {
        return point[nowpoint];
    }

    void sethistory ()
    {
        int length = history.Length;
        history[length] = finalstop;

    }

    public void muteon()
    {
        mute[0].SetActive(false);
        // Showing mute[1] marks the muted state, which finishgameb checks before restarting the
        // music.
        mute[1].SetActive(true);
        mainmusic.Stop();
    }

    public void muteoff()
    {
        mute[0].SetActive(true);
        mute[1].SetActive(false);
        mainmusic.Play();
    }

    public void startgame(int moneys,string username,int gn)
    {
        control.incasino = true;

        // Destroys chips left from a previous session before the limits and balance are set.
        clear();
        
        canvas.SetActive(true);

        mainmusic.Play();

        // A fresh session stakes 1000 per click, with a table total allowed from 1000 to 200000.
        nowcheap = 1000;
        maxodds = 200000;
        minodds = 1000;
        money = moneys;

        winning = 0;

        gamenumber = gn;
        
        mainmusic = GetComponent<AudioSource>();

        // Selects the third chip prefab by default.
        cheapcontrol = 2;

        winningText.text = winning.ToString();
        moneyText.text = money.ToString();
        sumcheapText.text = sumcheaps.ToString();

        usernameText.text = username;

    }

    void win()
    {
        int total = 0,totalscore = 0;
        // Each bet covering nowpoint pays its stake times 36 divided by how many numbers it
        // covers, using integer division: 1000 on one number returns 36000, 1000 on two returns
        // 18000, and 1000 on five returns 7000 (36/5 = 7).
        for (int i = 0; i < controlstack; i++)
        {
            for (int j = 0; j < selectStack[i].shine.Length; j++)
            {
                if (selectStack[i].shine[j] == nowpoint)
                {
                    totalscore = selectStack[i].cheap * (36 / selectStack[i].shine.Length);

                    money += totalscore;

                    total += totalscore;
                }
            }
        }
        // money already lost sumcheaps in letsgob, so total includes returned stakes; winning
        // tracks the net result, and a tie plays no sound and leaves winning unchanged.
        if(total > sumcheaps)
        {
            StartCoroutine(winload());
            winning += total - sumcheaps;
        }
        else if(total < sumcheaps)
        {
            StartCoroutine(lossload());
            winning -= sumcheaps - total;
        }

        // Adds a history row under motherHistory with the stake, the return and the landing
        // number.
        GameObject a = Instantiate(row, new Vector3(0, 0, 0), Quaternion.identity);
        a.transform.SetParent(motherHistory.transform);
        a.GetComponent<rowrolette>().set(sumcheaps, total,nowpoint);

        winningText.text = winning.ToString();
        moneyText.text = money.ToString();

        log("now money is :" + money);

    }

    IEnumerator winload()
    {

        yield return new WaitForSeconds(1);

        winAudio[0].Play();
        winAudio[1].Play();
    }

    IEnumerator lossload()
    {

        yield return new WaitForSeconds(1);

        lossAudio[0].Play();
    }

    void changetoup(int index , int cheap)
    {

    }

    public void letsgo()
    {
        Debug.Log("clickkkb");
        // Ignores the click during a pending spin, with no stake, or when the balance cannot cover
        // the stake.
        if (inprocess)
        {
            return;
        }

        if(sumcheaps < 1)
        {
            return;
        }

        if(money < sumcheaps)
        {
            return;
        }

        inprocess = true;
        timer = 0;

        Debug.Log("clickkk");


        // Each bet becomes '*' and its stake, then '|' before each covered number; 1000 on 17 plus
        // 2000 on 3 and 4 give *1000|17*2000|3|4.
        string data = string.Empty;
        for (int i = 0; i < controlstack; i++)
        {
            data += "*" + selectStack[i].cheap;
            for (int j = 0;j < selectStack[i].shine.Length;j++)
            {
                data += "|" + selectStack[i].shine[j];
            }
        }

        log(data);

        control.wheelroulette(data, gamenumber);

        Debug.Log("click");
    }

    public void letsgob(int b)
    {

        // b indexes point and is also the number win compares with each bet's covered numbers.
        nowpoint = b;

        // The stake is deducted here rather than in letsgo; win adds returns back later.
        money -= sumcheaps;

        moneyText.text = money.ToString();
        sumcheapText.text = sumcheaps.ToString();

        log("now money is :" + money);

        letsgoBtn.GetComponent<Button>().interactable = false;
        undoBtn.GetComponent<Button>().interactable = false;

        mainmusic.Stop();

        camerA.GetComponent<Animation>().Play("cameramoveback");

        ball.SetActive(true);

        ball.GetComponent<Animation>().Play("ballanimation");
        ball.GetComponent<move>().targetb = target();
        // Unparented so the ball no longer follows its former parent's transform.
        ball.transform.SetParent(null);
    }

    public void undo()
    {
        log("undo");

        // Reverses only the most recent set_selected: it pops the entry, removes its stake from
        // both totals, lowers the spot's chip count so the next chip stacks at the right height,
        // and destroys the chip.
        if(sumcheaps > 0)
        {
            controlstack--;

            log(selectStack[controlstack].cheap);

            sumcheaps -= selectStack[controlstack].cheap;

            moneyText.text = money.ToString();
            sumcheapText.text = sumcheaps.ToString();

            selected[selectStack[controlstack].select] -= selectStack[controlstack].cheap;

            selectStack[controlstack].cheap = 0;
            selectStack[controlstack].select = 0;

            selectStack[controlstack].pos.GetComponent<selected>().number--;

            Destroy(selectStack[controlstack].cheapObj);
            
        }

        // Nothing is left to spin or undo, so both buttons are disabled.
        if(sumcheaps == 0)
        {
            letsgoBtn.GetComponent<Button>().interactable = false;
            undoBtn.GetComponent<Button>().interactable = false;
        }

        log(sumcheaps);
        
    }

    public bool set_selected(int index, GameObject obj,int num ,int[] arr)
    {
        log(nowcheap + "   " + sumcheaps + "   " + maxodds + "   " + minodds);

        int total = nowcheap;


        // Refuses the click when the new table total would leave the minodds to maxodds range; for
        // example, with 199500 staked, a 1000 chip is refused.
        if(total + sumcheaps > maxodds)
        {
            return false;
        }
        if(total + sumcheaps < minodds)
        {
            return false;
        }

        selected[index] += total;
        sumcheaps += total;

        moneyText.text = money.ToString();
        sumcheapText.text = sumcheaps.ToString();

        selectStack[controlstack].cheap = total;
        selectStack[controlstack].select = index;
        selectStack[controlstack].shine = arr;

        GameObject a = Instantiate(cheaps[cheapcontrol], new Vector3(0, 0, 0), Quaternion.identity);

        a.transform.SetParent(mothercheap.transform);

        // Each chip on a spot rises 0.03 and shifts 0.01 in z for every chip already there, using
        // num from the spot's counter.
        a.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + num * 0.03f, obj.transform.position.z + num * 0.01f);
        a.transform.localScale = new Vector3(cheaps[cheapcontrol].transform.localScale.x / 2,
            cheaps[cheapcontrol].transform.localScale.y / 2,
            cheaps[cheapcontrol].transform.localScale.z / 2);

        selectStack[controlstack].cheapObj = a;
        selectStack[controlstack].pos = obj;

        // Keeps the chip from catching mouse events meant for the betting spot beneath it.
        a.GetComponent<BoxCollider>().enabled = false;

        controlstack++;

        cheapSound.Play();

        if(sumcheaps > 0)
            letsgoBtn.GetComponent<Button>().interactable = true;
        undoBtn.GetComponent<Button>().interactable = true;
        

        log(sumcheaps);
        log(nowcheap);

        return true;
    }

    public void clear()
    {
        letsgoBtn.GetComponent<Button>().interactable = false;
        undoBtn.GetComponent<Button>().interactable = false;

        sumcheaps = 0;

        sumcheapText.text = sumcheaps.ToString();
        
        for (int k = 0; k < 100; k++)
        {
            selected[k] = 0;
        }
        
        // Destroys every placed chip and zeroes each spot's counter, then empties the stack.
        for (int i = 0; i < controlstack; i++)
        {
            selectStack[i].cheap = 0;
            selectStack[i].select = 0;
            selectStack[i].pos.GetComponent<selected>().number = 0;

            Destroy(selectStack[i].cheapObj);
        }

        controlstack = 0;
        
    }

    public void finishgame()
    {

        inprocess = false;
        
        // finishgameb waits before doing anything, so win settles the round first.
        StartCoroutine(finishgameb());


        win();
        
    }

    public void log(object s)
    {
        Debug.Log(s.ToString());
    }

    IEnumerator finishgameb()
    {
        
        yield return new WaitForSeconds(3f);
        // Music restarts only if the muted icon mute[1] is not showing.
        if (!mute[1].active)
        {
            mainmusic.Play();
        }
        camerA.GetComponent<Animation>().Play("cameramovein");
        yield return new WaitForSeconds(3f);

        // The buttons come back about 6 seconds after finishgame.
        letsgoBtn.GetComponent<Button>().interactable = true;
        undoBtn.GetComponent<Button>().interactable = true;

        control.incasino = false;


    }

    public void finish()
    {
        // finish and finish2 differ only in the outroulette value handed to control.
        control.outroulette = 1;

        control.username.money = money;

        control.setobj.setmoney(money);

        control.finishroulette(gamenumber);
    }

    public void finish2()
    {
        control.outroulette = 0;

        control.username.money = money;

        control.setobj.setmoney(money);

        control.finishroulette(gamenumber);
    }
}
