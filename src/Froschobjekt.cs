/*
 * Drives a frog puzzle with the step counter zähler. Each Add moves one hemisphere from halbkugelB
 * and one from halbkugelA, both at the same index. Reaching 4 runs öffneTor, which grants ep and
 * moves Kopftor.
 */
using UnityEngine;

public class Froschobjekt : MonoBehaviour
{
    public int ep = 40;
    public int zähler = 1;
    public RotateByOtherObjekt[] halbkugelB;
    public RotateByOtherObjekt[] halbkugelA;
    public Verschieben2 Kopftor;
    private bool open;
    private bool epVergeben;

    public void Add(int i)
    {
        // A step past the last pair of hemispheres is ignored.
        if (zähler + i > halbkugelB.Length) return;
        zähler = zähler + i;
        if (zähler < 0)
        {
            zähler = 0;
        }
        if (zähler < 2)
        {
            halbkugelB[0].Go(1f);
            halbkugelA[0].Go(1f);
        }
        else
        {
            // A step up moves the pair just passed, and a step down moves the pair at the new
            // count, so a step and its undo move the same pair. Both 2→3 and 3→2 move index 2.
            int versatz = 0;
            if (i == 1)
            {
                versatz = 1;
            }
            halbkugelB[zähler - versatz].Go(1f);
            halbkugelA[zähler - versatz].Go(1f);
            if (zähler == 4)
            {
                öffneTor();
                open = true;
            }
            else
            {
                // Leaving 4 calls öffneTor again, which moves Kopftor again; ep is granted only once.
                if (open)
                {
                    öffneTor();
                    open = false;
                }
            }
        }
    }

    private void öffneTor()
    {
        if (!epVergeben)
            GameController.Instance.GiveEP(ep);
        epVergeben = true;
        Kopftor.Move();
    }
}
