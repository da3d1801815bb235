/*
 * On click, swaps the first two dice when exactly two of the four dice values are positive, then
 * updates both sprites and flips control.maxd.
 */
using UnityEngine;

public class changedice : MonoBehaviour {
    public controler control;
	// Use this for initialization
	void Start () {
	
	}


    void OnMouseDown()
    {
        int c = 0;
        for (int i = 0; i < 4; i++ )
        {
            if (control.dicenumber[i] > 0)
            {
                c++;
            }
        }
        if (c == 2)
        {
            c = control.dicenumber[0];
            control.dicenumber[0] = control.dicenumber[1];
            control.dicenumber[1] = c;
            // Dice values start at 1, so value v uses sprite diceA[v - 1]; a 3 shows diceA[2].
            control.mydicem[0].GetComponent<SpriteRenderer>().sprite = control.diceA[control.dicenumber[0] - 1];
            control.mydicem[1].GetComponent<SpriteRenderer>().sprite = control.diceA[control.dicenumber[1] - 1];

            if (control.maxd == true)
            {
                control.maxd = false;
            }
            else
            {
                control.maxd = true;
            }
        }
    
    }
}
