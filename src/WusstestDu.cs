using UnityEngine;
using UnityEngine.UI;

public class WusstestDu : MonoBehaviour
{
    public int WechselAlleXSek = 20; //Wechsel der Tippvorschläge abhängig von der Sekunden
    /// <summary>
    /// Kept invisible until the first tip appears.
    /// </summary>
    public CanvasGroup alpha; //aktiver Sprite
    public Image image;
    public Text text;
    public Sprite[] sprites; // Bilder
    public string[] texte; //Texte entsprechend der Bilder

    private int i;

    /// <summary>
    /// The last six tips shown. -1 marks an empty place.
    /// </summary>
    private int[] last = { -1, -1, -1, -1, -1, -1 };
    private int lastPos;
    
    // Start is called before the first frame update
    void Start()
    {
        alpha.alpha = 0;
        // First tip after 12 seconds, then ChangeTipp reschedules itself every WechselAlleXSek
        // seconds.
        Invoke("ChangeTipp", 12);

    }

    //Bild (Spirite) und Text ändern
    void ChangeTipp()
    {
        alpha.alpha = 1;
        
        i = newRandom();
        image.sprite = sprites[i];
        text.text = texte[i];

        Invoke("ChangeTipp",WechselAlleXSek);
    }

    int newRandom()
    {
        
        var found = false;
        var index = 0;
        while (!found)
        {
            // Draws again until the index is not in the history.
            index = Random.Range(0, sprites.Length);

            if (index != last[0] && index != last[1] && 
                index != last[2] && index != last[3] && 
                index != last[4] && index != last[5]) {
                
                found = true;
                
                
            }
            
        }
        
        // With six tips or fewer the history keeps one less than there are tips, so one stays free.
        if (sprites.Length > 1) last[lastPos] = index;
        lastPos++;
        if (lastPos >= last.Length || lastPos >= sprites.Length - 1)
        {
            lastPos = 0;
        }

        return index;

    }


}
