/*
 * Handles the start screen button: a click adds a wait message to the log text, hides the
 * "btnPlay" child of "Canvas" and loads the scene at build index 1.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour {

	private AdManager adManager;

	public Text logText;

	// Use this for initialization
	void Start () {
		adManager = GameObject.Find ("AdManager").GetComponent<AdManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick() {
		logText.text = logText.text + "Please wait.....";

		GameObject.Find ("Canvas").transform.Find ("btnPlay").gameObject.SetActive (false);
		NextPage ();
	}

	public void NextPage() {
		// Build index 1 in the build settings is loaded, replacing the current scene.
		SceneManager.LoadScene(1);
	}

	public void setText(string t) {
		logText.text = t;
	}

}
