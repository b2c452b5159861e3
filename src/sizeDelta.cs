/*
 * Every frame copies the RectTransform's size and anchored position into public fields and logs X
 * and Y to the console.
 */
using UnityEngine.UI;
using UnityEngine;

public class sizeDelta : MonoBehaviour
{

    public RectTransform rt;

    public Vector2 v2;
    public float x;
    public float y;

    void Update()
    {
        v2 = rt.sizeDelta;
        x = rt.anchoredPosition.x;
        y = rt.anchoredPosition.y;

        print("x= " + x.ToString());

        print("y= " + y.ToString());
    }

}
