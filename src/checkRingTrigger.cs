/*
 * Check moves verschieben2 only when rings 0, 1 and 2 have rounded world Y angles of 90, 270 and
 * 0. Rounding lets 89.6 count as 90.
 */
using UnityEngine;

public class checkRingTrigger : MonoBehaviour {

    public Verschieben2 verschieben2;
    public Transform[] ringTrigger;

    public void Check(int index)
    {

                  

           if (Mathf.Round(ringTrigger[0].rotation.eulerAngles.y) == 90)
            {
            if (Mathf.Round(ringTrigger[1].rotation.eulerAngles.y) == 270)
            {
                if (Mathf.Round(ringTrigger[2].rotation.eulerAngles.y) == 0)
                {
                    verschieben2.Move(0f);
                }
            }
            }

    }

}
