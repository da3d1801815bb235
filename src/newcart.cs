/*
 * Validates four input fields and, when all of them pass, sends them with the logged-in user's
 * credentials as a "newcart" web request through control.weber, then clears the fields. Any failed
 * check returns silently and leaves the fields as typed.
 */
using UnityEngine;
using UnityEngine.UI;

public class newcart : MonoBehaviour
{
    public InputField[] inp;
    controler control=null;
    public void new_cart()
    {
        control=GameObject.Find("controler").GetComponent<controler>();
        if(inp[0].text.Length<2)
        {
            return;
        }
        // Lengths include every character, so a 16-digit card number typed with spaces fails this
        // exact-length check.
        if(inp[1].text.Length!=16)
        {
            return;
        }
        if (inp[2].text.Length<10)
        {
            return;
        }
        if (inp[3].text.Length<5)
        {
            return;
        }
        if(control!=null)
        {
            control.weber.add("username",control.username.username);
            control.weber.add("password",control.username.password);
            control.weber.add("name",inp[0].text);
            control.weber.add("cartnumber",inp[1].text);
            control.weber.add("shabanumber",inp[2].text);
            control.weber.add("bankcontrol",inp[3].text);
            control.weber.webconnect("newcart");
            for(int i=0;i<4;i++)
            {
                inp[i].text = string.Empty;
            }
        }
    }
}
