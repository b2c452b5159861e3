using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class SkipIntro : MonoBehaviour
{
    public GameController gc;
    public GameObject player;
    public GameObject canvas;

    public VideoPlayer videoplayer;

    void Start()
    {
        Cursor.visible = false;
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        player = gc.player;
        canvas = gc.canvas;

        videoplayer.Play();
        videoplayer.loopPointReached += LoadOpener;
    }

    void Update()
    {
        if (Input.anyKeyDown) { LoadOpener(videoplayer); }
    }

    void LoadOpener(VideoPlayer vp)
    {
        Destroy(player);
        Destroy(canvas);
        Destroy(gc.gameObject);

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        SceneManager.LoadScene("GameOpener");
    }
}
