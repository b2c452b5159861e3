/*
 * Runs a spoken dialog as a chain of voice entries. enzySpricht plays entry mp3 and starts its
 * timed gestures, and certain entry indices unlock or lock text answers or change the inventory.
 * The entry's NextKind then picks what follows: "t" or empty shows text choices once the clip
 * ends, "a" plays entry next a second after the clip ends, and "h" ends the dialog. callTextChoice
 * builds one button per unlocked answer in block next, and each button carries its own follow-up
 * and a reference back to this dialog. Escape skips a playing clip straight to what follows it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    GameController gc;
    Enzyclop enz;
    public AudioSource audio;
    public Animator animator;
    public GameObject UITextOption;

    public List<SprachEntry> sprachEntries;
    public List<TextBlock> textBlöcke;

    public int current, next;
    public string nextKind;

    void Start()
    {
        gc = GameController.Instance;
        enz = GetComponent<Enzyclop>();
    }

    public IEnumerator enzySpricht(int mp3, float delay=0)
    {
        yield return new WaitForSeconds(delay);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        audio.clip = sprachEntries[mp3].Clip;
        audio.Play();
        animator.SetBool("Sprechen", true);
        foreach (String_Float entry in sprachEntries[mp3].stringFloat)
        {
            StartCoroutine(Geste(entry.String, entry.Float));
        }
        // The unlock depends on the name of entry 0's clip, not the one now playing.
        if(sprachEntries[0].Clip.name == "0_SosoMeinStammkunde")
        {
            if (gc.inventar.InvExists("Amenophis Schriftrolle"))
            {
                textBlöcke[2].textEntry[1].gesperrt = false;
            }
        }
        if(mp3 == 12)
        {
            textBlöcke[2].textEntry[0].gesperrt = false;
        }
        // After any entry past 0 has played, entry 0's follow-up index becomes 2.
        if(mp3 > 0)
        {
            sprachEntries[0].NextEntry = 2;
        }
        if(mp3 == 16)
        {
            gc.inventar.Remove("Taler", 10);
        }
        if (mp3 == 22)
        {
            gc.inventar.Remove("Amenophis Schriftrolle", 1);
            textBlöcke[2].textEntry[0].gesperrt = true;
            textBlöcke[2].textEntry[1].gesperrt = true;
        }
        if (mp3 == 23)
        {
            gc.inventar.Add(new InventarItem("Chamäleon Schlüssel", 1, "Useable", 1f, 2, 0, "" ,0,0));
        }
        // Old answer buttons are removed and the panel hidden while the clip plays.
        foreach (Transform child in gc.playerScript.DialogUI.transform)
        {
            Destroy(child.gameObject);
        }
        gc.playerScript.DialogUI.SetActive(false);
        // current, next and nextKind are kept so callTextChoice and the Escape handler in Update
        // know where to continue.
        current = mp3;
        next = sprachEntries[mp3].NextEntry;
        nextKind = sprachEntries[mp3].NextKind;
        if (sprachEntries[mp3].NextKind == "t" || sprachEntries[mp3].NextKind == "")
        {
            // The choices appear when the clip ends. Update cancels this call if the player skips.
            Invoke("callTextChoice", audio.clip.length);
        }
        if (sprachEntries[mp3].NextKind == "a")
        {
            // AudioClip
            StartCoroutine(enzySpricht(next, audio.clip.length + 1));
        }
        if (sprachEntries[mp3].NextKind == "h")
        {
            endDialog();
        }
    }

    public void callTextChoice()
    {
        gc.playerScript.DialogUI.SetActive(true);
        gc.playerScript.actionCam.SetActive(true);
        foreach (Transform child in gc.playerScript.DialogUI.transform)
        {
            Destroy(child.gameObject);
        }
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        animator.SetBool("Sprechen", false);
        // Only entries whose gesperrt flag is false become buttons, so the locks set in
        // enzySpricht and EnDisableTextchoice decide which answers the player sees.
        foreach (TextEntry T in textBlöcke[next].textEntry.ToArray())
        {
            if (!T.gesperrt)
            {
                GameObject go = Instantiate(UITextOption, gc.canvas1.DialogUI.transform);

                // The placeholder [Spielername] is replaced with the player's name.
                go.transform.GetChild(0).GetComponent<Text>().text = T.Text.Replace("[Spielername]", gc.playerScript.Spielername);
                go.GetComponent<TextOption>().next = T.nextEntry;
                go.GetComponent<TextOption>().nextKind = T.nextKind;
                go.GetComponent<TextOption>().dialog = this;
                go.SetActive(true);
            }
        }
        // The current entry's event runs only after the answer buttons exist.
        sprachEntries[current].Event.Invoke();
    }

    public void endDialog()
    {
        // The cursor is locked again, and enz.dialog is cleared only half a second later.
        Invoke("abc", 0.5f);
        enz.Verabschiedung();
        gc.canvas1.DialogUI.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        gc.fps.lockCamera = false;
        gc.fps.lockMovement = false;
        gc.playerScript.gameOverlays.SetActive(true);
        gc.playerScript.enabled = true;
        gc.playerScript.actionCam.SetActive(false);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        // Disabling the component stops Update, so Escape and F no longer act on the dialog.
        enabled = false;
    }

    void abc()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        enz.dialog = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Skipping only works while a clip is playing. CancelInvoke drops the pending
            // callTextChoice, and StopAllCoroutines drops pending chained clips and gestures
            // before the follow-up starts at once.
            if (audio.isPlaying)
            {
                audio.Stop();
                CancelInvoke();
                StopAllCoroutines();
                if (nextKind == "t" || nextKind == "") //TextChoice
                {
                    callTextChoice();
                }
                if (nextKind == "a") // AudioClip
                {
                    StartCoroutine(enzySpricht(next, 0.5f));
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            animator.SetBool("FingerErheben", true);
        }
    }

    public void changeAudioFile(AudioClip clip)
    {
        print("SprachEvent");
        sprachEntries[current].Clip = clip;
    }

    public void EnDisableTextchoice(int a, int b, bool gesperrt)
    {
        print("Block: " + a + " ANswer: " + b);
        textBlöcke[a].textEntry[b].gesperrt = gesperrt;
    }

    /// <summary>
    /// The delay counts from when the clip starts, so each gesture lines up with a moment in the
    /// speech.
    /// </summary>
    IEnumerator Geste(string Gestenname, float verzögerung)
    {
        yield return new WaitForSeconds(verzögerung);
        animator.SetBool(Gestenname, true);
    }

    void SetAnimatorBool()
    {
        animator.SetBool("FingerErheben", true);
    }


}
