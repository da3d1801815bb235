/*
 * Makes a betting spot interactive: hovering lights the sprites of the numbers it covers, and
 * releasing the mouse asks roulette.set_selected to place a chip.
 */
using UnityEngine;

public class selected : MonoBehaviour {

    public roulette Roulette;

    public int index;

    public int number;

    public int[] shine;

    private void OnMouseOver()
    {
        for (int i = 0; i < shine.Length; i++)
        {
            // Each covered number needs a scene object named by its digits and holding a
            // SpriteRenderer.
            GameObject.Find(shine[i].ToString()).GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    private void OnMouseUp()
    {
        for (int i = 0; i < shine.Length; i++)
        {
            GameObject.Find(shine[i].ToString()).GetComponent<SpriteRenderer>().enabled = false;
        }
        // number grows only when the bet is accepted, and it sets the stacking height of the next
        // chip.
        if (Roulette.set_selected(index, this.gameObject, number, shine))
            number++;
    }

    private void OnMouseExit()
    {
        for (int i = 0; i < shine.Length; i++)
        {
            GameObject.Find(shine[i].ToString()).GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
