/*
 * Runs the pre-game start screen and hands control to Player. Start hides both UI objects, the
 * countdown texts and the gun, and turns on the gyroscope. Entering a trigger tagged show reveals
 * the UI, lets OnGUI draw the crosshair and enables the platform's look control. Holding the
 * centre ray on a start-tagged object for three seconds then hides gameStart, shows game, enables
 * the Player on this GameObject and disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartCamera : MonoBehaviour {

    public Texture focus;
    public Texture focusA;

    /// <summary>
    /// Set only by the show trigger; until then OnGUI draws nothing.
    /// </summary>
    private bool flag;
    public GameObject ui;
    public GameObject realUI;
    public Camera cam;

    private bool focusFlag;

    public Text c1;
    public Text c2;

    public GameObject gameStart;
    public GameObject game;

    private bool count;
    private float countTimer;

    public GameObject cams;

    public GameObject gun;

    void Start()
    {
        // Only c2 is aliased in mode 1, and unlike ReStart this happens once, in Start.
        if(GlobalParams.mode == 1)
        {
            c2 = c1;
        }

        ui.SetActive(false);
        realUI.SetActive(false);

        c1.gameObject.SetActive(false);
        c2.gameObject.SetActive(false);

        // Turns on the device gyroscope here, before any look control is enabled.
        Input.gyro.enabled = true;

        gun.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        Ray ray = cam.ScreenPointToRay(new Vector3(cam.pixelWidth/2, cam.pixelHeight/2, 0));
        RaycastHit hit;

        // A miss leaves count and countTimer as they are; hitting anything not tagged start stops
        // the countdown and sets it back to 0.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            Debug.DrawLine(ray.origin, hit.point);

            if (hit.transform.gameObject.tag == "start")
            {
                focusFlag = true;

                c1.gameObject.SetActive(true);
                c2.gameObject.SetActive(true);

                count = true;
            }
            else
            {
                focusFlag = false;

                c1.gameObject.SetActive(false);
                c2.gameObject.SetActive(false);

                count = false;
                countTimer = 0;
            }
        }

        if (count)
        {
            countTimer += Time.deltaTime;

            // Digits go 3, 2, 1 in one-second steps; for example, 2.2 s of steady gaze shows 1.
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
            // Player's OnEnable runs when it is enabled here, so the Global LoadParams object must
            // exist by then. This component turns itself off in the same frame, so the handoff
            // happens once.
            if (countTimer >= 3)
            {
                gameStart.SetActive(false);
                game.SetActive(true);
                this.GetComponent<Player>().enabled = true;
                this.GetComponent<StartCamera>().enabled = false;
            }
        }

       
	}

    void OnGUI()
    {
        if(GlobalParams.mode == 1)
        {
            // Without the show trigger nothing is drawn. After it, focusA marks a held start
            // target and focus marks the idle state, at the centre in mode 1 or at quarter widths
            // otherwise.
            if (flag)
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
        }
        else
        {
            if (flag)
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

    /// <summary>
    /// Only colliders tagged show react; a repeated entry just repeats the same enabling.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "show")
        {
            Debug.Log("enter");
            ui.SetActive(true);
            realUI.SetActive(true);
            flag = true;

            // Windows editor and player get MouseLook, Android gets GyroController, and any other
            // platform gets no look control.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                cams.GetComponent<MouseLook>().enabled = true;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                cams.GetComponent<GyroController>().enabled = true;
            }
        }
    }
}
