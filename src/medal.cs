/*
 * Displays a username and a points value, as given, in two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
public class medal : MonoBehaviour
{
    public Text username,point;
    public void set(string u,string p)
    {
        username.text=u;
        point.text=p;
    }
}
