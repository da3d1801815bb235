/*
 * On mouse release, i selects the action: 0 passes maxdice() to clickdicemove, 1 passes mindice(),
 * and 2 hides changerdice[0] and clears row1.
 */
using UnityEngine;

public class clickdice : MonoBehaviour {

	float timer = 0f;
	bool check = false;
	public controler bbrain;
    public int i;
	void OnMouseUp(){
        if (i == 0)
        {
            bbrain.clickdicemove(bbrain.maxdice());
        }
        if (i == 1)
        {
            bbrain.clickdicemove(bbrain.mindice());
        }
        if (i ==2)
        {
            bbrain.changerdice[0].SetActive(false);
            bbrain.row1 = null;
        }
	}

}
