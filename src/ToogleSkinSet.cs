/*
 * When this toggle is on, the parent image's sprite becomes newGame's chosen skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToogleSkinSet : MonoBehaviour
{


    public setNewGame newGame;
    
    public void setSkin()
    {
        if (gameObject.GetComponent<Toggle>().isOn)
        {
            newGame.choosenSkin = transform.parent.GetComponent<Image>().sprite;
        }
    }
}
