using UnityEngine;

public class StartLoad : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void EnterNext()
    {
        // Loads the scene by name; it must be in the build settings.
        Application.LoadLevel("Intro");
    }
}
