// The host's part: the mouse pointer on UI objects, as the event system's input module gives it:
// the button state of the frame, then pointer down, drag, up, click, enter and exit sent to the
// object under the pointer during that frame's Update.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class Zeiger : MonoBehaviour
{
    readonly List<Action> pending = new List<Action>();
    GameObject hovered;

    void Update()
    {
        List<Action> now = pending.ToList();
        pending.Clear();
        foreach (Action a in now) a();
    }

    static void Send<T>(GameObject g, PointerEventData.InputButton b, Action<T, PointerEventData> call) where T : IEventSystemHandler
    {
        PointerEventData e = new PointerEventData(null) { button = b, position = Input.mousePosition };
        foreach (T h in g.GetComponents<T>()) call(h, e);
    }

    /// <summary>Queues the events for the next frame and runs it.</summary>
    void Frame(Action a)
    {
        pending.Add(a);
        Host.Frames(1);
    }

    /// <summary>tap/rclick: a click with the left/right button; drag: press, move by dx dy, release; hover; wheel.</summary>
    public static void Run(string cmd, string arg)
    {
        if (cmd == "wheel") { Input.SetAxis("Mouse ScrollWheel", float.Parse(arg, CultureInfo.InvariantCulture)); return; }
        string[] w = arg.Split(' ');
        Vector3 d = Vector3.zero;
        if (cmd == "drag")
        {
            d = new Vector3(float.Parse(w[w.Length - 2], CultureInfo.InvariantCulture), float.Parse(w[w.Length - 1], CultureInfo.InvariantCulture));
            arg = string.Join(" ", w.Take(w.Length - 2));
        }
        GameObject g = Host.Find(arg) ?? throw new ArgumentException("no object " + arg);
        Zeiger z = FindObjectOfType<Zeiger>() ?? new GameObject("EventSystem").AddComponent<Zeiger>();
        if (cmd == "hover")
        {
            GameObject old = z.hovered;
            z.hovered = g;
            z.Frame(() =>
            {
                if (old) Send<IPointerExitHandler>(old, 0, (h, e) => h.OnPointerExit(e));
                Send<IPointerEnterHandler>(g, 0, (h, e) => h.OnPointerEnter(e));
            });
            return;
        }
        PointerEventData.InputButton b = cmd == "rclick" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
        KeyCode k = KeyCode.Mouse0 + (int)b;
        Input.mousePosition = g.transform.position;
        Input.Press(k);
        z.Frame(() => Send<IPointerDownHandler>(g, b, (h, e) => h.OnPointerDown(e)));
        // Moves in steps of up to 15 units; the first drag event comes at the press position.
        int n = Mathf.CeilToInt(d.magnitude / 15f);
        for (int i = 0; i <= n && cmd == "drag"; i++)
        {
            if (i > 0) Input.mousePosition += d / n;
            z.Frame(() => Send<IDragHandler>(g, b, (h, e) => h.OnDrag(e)));
        }
        Input.Release(k);
        z.pending.Add(() =>
        {
            Send<IPointerUpHandler>(g, b, (h, e) => h.OnPointerUp(e));
            if (cmd != "drag") Send<IPointerClickHandler>(g, b, (h, e) => h.OnPointerClick(e));
        });
    }
}
