/*
 * Lets the player use the held "Tuch" item on the steinauge. One second after each enable it
 * re-applies the solved state if Tuch is already active, and then fires gelösstLoad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Steinauge1 : MonoBehaviour
{
	GameController gc;

	public GameObject Tuch;
	public Steinauge steinauge;


	public UnityEvent gelösstLoad;

	void OnEnable()
	{
		gc = GameController.Instance;
		
		
		Invoke("checkIfGelösst", 1);
	}

	public void steinAugeAction()
	{
		if (gc.playerScript.useItem == "Tuch")
		{
			Tuch.SetActive(true);
			steinauge.blind = true;
			gc.inventar.Remove("Tuch");
			gc.playerScript.useItem = "";
			gc.hinweisUse.Add("", "", 2, 0);
			this.tag = "Untagged";
			// Removing this component after one second ends further interaction.
			Destroy(this, 1);
		}
		else
		{
			// Any other held item only plays UI sound 1.
			gc.canvas1.playSound(1);
		}
	}

	void checkIfGelösst()
	{
		print("checkIfGelößt " + Tuch.activeSelf);
		if (Tuch.activeSelf == true)
		{
			print("Steinaugenrätsel gelößt");
			steinauge.blind = true;
			Tuch.GetComponent<SkinnedMeshRenderer>().SetBlendShapeWeight(0, 100);
			gelösstLoad.Invoke();
		}
	}
}
