/*
 * Drives a day cycle from one cosine value t between 0 and 1. Each frame it swings this light
 * between two rotations and fades its colour and intensity, along with fog, ambient and reflection
 * intensity, moonlight, and the dust storm's particles and sound. It also toggles Grillenzirpen.
 * Start must run first to cache the light, the dust storm components and the swing limits.
 */
using UnityEngine;

public class Sun : MonoBehaviour {
    //Animation
    public Vector3 Rotationswinkel = new Vector3(0, 45, 0);
    public float lerpTime = 350.0f;
    [Range(0,1)]
    public float t = 0;
    float currentLerpTime = 0;

    public Material skyBox;

    public Material nightSky;

    //Dust Storm Stuff
    public GameObject Duststorm;
    ParticleSystem DuststormPS;
    AudioSource DuststormAS;
    float DuststormInitialVolume;

    public GameObject Grillenzirpen;

    //Ambient
    float initialAmbientMultiplier;
    float ReflIntensityMulti;

    //Light & Color
    public Light moonlight;
    public Color Untergangsfarbe;
    public Color Mittagsfarbe;
    public Color FogNightColor;
    public Color FogDayColor;

    Light light;
    Quaternion initialRot;//initialer Rotationswinkel

    Quaternion anschlagA, anschlagB, ziel;

    void Start() {
        skyBox = RenderSettings.skybox;

        initialRot = transform.rotation;

        // The limits are the start rotation turned by plus and minus Rotationswinkel, so (0, 45,
        // 0) gives a 90-degree swing about the light's own y axis.
        anschlagA = initialRot * Quaternion.Euler(Rotationswinkel);
        anschlagB = initialRot * Quaternion.Euler(-Rotationswinkel);

        initialAmbientMultiplier = RenderSettings.ambientIntensity;
        ReflIntensityMulti = RenderSettings.reflectionIntensity;

        light = GetComponent<Light>();

        DuststormPS = Duststorm.GetComponent<ParticleSystem>();
        DuststormAS = Duststorm.GetComponent<AudioSource>();
        DuststormInitialVolume = DuststormAS.volume;

        // The random start phase lies near π, where the cosine is close to -1. For example, 2.3
        // gives t of about 0.17, so each run begins near the bright end.
        currentLerpTime = Random.Range(2.3f, 4.1f);
    }

    public void setParameter() {
        anschlagA = initialRot * Quaternion.Euler(Rotationswinkel);
        anschlagB = initialRot * Quaternion.Euler(-Rotationswinkel);
        ziel = anschlagA;
    }

    void Update() {
        //Cos Interpolation
        currentLerpTime += Time.deltaTime / lerpTime;
        t = Mathf.Cos(currentLerpTime);
        t = (t + 1) / 2;

        // The gap between 0.6 and 0.5 keeps Grillenzirpen from flipping every frame near a single
        // threshold.
        if(t > 0.6f && !Grillenzirpen.activeSelf) {
            Grillenzirpen.SetActive(true);
        }
        if(t < 0.5f && Grillenzirpen.activeSelf) {
            Grillenzirpen.SetActive(false);
        }

        //Rotation
        transform.rotation = Quaternion.Slerp(anschlagA, anschlagB, t);

        light.color = Color.Lerp(Untergangsfarbe, Mittagsfarbe, 1-t);

        RenderSettings.fogColor = Color.Lerp(FogNightColor, FogDayColor, 1-t);

        RenderSettings.fogDensity = Mathf.Lerp(0.025f, 0.006f, t);

        moonlight.intensity = Mathf.Lerp(0.4f, 0.15f, 1-t);

        // Intensity runs from 0.9 at t = 0 down to 0 at t = 1, and ambient intensity copies it
        // exactly.
        light.intensity = Mathf.Lerp(0, 0.9f, 1 - t);

        RenderSettings.ambientIntensity = light.intensity;

        RenderSettings.reflectionIntensity = Mathf.Lerp(0, ReflIntensityMulti, 1-t);

        //Dust Storm
        var em = DuststormPS.emission;
        // Because the lower end is negative, emission reaches zero at 1 - t = 0.4, that is at t =
        // 0.6. The volume lerp likewise hits zero before t reaches 1.
        em.rateOverTimeMultiplier = Mathf.Lerp(-1000, 1500, 1-t);

        DuststormAS.volume = Mathf.Lerp(-0.2f, DuststormInitialVolume, 1 - t);

        // Once within one degree, ziel flips to the other limit.
        if (Quaternion.Angle(transform.rotation, ziel) < 1) {
            if (ziel == anschlagA)
                ziel = anschlagB;
            else
                ziel = anschlagA;
        }
    }
}
