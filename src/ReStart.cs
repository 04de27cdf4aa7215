/*
 * Runs the post-game gaze menu. Each frame a ray from the centre of cam picks the object in view.
 * Holding it on a restart-tagged target for three seconds reloads Main, while a shai-tagged target
 * opens the share menu through TestShare. Player.Ending enables this component, so OnEnable then
 * hides the gun and countdown texts and shows p1 and p2. OnGUI draws the crosshair, switching to
 * focusA while a target is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReStart : MonoBehaviour {

    public Texture focus;
    public Texture focusA;

    private bool flag;
    public GameObject ui;
    public Camera cam;

    private bool focusFlag;

    /// <summary>
    /// Whether the countdown is running; it stays on while the ray misses everything.
    /// </summary>
    private bool count;
    private float countTimer;

    public Text c1;
    public Text c2;

    public GameObject p1, p2;
    public GameObject gun;

    /// <summary>
    /// Which target the gaze is on: 0 for none, 1 for restart, 2 for shai. A change of value
    /// restarts the countdown.
    /// </summary>
    private int action;

    public TestShare share;

    void OnEnable()
    {
        // In mode 1 the second text and panel alias the first, so the paired calls below act on
        // one object.
        if(GlobalParams.mode == 1)
        {
            c2 = c1;
            p2 = p1;
        }

        c1.gameObject.SetActive(false);
        c2.gameObject.SetActive(false);

        gun.SetActive(false);

        p1.SetActive(true);
        p2.SetActive(true);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        Ray ray = cam.ScreenPointToRay(new Vector3(cam.pixelWidth / 2, cam.pixelHeight / 2, 0));
        RaycastHit hit;

        // A ray that hits nothing leaves the countdown running; hitting another object or the other
        // target resets it.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            Debug.DrawLine(ray.origin, hit.point);

            if (hit.transform.gameObject.tag == "restart")
            {
                // Coming from shai or from no target starts the count at 0; staying on restart
                // keeps the time already held.
                if (action != 1) countTimer = 0;
                action = 1;
                focusFlag = true;
                count = true;
                c1.gameObject.SetActive(true);
                c2.gameObject.SetActive(true);
            }
            else if (hit.transform.gameObject.tag == "shai")
            {
                if (action != 2) countTimer = 0;
                action = 2;
                focusFlag = true;
                count = true;
                c1.gameObject.SetActive(true);
                c2.gameObject.SetActive(true);
            }
            else
            {
                action = 0;
                focusFlag = false;
                count = false;
                countTimer = 0;
                c1.gameObject.SetActive(false);
                c2.gameObject.SetActive(false);
            }
        }

        if (count)
        {
            countTimer += Time.deltaTime;

            // Each second of gaze lowers the shown digit: 0.4 s shows 3, 1.5 s shows 2 and 2.9 s
            // shows 1. From 3 s on, the last digit stays.
            if (countTimer < 1)
            {
                c1.text = "3";
                c2.text = "3";
            }
            if (countTimer >= 1 && countTimer < 2)
            {
                c1.text = "2";
                c2.text = "2";
            }
            if (countTimer >= 2 && countTimer < 3)
            {
                c1.text = "1";
                c2.text = "1";
            }
            // For restart it stays true every frame after 3 seconds, so LoadLevel may be requested
            // more than once before the scene changes; share opens once and the countdown starts over.
            if (countTimer >= 3)
            {
                if (action == 1)
                {
                    Application.LoadLevel("Main");
                }
                if (action == 2)
                {
                    // With the gaze held on the share target, the menu opens again every three
                    // seconds.
                    share.ShareTest();
                    countTimer = 0;
                }
            }
        }




    }

    /// <summary>
    /// Mode 1 draws one 100-pixel reference mark at the screen centre; other modes draw two
    /// 50-pixel marks at a quarter and three quarters of the width. Both scale by Screen.width/1920
    /// and Screen.height/1080.
    /// </summary>
    void OnGUI()
    {
        if (GlobalParams.mode == 1)
        {
            if (focusFlag)
            {
                float x = Screen.width / 2;
                GUI.DrawTexture(new Rect(x - 100 * (Screen.width / 1920f) / 2, Screen.height / 2 - 100 * (Screen.height / 1080f) / 2, 100 * (Screen.width / 1920f), 100 * (Screen.height / 1080f)), focusA);
            }
            else
            {
                float x = Screen.width / 2;
                GUI.DrawTexture(new Rect(x - 100 * (Screen.width / 1920f) / 2, Screen.height / 2 - 100 * (Screen.height / 1080f) / 2, 100 * (Screen.width / 1920f), 100 * (Screen.height / 1080f)), focus);
            }
        }
        else
        {
            if (focusFlag)
            {
                float x = Screen.width / 4;

                GUI.DrawTexture(new Rect(x - 50 * (Screen.width / 1920f) / 2, Screen.height / 2 - 50 * (Screen.height / 1080f) / 2, 50 * (Screen.width / 1920f), 50 * (Screen.height / 1080f)), focusA);
                GUI.DrawTexture(new Rect(x * 3 - 50 * (Screen.width / 1920f) / 2, Screen.height / 2 - 50 * (Screen.height / 1080f) / 2, 50 * (Screen.width / 1920f), 50 * (Screen.height / 1080f)), focusA);
            }
            else
            {
                float x = Screen.width / 4;

                GUI.DrawTexture(new Rect(x - 50 * (Screen.width / 1920f) / 2, Screen.height / 2 - 50 * (Screen.height / 1080f) / 2, 50 * (Screen.width / 1920f), 50 * (Screen.height / 1080f)), focus);
                GUI.DrawTexture(new Rect(x * 3 - 50 * (Screen.width / 1920f) / 2, Screen.height / 2 - 50 * (Screen.height / 1080f) / 2, 50 * (Screen.width / 1920f), 50 * (Screen.height / 1080f)), focus);
            }
        }
    }
}
