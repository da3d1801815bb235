/*
 * Shows a chat message. The text is shaped as Persian unless its first character is a Latin
 * letter, and the sender's avatar string is applied when avatar is set.
 */
using UnityEngine;
using UnityEngine.UI;
using PersianSupportForSilverlight;

public class chat : MonoBehaviour {
    public Text tx;
    public avatarobj avatar;
    /// <summary>
    /// The list holds only lowercase letters, so the first character is lowercased before the
    /// lookup.
    /// </summary>
    string[] alphabet = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
    public void set(string s , string avatarm)
    {
        char[] p = s.ToCharArray();
        if (System.Array.IndexOf(alphabet, p[0].ToString().ToLower()) == -1)
        {
            // Long text is split into 35-character chunks, each shaped and ended with a newline.
            // For example, 80 characters gives chunks 2 and parts 0-34, 35-69 and 70-79. A length
            // that is a multiple of 35 adds an empty last line.
            int chunks = s.Length / 35;
            PersianMaker converter = new PersianMaker();
            string shaped = string.Empty;
            if (chunks > 0)
            {
                for (int t = 0; t < chunks + 1; t++)
                {
                    // j and l are clamped so Substring stays in range; when the length is a
                    // multiple of 35, the last pass has j equal to the length and l equal to zero.
                    int l = 35;
                    int j = 35 * t;
                    if (j > s.Length)
                    {
                        j = s.Length;
                    }
                    if (j + l > s.Length)
                    {
                        l = (s.Length - j);
                    }
                    string chunk = s.Substring(j, l);
                    chunk = converter.ToPersian(chunk).Replace("\n", string.Empty);
                    shaped = shaped + chunk + "\n";
                }
                tx.text = shaped;
            }
            else
            {
                // Text shorter than 35 characters is set unchanged and then passed to checkme on
                // the persian_text component of the same object.
                tx.text = s;
                tx.GetComponent<persian_text>().checkme();
            }
        }
        else
        {
            tx.text = s;
        }
        
        if (avatar != null)
        {
            avatar.set(avatarm);
        }
        

    }
}
