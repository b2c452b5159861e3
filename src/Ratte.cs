/*
 * Gives a rat a screen indicator for its lifetime. playFiepsSound plays one of the first two
 * destroySounds from its ShootableObject where the rat stands, then turns head tracking off half a
 * second after the clip ends.
 */
using UnityEngine;

public class Ratte : MonoBehaviour
{
    private GameController gc;
    private GameObject anzeiger;
    public Kopfdrehung kopfdrehung;
    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.Instance;
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(gameObject.transform, false);
    }

    private void OnDestroy()
    {
        Destroy(anzeiger);
    }


    public void playFiepsSound()
    {
        AudioClip clip= GetComponent<ShootableObject>().destroySounds[Random.Range(0,2)];
        AudioSource.PlayClipAtPoint(clip,transform.position);
        Invoke("disableKopfdrehung",clip.length+0.5f );
    }
    private void disableKopfdrehung()
    {
        kopfdrehung.enabled =false;
    }
        
}
