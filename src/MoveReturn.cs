using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the object against its right axis at speed until x reaches 4.5 or less. It then waits
/// three seconds, turns 180 degrees about y and moves again.
/// </summary>
public class MoveReturn : MonoBehaviour
{
    public float speed;
    bool ReturnAndWait;
    void Update()
    {
        if (!ReturnAndWait)
        {
            transform.position -= transform.right * Time.deltaTime * speed;
            if (transform.position.x <= 4.5f)
            {
                // The flag halts movement and blocks a second coroutine while the wait is running.
                ReturnAndWait = !ReturnAndWait;
                StartCoroutine(waitandTurnBack());
            }

        }
    }

    IEnumerator waitandTurnBack()
    {
        yield return new WaitForSeconds(3f);
        transform.Rotate(0f, 180f, 0f);
        ReturnAndWait = !ReturnAndWait;
    }
}
