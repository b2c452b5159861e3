using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public PlayerTrigger playerTrigger;

    public void InvokePassedZ()
    {
        playerTrigger.passedZ.Invoke();
    }
}
