/*
 * Swings a lid closed about its local X axis. Start records the current local rotation as open and
 * open turned by 139° as closed. Close waits 6 s, then plays a squeak and steps closeLucke once
 * per frame. The curve 1 - cos(t·π/2) starts slowly and speeds up over 0.7 s, so at 0.35 s the lid
 * has covered about 29% of the arc. Within 1° it plays a clang, snaps shut and removes this
 * component.
 */
using UnityEngine;
using System.Collections;

public class DeckelBasilisk : MonoBehaviour
{
    Quaternion open, close;
    float currentLerpTime, lerpTime = 0.7f;
    public AudioClip Quietsch, metallknall;

    void Start()
    {
        open = transform.localRotation;
        close =  open * Quaternion.Euler(139, 0, 0);
    }

    public void Open()
    {
    }

    public void Close()
    {
        Invoke("callCloseCor", 6);
    }

    private void callCloseCor()
    {
        StartCoroutine(closeLucke());
        AudioSource.PlayClipAtPoint(Quietsch, transform.position);
    }

    IEnumerator closeLucke()
    {
        yield return null;
        currentLerpTime += Time.deltaTime;
        float t = currentLerpTime / lerpTime;
        t = 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
        transform.localRotation = Quaternion.Lerp(open, close, t);

        if (Quaternion.Angle(transform.localRotation, close) > 1)
        {
            StartCoroutine(closeLucke());
        }
        else
        {
            AudioSource.PlayClipAtPoint(metallknall, transform.position, 0.7f);
            transform.localRotation = close;
            Destroy(this);
        }
    }

}
