/*
 * At start, looks up this pickup's item name through its AddItem. If the inventory already holds
 * that name, the whole object is destroyed; otherwise only this component is removed and the
 * pickup stays.
 */
using UnityEngine;

public class DestroyIfAllreadyInInv : MonoBehaviour
{
    private string ItemName;

    private GameController gc;

    // Start is called before the first frame update
    private void Start()
    {
        gc = GameController.Instance;
        ItemName = GetComponent<AddItem>().thisItem.Name;
        if (gc.inventar.InvExists(ItemName))
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }
}
