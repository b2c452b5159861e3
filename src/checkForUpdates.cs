using System.Net;
using UnityEngine;
using UnityEngine.UI;

public class checkForUpdates : MonoBehaviour
{


    public Text currentVersion; //Texteintrag aus HomeScreen: Current Version "Number"
    public string onlineVer;
    public GameObject updateButton;
    // Start is called before the first frame update
    void Start()
    {
        // The check runs one second after Start.
        Invoke("check", 1f);
    }


    void check()
    {
        onlineVer = getOnlineVersion("http://updates.example/krok/download");
        // Skipped when either string is empty. An unreachable server yields "".
        if (onlineVer != "" && currentVersion.text != "" && checkHigher(currentVersion.text, onlineVer))
        {

            //Hinweis1 noetig
            GetComponent<hinweis1>().Add("Update verfügbar (" + onlineVer + ")\nGehe zu den Einstellungen", "", 15f, 3f, false, true);
            
            //Updatebutton aktivieren (außerhalb des Canvas, der sich in der Szenenhierachie regelmäßig verändert
            if (!updateButton)
            {
                // Find with a plain name only searches the direct children of the root.
                updateButton = transform.root.transform.Find("UpdateKrok").gameObject;
            }
            
            updateButton.SetActive(true);
        }

    }


    //Holt aktuelle Version vom Server
    static string getOnlineVersion(string URL)
    {
        webClientwithTimeout wc = new webClientwithTimeout();
        
        string onlineVersion = ""; // bleibt leer, wenn der Server nicht erreichbar ist
        try
        {
            // The timeout comes from webClientwithTimeout. Only WebException is caught, other
            // exceptions reach the caller.
            onlineVersion = wc.DownloadString(URL + "/builds/KrokVersion.txt").Trim();
        }
        catch (WebException)
        {
        }
        wc.Dispose();

        return onlineVersion;
    }




    //vergleich von $currentversion" und $onlineVersion
    //returnt true wenn die onlineVersion größer ist als die aktuell Version
    bool checkHigher(string currentVersion, string onlineVersion)
    {
        // Versions compare as single floats with '.' as the decimal point, so "1.10" (1.1) is
        // lower than "1.9". Non-numeric text throws FormatException.
        if (float.Parse(onlineVersion.Trim(), System.Globalization.CultureInfo.InvariantCulture) > float.Parse(currentVersion.Trim(), System.Globalization.CultureInfo.InvariantCulture))
        {

            return true;
        }
        return false;
    }
}

//WebClient mit Timeout von 4 Sekunden
public class webClientwithTimeout : WebClient
{
    protected override WebRequest GetWebRequest(System.Uri address)
    {
        WebRequest request = base.GetWebRequest(address);
        // Milliseconds, so requests stop after 4 seconds.
        request.Timeout = 4000;
        return request;
    }
}
