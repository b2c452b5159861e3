/*
 * Places a crown on the frog king. steckeKrone does nothing unless the inventory holds Krone. If
 * the crown child is already active it posts a hint. Otherwise it removes the tag, clears the
 * player's useItem, takes Krone from the inventory, shows the crown child and moves it with
 * MoveItemToDestination. froschObjektAdd advances froschobjekt by one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Froschkönig : MonoBehaviour
{
    public Froschobjekt froschobjekt;

    private GameController gc;
    private GameObject Krone;

    // Start is called before the first frame update
    private void Start()
    {
        gc = GameController.Instance;
        Krone = transform.GetChild(0).gameObject;
    }

    public void steckeKrone()
    {
        if (gc.inventar.InvExists("Krone"))
        {
            if (Krone.activeSelf)
            {
                gc.hinweis1.Add("Der Froschkönig ist bereits bekront");
            }
            else
            {
                tag = "Untagged";
                gc.playerScript.useItem = "";
                gc.inventar.Remove("Krone");
                Krone.SetActive(true);
                Krone.GetComponent<MoveItemToDestination>().Move();
            }
        }
    }

    private void froschObjektAdd()
    {
        froschobjekt.Add(1);
    }
}
