/*
 * Loads the Main scene asynchronously, once, after the Animator on this object finishes one play
 * of its current layer-0 state.
 */
using UnityEngine;
using System.Collections;

public class AniLoad : MonoBehaviour {
    private AsyncOperation async;
    private bool flag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // normalizedTime reaches 1 when the first loop ends; flag stops later frames from starting
        // a second load.
        if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 && !flag)
        {
            flag = true;
            StartLoad();
        }
	}

    IEnumerator LoadScene()
    {
        async = Application.LoadLevelAsync("Main");

        yield return async;
    }

    public void StartLoad()
    {
        Debug.Log("aa");
        StartCoroutine("LoadScene");
    }
}
