using UnityEngine;
using UnityEngine.UI;

public class WusstestDu : MonoBehaviour
{
    public int WechselAlleXSek = 20; //Wechsel der Tippvorschläge abhängig von der Sekunden
    public CanvasGroup alpha; //aktiver Sprite
    public Image image;
    public Text text;
    public Sprite[] sprites; // Bilder
    public string[] texte; //Texte entsprechend der Bilder

    private int i;

    private int[] last = { -1, -1, -1, -1, -1, -1 };
    private int l;
    
    // Start is called before the first frame update
    void Start()
    {
        alpha.alpha = 0;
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
        var blbl = 0;
        while (!found)
        {
            blbl = Random.Range(0, sprites.Length);

            if (blbl != last[0] && blbl != last[1] && 
                blbl != last[2] && blbl != last[3] && 
                blbl != last[4] && blbl != last[5]) {
                
                found = true;
                
                
            }
            
        }
        
        // With six tips or fewer the history keeps one less than there are tips, so one stays free.
        if (sprites.Length > 1) last[l] = blbl;
        l++;
        if (l >= last.Length || l >= sprites.Length - 1)
        {
            l = 0;
        }

        return blbl;

    }


}
