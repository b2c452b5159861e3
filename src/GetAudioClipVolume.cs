/*
 * Pressing H reads sampleDataLength samples from audioS's clip at its current playback position.
 * Each sample is printed and gets one anzeiger instance laid out along x, and a gesampled flag
 * limits this to a single block.
 */
using UnityEngine;

public class GetAudioClipVolume : MonoBehaviour
{
    public AudioSource audioS;
    public AudioClip clip;
    public GameObject anzeiger;

    public float updateStep = 0.1f;
    public int sampleDataLength = 1024;

    int i = 0;

    private float currentUpdateTime = 0f;

    private float clipLoudness;
    private float[] clipSampleData;
    bool gesampled;

    private void Awake()
    {
        // The buffer is sized once in Awake, so later changes to sampleDataLength don't resize it.
        clipSampleData = new float[sampleDataLength];
    }


    /// <summary>
    /// Prints every sample of the clip on this object's AudioSource, one line per sample.
    /// </summary>
    void Start1()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        float[] samples = new float[audioSource.clip.samples];
        audioSource.clip.GetData(samples, 0);
        for (int i = 0; i < samples.Length; i++)
        {
            print("samples " + i + " " + samples[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            getVol();
        }
    }

    void getVol()
    {
        if (gesampled) return;
        print("getVol");
        // Time is only added on frames where H was pressed. With updateStep 0.1 and frames of
        // about 0.016 s, roughly seven presses are needed before sampling happens.
        currentUpdateTime += Time.deltaTime;
        if (currentUpdateTime >= updateStep)
        {
            currentUpdateTime = 0f;
            audioS.clip.GetData(clipSampleData, audioS.timeSamples);
            
            foreach (float f in clipSampleData)
            {
                print(i + " | " + f);
                // The running counter i is used as x, so the bars sit one unit apart starting at
                // 0.
                GameObject g = Instantiate(anzeiger, new Vector3(i, transform.position.y, 0), Quaternion.identity);
                g.GetComponent<RectTransform>().sizeDelta = new Vector2(1f, 299f);
                i++;
            }

            gesampled = true;
            return;
        }
        
        
    }



}
