/*
 * A console button that swaps its material on each press and animates a blend shape to 0 or 100.
 * Once the animation finishes, it flips korrekt and asks the parent console to check the solution.
 */
using UnityEngine;
using System.Collections;

public class AlienButton : MonoBehaviour {

	public SkinnedMeshRenderer smr;
	public float weight;
	public float morphspeed=-2;
	public bool korrekt=true;
	public Material switchMaterial;
	private Material initialMaterial;

	void Start()
	{
		initialMaterial = smr.material;
	}

	public void Pressed () {
		tag = "Untagged";
		// Reversing the sign makes each press animate opposite to the last one; the first press
		// turns the default -2 into +2.
		morphspeed = -morphspeed;
		if (smr.material == initialMaterial)
		{
			smr.material = switchMaterial;
		}
		else
		{
			smr.material = initialMaterial;
		}
		StartCoroutine(Morph());
	}

	IEnumerator Morph()
	{
		do
		{
			weight += Time.deltaTime*morphspeed;
			smr.SetBlendShapeWeight(0,weight);
			yield return null;
		}while (weight>0 && weight<100);

		// The loop stops one step past the limit, so clamping snaps the weight to exactly 0 or
		// 100.
		weight = Mathf.Clamp(weight,0,100);
		smr.SetBlendShapeWeight(0,weight);
		korrekt = !korrekt;
		tag = "actionable";
		transform.parent.GetComponent<AlienKonsole>().check();
	}
}
