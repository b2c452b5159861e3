/*
 * Opens and closes the map screen. KarteAlpha(1), which runs on enable, hides menus and inventory,
 * picks the sprite and material by the scene's build index minus one, sizes the map 1000 high at
 * its aspect ratio, and places and rotates the player arrow. KarteAlpha(0) restores the menus,
 * either returns to the menu or gives back player controls, and deactivates the map. Any other
 * value does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Karte : MonoBehaviour {

	GameController gc;
	public GameObject inventarItems;
	public Image karte;
	public GameObject pfeil;
	public Sprite[] karten;
	public Material[] mapMaterial;
	public GameObject[] Menü;
	public GameObject Menüfrosch;
	GameObject mf;
	/// <summary>
	/// World bounds for each map as (min x, min z, max x, max z), indexed like karten and
	/// mapMaterial.
	/// </summary>
	Vector4[] rangeMap = new Vector4[] { 
		new Vector4(0, 0, 200, 200),
		new Vector4(-31.86f, -27.27f, 19.57f, 24.66f),
		new Vector4(27.95f, 83.838f, 146, 163.73f),
		new Vector4(27.95f, 83.838f, 146f, 163.73f),
		new Vector4(128.64f, 31.21f, 225.54f, 116.58f)
	};

	/// <summary>
	/// Arrow range for each map: horizontal from x to z, vertical from w at the world's minimum z
	/// to y at its maximum z.
	/// </summary>
	Vector4[] rangeKarte = new Vector4[] {
		new Vector4(000, 000, -1000, 1000),
		new Vector4(000, 000, 1000, -1000),
		new Vector4(000, 000, 1500, -1000),
		new Vector4(000, 000, 1500, -1000),
		new Vector4(000, 000, 1140, -1000)
	};

	int i = 1;

	void OnEnable() {
		KarteAlpha (1);
	}

	public void KarteAlpha(float alpha = 1) {
		
		gc = GameController.Instance;

		if (alpha == 1) {

			// Menüs deaktivieren
			foreach (GameObject menu in Menü)
				menu.SetActive(false);
			
			inventarItems.SetActive (false);

			// build-index der aktuelle Szene -1 = index der passenden Map
			i = SceneManager.GetActiveScene ().buildIndex - 1;

			// Seitenverhaeltnis der Map anpassen
			float ratio = karten [i].rect.width / karten [i].rect.height;
			karte.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1000f * ratio, 1000);

			// passendes Bild zuweisen
			karte.material = mapMaterial[i];

			if (gc.canvas1.Menu.activeSelf) {
				mf = Instantiate (Menüfrosch, gameObject.transform);
				mf.GetComponent<RectTransform> ().position = Menüfrosch.transform.position + new Vector3 (0, 20, 0);
			}
			// Spieler Position in lesbare Map übertragen
			Transform player = gc.player.transform;
			Vector3 spielerPos = player.position; 
			Vector3 rot = player.rotation.eulerAngles;

			// InverseLerp clamps, so a player outside the bounds is pinned to the map edge. On map
			// 1, x −6.145 (midway between −31.86 and 19.57) gives 500, and z −1.305 gives −500.
			float xMapped = Mathf.Lerp(rangeKarte[i].x, rangeKarte[i].z, Mathf.InverseLerp(rangeMap[i].x, rangeMap[i].z, spielerPos.x));
			float zMapped = Mathf.Lerp(rangeKarte[i].w, rangeKarte[i].y, Mathf.InverseLerp(rangeMap[i].y, rangeMap[i].w, spielerPos.z));

			RectTransform pfeilT = pfeil.GetComponent<RectTransform> ();
			pfeilT.anchoredPosition = new Vector2 (xMapped, zMapped);
			// Yaw is negated because UI z rotation turns counter-clockwise, while positive yaw
			// turns right.
			pfeilT.rotation = Quaternion.Euler (0, 0, -rot.y);
		}

		if (alpha == 0) {
			
			// The menu entries come back either way. Closing from the menu restores the inventory;
			// otherwise player controls and the locked cursor are returned.
			foreach (GameObject menu in Menü)
				menu.SetActive (true);

			if (gc.canvas1.Menu.activeSelf) {

				if (mf)
					Destroy (mf);
				
				inventarItems.SetActive (true);

				gc.playerScript.EndMenue ();
			} else {
				// Controls wieder freigeben
				PlayerFPSController FPSController = gc.player.GetComponent<PlayerFPSController> ();
				FPSController.lockCamera = FPSController.lockMovement = false;
				Cursor.lockState = CursorLockMode.Locked;				
				gc.playerScript.keySperre = false;
			}

			gameObject.SetActive (false);
		}
	}
}
