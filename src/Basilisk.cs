/*
 * Animates the creature's neck-frill blend shape and turns its exhaust object into a loose,
 * smoking prop when it dies. Start begins a loop that picks a new frill target every few seconds,
 * and each pick starts a loop that moves blend shape 0 toward that target. dead detaches the
 * exhaust and makes it fall, and Endphase runs one second later to clean up and remove this
 * component.
 */
using System.Collections;
using UnityEngine;

public class Basilisk : MonoBehaviour
{
    public GameObject Auspuff;
    Gradient gradient = new Gradient();
    ParticleSystem.EmissionModule auspuffEmission;
    public SkinnedMeshRenderer skinnedMeshRenderer;
    private int halsKrausenMorphZielwert;

    private void Start()
    {
        StartCoroutine(changeHalskrausenZielwert());
        auspuffEmission = Auspuff.transform.GetComponentInChildren<ParticleSystem>().emission;
        gradient.SetKeys(new GradientColorKey[] { new GradientColorKey(Color.black, 0f), new GradientColorKey(Color.black, 1.0f)}, new GradientAlphaKey[] { new GradientAlphaKey(1, 0.0f), new GradientAlphaKey(0, 1.0f) });
    }

    public void dead()
    {
        Auspuff.transform.parent = null;
        Auspuff.AddComponent<Rigidbody>();
        auspuffEmission.rateOverTime = 50;
        Invoke("Endphase", 1);
    }

    IEnumerator changeHalskrausenZielwert()
    {
        // The integer overload of Random.Range excludes the maximum, so the target is 0..69 and
        // the wait is 2..7 s.
        halsKrausenMorphZielwert = Random.Range(0, 70);
        // An older easing loop that has not settled keeps running and reads the same field, so it
        // also heads for the new target.
        StartCoroutine(changeHalskrause());
        yield return new WaitForSeconds(Random.Range(2, 8));
        StartCoroutine(changeHalskrausenZielwert());
    }

    IEnumerator changeHalskrause()
    {
        // The blend factor uses the frame's deltaTime rather than the 0.05 s wait. At 60 fps each
        // step closes about 20% of the gap, so easing from 0 to 50 needs about 15 steps, roughly
        // 0.75 s.
        skinnedMeshRenderer.SetBlendShapeWeight(0, Mathf.Lerp(skinnedMeshRenderer.GetBlendShapeWeight(0), halsKrausenMorphZielwert, Time.deltaTime * 12));
        yield return new WaitForSeconds(0.05f);
        // Within 2 of the target the weight snaps to it and the loop ends.
        if (Mathf.Abs(skinnedMeshRenderer.GetBlendShapeWeight(0) - halsKrausenMorphZielwert) < 2)
        {
            skinnedMeshRenderer.SetBlendShapeWeight(0, halsKrausenMorphZielwert);
        }
        else
        {
            StartCoroutine(changeHalskrause());
        }
    }

    private void Endphase()
    {
        Destroy(Auspuff.GetComponent<Rigidbody>(), 3f);
        Auspuff.transform.GetComponentInChildren<ParticleSystem>().Stop();
        Destroy(Auspuff.transform.GetChild(0).gameObject, 3f);
        Auspuff.tag = "actionable";
        // This also ends the frill loops before the component removes itself.
        StopAllCoroutines();
        Destroy(this);
    }

}
