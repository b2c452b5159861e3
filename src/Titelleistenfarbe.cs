using UnityEngine;
using UnityEngine.UI;

//Ändert bzw. setzt Farbe vom Fenster
public class Titelleistenfarbe : MonoBehaviour {

    /// <summary>
    /// Start expects children 0 to 3 to be the R, G, B and A sliders in that order.
    /// </summary>
    public  Image       Fensterbereich;    
    private Slider      sliderR;                
    private Slider      sliderG;                
    private Slider      sliderB;                
    private Slider      sliderA;                
    // Use this for initialization

    void Start () {
        //Farbe des Fensters entnehmen (default)
        Color fensterfarbe = Fensterbereich.color;

        //Sliderelemente des Fensters referenzieren
        sliderR = transform.GetChild(0).GetComponent<Slider>();
        sliderG = transform.GetChild(1).GetComponent<Slider>();
        sliderB = transform.GetChild(2).GetComponent<Slider>();
        sliderA = transform.GetChild(3).GetComponent<Slider>();

        //Farbanteile der Sliderelemente an RGBA vom Fenster angleichen 
        sliderR.value = fensterfarbe.r;
        // Color parts run from 0 to 1, and a slider clamps to its own range, so the sliders need
        // that range to show the color.
        sliderG.value = fensterfarbe.g;
        sliderB.value = fensterfarbe.b;
        sliderA.value = fensterfarbe.a;
    }

    /// <summary>
    /// Wenn RGB-Sliderelemente bewegt worden sind, wird die Farbe vom Fenster jeweils geändert.
    /// </summary>
    public void changeColor(){

        // All four sliders are read each time, so any one slider's event updates the whole color.
        Fensterbereich.color = new Color(sliderR.value, sliderG.value, sliderB.value,sliderA.value);
    }

}
