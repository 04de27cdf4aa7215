/*
 * Runs a timed shooting round. After a three-second delay it turns on the platform's look control,
 * fires a bullet every shotTime seconds, counts gameTime down on screen and shows money and combo
 * multipliers. When time runs out it waits for the boss to drop to height 6 and plays one of three
 * ending objects, chosen by money band, for three seconds. Ending then shows the final score,
 * disables this component and enables ReStart on the same GameObject. Every text is written twice,
 * once per view; in mode 1 OnEnable points the second set at the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Score; the ending is chosen at the 3,300,000 and 4,000,000 marks, and TestShare quotes this
    /// value in its share text.
    /// </summary>
    public int money;

    public int[] moneyLevels;

    public Camera cam;

    public GameObject gun, gun2;

    public float shotTime = 1;
    public GameObject bullet;
    public GameObject bulletPos;

    public Text t1, t2, time1, time2, c1, c2, ds1, ds2;

    public float gameTime = 90;
    public float timeCount;

    float timer;

    public Texture focus;
    /// <summary>
    /// Grows every frame and is never reset; shooting, the clock and the ending only run once it
    /// passes 3 seconds.
    /// </summary>
    float waitTime = 0;

    public GameObject cams;

    public GlobalScripts g;

    private LoadParams param;

    public bool pauseFlag = false;

    public GameObject obj;
    public GameObject re;
    public Text sc1, sc2;
    public GameObject[] ends;
    /// <summary>
    /// True while the ending is under way; OnGUI hides the crosshair while it is set.
    /// </summary>
    private bool aniFlag;
    public Boss boss;

    /// <summary>
    /// Seconds the ending object has been shown; Ending runs once this exceeds 3.
    /// </summary>
    private float aniNum;


    public Image[] name1;
    public Image[] name2;

    /// <summary>
    /// In mode 1 the second-view references are aliased to the first, so the paired writes below
    /// hit the same objects. It then resets the rank images to the first one, hides the combo and
    /// countdown texts, shows the gun and reads shottime from the LoadParams on the GameObject
    /// named Global, which must exist by then.
    /// </summary>
    void OnEnable()
    {
        if (GlobalParams.mode == 1)
        {
            t2 = t1;
            time2 = time1;
            c2 = c1;
            ds2 = ds1;
            sc2 = sc1;

            name2 = name1;
        }

        name1[0].gameObject.SetActive(true);
        name1[1].gameObject.SetActive(false);
        name1[2].gameObject.SetActive(false);

        name2[0].gameObject.SetActive(true);
        name2[1].gameObject.SetActive(false);
        name2[2].gameObject.SetActive(false);

        c1.gameObject.SetActive(false);
        c2.gameObject.SetActive(false);

        ds1.gameObject.SetActive(false);
        ds2.gameObject.SetActive(false);

        gun.SetActive(true);

        param = GameObject.Find("Global").GetComponent<LoadParams>();
        shotTime = param.shottime;
    }

	void Start ()
    {
	
	}

    /// <summary>
    /// Below 3,300,000 the rank images keep the first image set in OnEnable; the two bands above
    /// switch to the second or third. Disabling this component stops Update, so the ending branch
    /// cannot run again.
    /// </summary>
    public void Ending()
    {
        if (money >= 3300000 && money < 4000000)
        {
            name1[0].gameObject.SetActive(false);
            name1[1].gameObject.SetActive(true);
            name1[2].gameObject.SetActive(false);

            name2[0].gameObject.SetActive(false);
            name2[1].gameObject.SetActive(true);
            name2[2].gameObject.SetActive(false);
        }
        else if (money>=4000000)
        {
            name1[0].gameObject.SetActive(false);
            name1[1].gameObject.SetActive(false);
            name1[2].gameObject.SetActive(true);

            name2[0].gameObject.SetActive(false);
            name2[1].gameObject.SetActive(false);
            name2[2].gameObject.SetActive(true);
        }
        


        sc1.text = money + "";
        sc2.text = money + "";

        time1.gameObject.SetActive(false);
        time2.gameObject.SetActive(false);
        t1.gameObject.SetActive(false);
        t2.gameObject.SetActive(false);
        c1.gameObject.SetActive(false);
        c2.gameObject.SetActive(false);
        ds1.gameObject.SetActive(false);
        ds2.gameObject.SetActive(false);
        gun.SetActive(false);

        re.SetActive(true);

        this.enabled = false;
        this.gameObject.GetComponent<ReStart>().enabled = true;
    }


	void Update () 
    {

        waitTime += Time.deltaTime;
        if (waitTime > 3)
        {
            // This runs every frame after the delay; any other platform gets neither look
            // controller.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                cams.GetComponent<MouseLook>().enabled = true;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                cams.GetComponent<GyroController>().enabled = true;
            }

            timer += Time.deltaTime;
            // With shotTime 0.5, a shot fires on the first frame past 0.5 s; any overshoot is
            // dropped because timer goes back to 0.
            if (timer > shotTime)
            {
                gun2.GetComponent<Animator>().Play("gun-shot", 0);
                Instantiate(bullet, bulletPos.transform.position, gun.transform.rotation);
                timer = 0;
            }

            timeCount += Time.deltaTime;

            // Truncates toward zero, so with gameTime 90 the display reads 89 after 0.5 s and
            // reaches 0 once 90 s have passed, where it stays while the ending plays.
            int time = System.Math.Max(0, (int)(gameTime - timeCount));

            // Once set, pauseFlag is never cleared here, so the ending branch keeps running each
            // frame until Ending disables this component.
            if (time <= 0) 
            {
                pauseFlag = true;
            }

            if (pauseFlag)
            {
                aniFlag = true;
                // Until the boss is at or below y 6 the ending waits, with the crosshair already
                // hidden by aniFlag.
                if (boss.gameObject.transform.position.y <= 6)
                {
                    if (money < 3300000)
                    {
                        ends[0].SetActive(true);

                        aniNum += Time.deltaTime ;

                        if (aniNum > 3)
                        {
                            ends[0].SetActive(false);
                            Ending();
                            aniFlag = false;
                        }
                    }
                    else if (money >= 3300000 && money < 4000000)
                    {
                        ends[1].SetActive(true);

                        aniNum += Time.deltaTime;

                        if (aniNum > 3)
                        {
                            ends[1].SetActive(false);
                            Ending();
                            aniFlag = false;
                        }
                    }
                    else if (money >= 4000000)
                    {
                        ends[2].SetActive(true);

                        aniNum += Time.deltaTime;

                        if (aniNum > 3)
                        {
                            ends[2].SetActive(false);
                            Ending();
                            aniFlag = false;
                        }
                    }
                }

            }

            // Minutes are time / 60 with integer division and seconds are the remainder: 75 gives
            // 1 and 15, shown as 1:15, while 65 shows 1:05 and 7 shows 0:07.
            if (time < 60)
            {
                if (time < 10)
                {
                    time1.text = "时间：0:0" + time;
                    time2.text = "时间：0:0" + time;
                }
                else
                {
                    time1.text = "时间：0:" + time;
                    time2.text = "时间：0:" + time;
                }
            }
            else
            {
                if (time - time / 60 * 60 < 10)
                {
                    
                    time1.text = "时间：" + time / 60 + ":0" + (time - time / 60 * 60);
                    time2.text = "时间：" + time / 60 + ":0" + (time - time / 60 * 60);
                }
                else
                {
                    
                    time1.text = "时间：" + time / 60 + ":" + (time - time / 60 * 60);
                    time2.text = "时间：" + time / 60 + ":" + (time - time / 60 * 60);
                }
            }

            // Shows the last three seconds as 3, 2, 1. The text is not hidden again here, so it
            // keeps its last value until Ending hides it.
            if (time <= 3 && time>0 && !pauseFlag)
            {
                ds1.gameObject.SetActive(true);
                ds2.gameObject.SetActive(true);

                ds1.text = "" + time;
                ds2.text = "" + time;
            }
            
        }

        t1.text = money + "￥红包";
        t2.text = money + "￥红包";

        if (g.combos > 10)
        {
            c1.gameObject.SetActive(true);
            c2.gameObject.SetActive(true);
        }
        else
        {
            c1.gameObject.SetActive(false);
            c2.gameObject.SetActive(false);
        }

        // Each band of combos picks one entry of param.combos: 45 combos falls in 30 to 49 and
        // shows X followed by param.combos[1]. At 100 or more, index 4 is used, so that array
        // needs at least five entries.
        if (g.combos >= 10 && g.combos < 30)
        {
            c1.text = "X" + param.combos[0];
            c2.text = "X" + param.combos[0];
        }

        if (g.combos >= 30 && g.combos < 50)
        {
            c1.text = "X" + param.combos[1];
            c2.text = "X" + param.combos[1];
        }

        if (g.combos >= 50 && g.combos < 70)
        {
            c1.text = "X" + param.combos[2];
            c2.text = "X" + param.combos[2];
        }

        if (g.combos >= 70 && g.combos < 100)
        {
            c1.text = "X" + param.combos[3];
            c2.text = "X" + param.combos[3];
        }

        if (g.combos >= 100)
        {
            c1.text = "X" + param.combos[4];
            c2.text = "X" + param.combos[4];
        }



        // The centre ray only draws a debug line in the Scene view; nothing here acts on the hit.
        Ray ray = cam.ScreenPointToRay(new Vector3(cam.pixelWidth / 2, cam.pixelHeight / 2, 0));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 1000))
        {
            Debug.DrawLine(ray.origin, hit.point);
        }
    }

    /// <summary>
    /// Draws the crosshair unless an ending is playing. Sizes scale from a 1920x1080 reference: at
    /// 1280x720 the mode 1 mark is about 66.7 pixels square, centred at 640, 360.
    /// </summary>
    void OnGUI()
    {
        if (GlobalParams.mode == 1)
        {
            if (!aniFlag)
            {
                float x = Screen.width / 2;
                GUI.DrawTexture(new Rect(x - 100 * (Screen.width / 1920f) / 2, Screen.height / 2 - 100 * (Screen.height / 1080f) / 2, 100 * (Screen.width / 1920f), 100 * (Screen.height / 1080f)), focus);
            }
        }
        else
        {
            // Other modes draw two 50-pixel reference marks, one per half, at a quarter and at
            // three quarters of the screen width.
            if (!aniFlag)
            {
                float x = Screen.width / 4;

                GUI.DrawTexture(new Rect(x - 50 * (Screen.width / 1920f) / 2, Screen.height / 2 - 50 * (Screen.height / 1080f) / 2, 50 * (Screen.width / 1920f), 50 * (Screen.height / 1080f)), focus);
                GUI.DrawTexture(new Rect(x*3 - 50 * (Screen.width / 1920f) / 2, Screen.height / 2 - 50 * (Screen.height / 1080f) / 2, 50 * (Screen.width / 1920f), 50 * (Screen.height / 1080f)), focus);
            }
        }


    }

}
