using UnityEngine;

using System.Net;

public class InternetChecker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Blocks the caller until the request to google.com finishes or fails.
	/// </summary>
	public bool isInternetAvailable() {
		return IsConnected ("http://www.google.com");
	}


	bool IsConnected(string hostedURL = "http://www.google.com")
	{
		try
		{
			string HtmlText = GetHtmlFromUri(hostedURL);
			if (HtmlText == string.Empty)
			{
				return false;
			}
			else
				return true;
		}
		catch (System.IO.IOException)
		{
			return false;
		}
	}


	string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				// Only 2xx codes count as success; anything else returns empty.
				bool isSuccess = (int)resp.StatusCode < 300 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] cs = new char[80];
						// A short read leaves the rest of the array as null chars, still appended
						// below.
						reader.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							// Null chars are included, so html always has 80 chars on success.
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
		return html;    
	}
}
