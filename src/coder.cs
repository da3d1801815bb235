/*
 * endanimation logs a marker line and plays the "chartlineend" clip on anm.
 */
using UnityEngine;

public class coder : MonoBehaviour {
    public Animation anm;
    public void endanimation()
    {
        Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
        anm.Play("chartlineend");
    }

}
