/*
 * Lets a UI panel be dragged with the mouse while keeping the point where it was grabbed,
 * optionally clamped inside its parent rect, and tints its first two child images from saved
 * colours. getMousePos must run when the drag starts so that Dragging has an offset to add.
 * EndDragg clears the dragging flag, which OnMouseUp checks before calling Use on the Slots
 * component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragMe : MonoBehaviour {
	Vector3 initialPos;
	bool dragging;
	public bool draggConstraint;
	RectTransform rt;
	RectTransform prt;
	int nInvItems;
	List<int> slotPositionen;
	Slots slot;
	public bool Slot;

	void OnEnable() {
		// Wenn Prefs dann Titelleiste- und Hintergrundfarben übernehmen
		if (PlayerPrefs.HasKey("titelLeisteR")) {
			transform.GetChild(0).GetComponent<Image>().color = new Color(PlayerPrefs.GetFloat("titelLeisteR"), PlayerPrefs.GetFloat("titelLeisteG"), PlayerPrefs.GetFloat("titelLeisteB"), PlayerPrefs.GetFloat("titelLeisteA"));
			transform.GetChild(1).GetComponent<Image>().color = new Color(PlayerPrefs.GetFloat("contentR"), PlayerPrefs.GetFloat("contentG"), PlayerPrefs.GetFloat("contentB"), PlayerPrefs.GetFloat("contentA"));
		}
	}

	void Start () {
		rt = GetComponent<RectTransform>();

		if (draggConstraint)
			prt = transform.parent.GetComponent<RectTransform>();

		if (Slot) {
			slot = GetComponent<Slots>();
			nInvItems = slot.inventar.InventarItems.Count;
		}
	}

	public void getMousePos() {
		// This offset keeps the grabbed point under the cursor instead of snapping the panel's
		// pivot to it.
		initialPos = transform.position - Input.mousePosition;

		if (Slot) {
			for (int i = 0; i < nInvItems; i++) {
			}
		}
	}
		
	public void Dragging() {
		transform.position = initialPos + Input.mousePosition;

		// Keeps anchoredPosition x within 0..(parent width − own width) and y within −(parent
		// height − own height)..0. For example, with an 800-wide parent and a 100-wide panel, x
		// stays within 0..700. dragging is set only on this path.
		if (Slot && draggConstraint) {
			if (rt.anchoredPosition.x < 0)
				rt.anchoredPosition = new Vector3(0, rt.anchoredPosition.y, 0);

			if (rt.anchoredPosition.x > prt.rect.width - rt.rect.width)
				rt.anchoredPosition = new Vector3(prt.rect.width - rt.rect.width, rt.anchoredPosition.y, 0);

			if (rt.anchoredPosition.y > 0)
				rt.anchoredPosition = new Vector3(rt.anchoredPosition.x, 0, 0);

			if (Mathf.Abs(rt.anchoredPosition.y) > prt.rect.height - rt.rect.height)
				rt.anchoredPosition = new Vector3(rt.anchoredPosition.x, -prt.rect.height + rt.rect.height, 0);
			
			dragging = true;
		}
	}

	public void EndDragg() {
		dragging = false;
		print("Es gibt "+nInvItems+ " InventarItems");
	}

	public void OnMouseUp() {
		// passiert bei mouseup -> use des Itemobjekts starten
		if (!dragging) GetComponent<Slots>().Use();
		Debug.Log("Mouse UP");
	}
}
