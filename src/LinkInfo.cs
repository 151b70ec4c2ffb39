/*
 * Holds one link's name, url and icon url through setters and getters; DBHelper.getLinkList fills
 * one instance per LinkList row with these setters.
 */
using UnityEngine;

public class LinkInfo : MonoBehaviour {

	private string linkName;
	private string url;
	private string icon_url;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void setName(string name) {
		linkName = name;
	}

	public string getName() {
		return linkName;
	}

	public void setUrl(string url) {
		this.url = url;
	}

	public string getUrl() {
		return url;
	}

	public void setIconUrl(string icon_url) {
		this.icon_url = icon_url;
	}

	public string getIconUrl() {
		return icon_url;
	}
}
