/*
 * Turns an intact bottle into its broken version when hit. It strips the pickup, action, renderer
 * and colliders from the bottle, activates the child holding the shards and plays a random break
 * sound at 0.4 to 0.6 volume. It then pushes the shards along the hit ray and schedules removal of
 * their physics. The bottle's name is registered with the save system as a deleted object.
 */
using UnityEngine;

public class Bottle : MonoBehaviour
{

    public AudioClip[] destroySounds;

    public void addDamage(Hit hit)
    {
        print("Flasche zerstören ");
        AddItem item = this.GetComponent<AddItem>();
        if (item)
        {
            Destroy(item);
        }

        Aktion aktion = this.GetComponent<Aktion>();
        if (aktion)
        {
            Destroy(aktion);
        }

        MeshRenderer mesh = this.GetComponent<MeshRenderer>();
        if (mesh)
        {
            Destroy(mesh);
        }
        MeshCollider coll = this.GetComponent<MeshCollider>();
        if (coll)
        {
            Destroy(coll);
        }

        BoxCollider box = this.GetComponent<BoxCollider>();
        if (box)
        {
            Destroy(box);
        }

        // Expects the broken model as child 0.
        GameObject zerbrochen = this.transform.GetChild(0).gameObject;
        zerbrochen.SetActive(true);
        AudioSource.PlayClipAtPoint(destroySounds[Random.Range(0, destroySounds.Length)], this.transform.position, Random.Range(0.4f, 0.6f));

        //wichtig für Einsammeln
        Rigidbody rigi = this.transform.root.GetComponent<Rigidbody>();
        // The root rigidbody goes after 4 seconds, the shard physics after 5.
        if (rigi)
        {
            Destroy(rigi, 4);
        }
        foreach (Transform rigTransform in zerbrochen.transform)
        {
            Rigidbody body = rigTransform.GetComponent<Rigidbody>();
            // A Hit built without a ray has a zero direction, so its shards get no push.
            if (body && hit.ray.direction != Vector3.zero)
            {
                body.AddForce(hit.ray.direction * 120);
            }

            // Without rigidbody and collider after 5 seconds, each shard stays where it landed.
            if (body) { Destroy(body, 5); }

            coll = rigTransform.gameObject.GetComponent<MeshCollider>();
            if (coll)
            {
                Destroy(coll, 5);
            }
        }
        GameController.Instance.speichern.addDeleteObject(this.name);

        // The script itself is removed one second later.
        Destroy(this, 1f);
    }
}
