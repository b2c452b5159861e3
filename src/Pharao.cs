/*
 * startMumie wakes the figure: it turns on the animator, awards 110 EP, untags itself and shows an
 * indicator on the head. After 30 s, head tracking is enabled and this component removes itself.
 */
using UnityEngine;

public class Pharao : MonoBehaviour
{
    public Animator anim;
    public Kopfdrehung kopfdrehung;
    private GameObject anzeiger;

    public void startMumie()
    {
        GameController gc = GameController.Instance;
        anim.enabled=true;
        Invoke("enableKopfdrehung",30);
        tag= "Untagged";
        GameController.Instance.canvas1.ep.Add(110);
        anzeiger = Instantiate(gc.canvas1.NPCanzeiger, gc.canvas1.NPCanzeiger.transform.parent);
        anzeiger.GetComponent<NPCAnzeiger>().initAnzeiger(kopfdrehung.gameObject.transform, false);
    }
    private void enableKopfdrehung()
    {
        kopfdrehung.enabled=true;
        Destroy(this);
    }
}
