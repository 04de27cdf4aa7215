/*
 * Shows either P1 or P2 at start, depending on GlobalParams.mode, and offers StartLoad, which
 * loads the Ani scene asynchronously through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
    public GameObject P1;
    public GameObject P2;
    private AsyncOperation async;
    private float timer;
	// Use this for initialization
	void Start () {
        // Mode 0 shows P1; any other mode shows P2, so exactly one of the two is active.
        if (GlobalParams.mode == 0)
        {
            P1.SetActive(true);
            P2.SetActive(false);
        }
        else
        {
            P2.SetActive(true);
            P1.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator LoadScene()
    {
        async = Application.LoadLevelAsync("Ani");
        
        yield return async;
    }

    public void StartLoad()
    {
        StartCoroutine("LoadScene");
    }
}
