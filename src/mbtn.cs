/*
 * Calls control.dore(1) each time this object becomes enabled.
 */
using UnityEngine;

public class mbtn : MonoBehaviour
{
    public controler control;
    void OnEnable()
    {
        control.dore(1); 
    }
}
