/*
 * Runs one round of play. Awake links itself to the AdManager and shows a ready interstitial,
 * resets the counters, finds the enemy manager and camera, makes the object tagged "Player" the
 * Dino1 player, hides the play button and probes the network once. Each frame while playing,
 * Update advances the clock, redraws the score, and shows an ad whenever kills reach the next
 * multiple of the AdManager's kills-per-ad. Player switching works through tags: the controlled
 * object is tagged "Player", the others carry their dino type, and the controller and selection
 * button follow the change. setBgTop pushes the HUD down once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Net;

public class GameManager : MonoBehaviour
{
    public Text textTimeLeft;

    /// <summary>
    /// Scratch values for the clock text, recomputed every playing frame.
    /// </summary>
    private int roundedSeconds;
    private int displayMinutes;
    private int displaySeconds;

    public float gameMinute = 3f;
    /// <summary>
    /// Seconds played; it only grows while isPlaying is true, so pausing freezes the clock.
    /// </summary>
    private float timePlaying;
    private bool isPlaying = true;

    private int score;
    /// <summary>
    /// Counts addScore calls, separate from the summed score, and drives the ad schedule.
    /// </summary>
    private int killCnt;
    public Text temp;

    public Text textScore;

    private GameObject pauseButton;
    private GameObject playButton;

    private EnemyManager enemyManager;

    private Camera mainCamera;
    private Transform player;
    private GameObject playerObj;
    
    private string currentPlayerType;

    /// <summary>
    /// HUD elements that setBgTop moves down together.
    /// </summary>
    public Transform timeLeftOb, scoreOb, pauseOb, playOb, bgDinoOb, dino1Ob, dino2Ob, dino3Ob, dino4Ob, dino1SOb, dino2SOb, dino3SOb, dino4SOb;

    private AdManager adManager;

    private bool isTopBtnsLocated = false;

    /// <summary>
    /// Which multiple of kills-per-ad triggers the next ad; it starts at 1 and rises after each ad.
    /// </summary>
    private int adCount;

    private bool isTapjoySet = false;

    /// <summary>
    /// Set once in Awake; when false, Update never shows kill-based ads.
    /// </summary>
    private bool isInternetAvailable = false;

    void Awake()
    {

        adManager = GameObject.Find("AdManager").GetComponent<AdManager>();
        adManager.setGameManager(this);
        // An interstitial already loaded is shown as the round starts.
        if(adManager.isInterstitialLoaded()) {
            adManager.showInterstitial();
        }

        timePlaying = 0f;
        score = 0;
        killCnt = 0;
        adCount = 1;
        // The label is set to 1 here; Update replaces it with the real score on the first playing
        // frame.
        updateTextScore(1);

        enemyManager = FindObjectOfType<EnemyManager>();
        mainCamera = FindObjectOfType<Camera>();

        // Assumes the starting player object is tagged "Player" and is the Dino1 type.
        setPlayer("Player", "Dino1");
        updateDinoButtons();

        pauseButton = GameObject.Find("Pause");
        playButton = GameObject.Find("play");
        playButton.SetActive(false);

        // Blocking web request during Awake; only a non-empty reply marks the network as
        // available.
        if (IsConnected ("http://www.google.com")) {
            isInternetAvailable = true;
        }
    }

    void Update()
    {
        if (isPlaying) {
            timePlaying += Time.deltaTime;
            // Rounds up, so 61.2 seconds becomes 62, which shows as 62 / 60 = 1 minute and 62 % 60
            // = 2 seconds, "01:02".
            roundedSeconds = Mathf.CeilToInt (timePlaying);
            displaySeconds = roundedSeconds % 60;
            displayMinutes = roundedSeconds / 60;
            textTimeLeft.text = string.Format ("{0:00}:{1:00}", displayMinutes, displaySeconds);

            updateTextScore (score);

            // Integer division: with 5 kills per ad and adCount 1, kills 5 to 9 give 1 and show
            // one ad, then adCount becomes 2 and the next ad waits for kill 10.
            if ( isInternetAvailable && killCnt / adManager.getAdPerKill() == adCount) {
                adManager.showAds();
                adCount++;
            }

            debugMessage ();
        }
    }

    /// <summary>
    /// Treats any non-empty reply from GetHtmlFromUri as being online.
    /// </summary>
    public bool IsConnected(string hostedURL = "http://www.google.com")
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

    /// <summary>
    /// Returns up to the first 80 characters of a 2xx response, or an empty string for other status
    /// codes or any exception inside the request.
    /// </summary>
    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 300 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document feel free to 
                        //adjust (probably stay under 300)
                        char[] cs = new char[80];
                        // One Read call fills at most 80 characters; all 80 array slots are
                        // appended, including unfilled ones.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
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

    void showAds() {
        adManager.showAds();
    }

    void updateTextScore(int newScore) {
        textScore.text = "Score : " + newScore.ToString();
    }

    public bool Clicked()
    {

        // True only on the frame the Fire1 button is released.
        if (Input.GetButtonUp("Fire1"))
        {
            return true;
        }
        return false;
    }

    public Vector2 GetCurrentPosition()
    {
        return Input.mousePosition;
    }
    
    public Vector3 getPlayerPosition() {
        return player.position;
    }

    /// <summary>
    /// Each call adds its points and counts one kill, whatever the points.
    /// </summary>
    public void addScore(int score) {
        this.score += score;
        killCnt++;
    }

    public void subEnemyCnt() {
        enemyManager.SubEnemy ();
    }

    /// <summary>
    /// Toggles play state and shows whichever of the play and pause buttons resumes or pauses next.
    /// </summary>
    public void PauseGame()
    {
        if (isPlaying == true)
        {
            isPlaying = false;
            playButton.SetActive(true);
            pauseButton.SetActive(false);
        }
        else
        {
            isPlaying = true;
            playButton.SetActive(false);
            pauseButton.SetActive(true);
        }
        
    }
    public bool IsPlaying()
    {
        return isPlaying;
    }

    public void switchPlayer(string type) {
        // The outgoing object gets its type back as its tag, so setPlayer can find it by that tag
        // later.
        playerObj.tag = currentPlayerType;
        
        // The outgoing dino's controller is switched to AI control.
        if (currentPlayerType.Equals ("Dino3")) {
            rex_cs rex = playerObj.GetComponent<rex_cs>();
            rex.AI = true;
        } else if (currentPlayerType.Equals ("Dino1")) {
            dime_cs dime = playerObj.GetComponent<dime_cs>();
            dime.AI = true;
        } else if (currentPlayerType.Equals ("Dino4")) {
            steg_cs steg = playerObj.GetComponent<steg_cs>();
            steg.AI = true;
        } else if (currentPlayerType.Equals ("Dino2")) {
            brach_cs brach = playerObj.GetComponent<brach_cs>();
            brach.AI = true;
        }  
        // The type doubles as the tag to search for, so the object tagged e.g. "Dino3" becomes the
        // player.
        setPlayer(type, type);
    }

    public void setPlayer(string playerTag, string type) {
        // If no object has the tag, nothing changes and the previous references stay.
        GameObject playerO = GameObject.FindGameObjectWithTag(playerTag);
     
        if (playerO != null) {
            playerObj = playerO;
            // Retagging makes this object the one later "Player" lookups find.
            playerObj.tag = "Player";

            player = playerObj.transform;
            currentPlayerType = type;

            if (type.Equals ("Dino3")) {
                rex_cs rex = playerObj.GetComponent<rex_cs>();
                rex.setAsPlayer();
            } else if (type.Equals ("Dino1")) {
                dime_cs dime = playerObj.GetComponent<dime_cs>();
                dime.setAsPlayer();
            } else if (type.Equals ("Dino4")) {
                steg_cs steg = playerObj.GetComponent<steg_cs>();
                steg.setAsPlayer();
            } else if (type.Equals ("Dino2")) {
                brach_cs brach = playerObj.GetComponent<brach_cs>();
                brach.setAsPlayer();
            }
            
            // The camera follows the new player's transform.
            cam_cs camera = mainCamera.GetComponent<cam_cs>();
            camera.updateTarget(player);

            updateDinoButtons();
        }
    }

    public void debugMessage() {
    }

    public void updateDinoButtons() {
        // Hides every selection highlight first, so only the current type's highlight is shown
        // afterwards.
        GameObject[] dinoBtnSels = GameObject.FindGameObjectsWithTag("DinoBtnSel");
        foreach(GameObject dinoBtn in dinoBtnSels) {
            dinoBtn.GetComponent<Image>().setTransparency(0);
        }

        // For type "Dino3" this looks up "btnDino3Sel".
        string currentBtnSel = "btn" + currentPlayerType + "Sel";
        GameObject selBtn = GameObject.Find(currentBtnSel);
        selBtn.GetComponent<Image>().setTransparency(100);
    }

    public void setBgTop(float height) {
        // The flag makes the shift happen once, however often this is called.
        if (isTopBtnsLocated == false) {
            float convertedH = convertDpiToWorldPoint(-height);
            timeLeftOb.position = new Vector3 (timeLeftOb.position.x, timeLeftOb.position.y - height, timeLeftOb.position.z);
            scoreOb.position = new Vector3 (scoreOb.position.x, scoreOb.position.y - height, scoreOb.position.z);
            pauseOb.position = new Vector3 (pauseOb.position.x, pauseOb.position.y - height, pauseOb.position.z);
            playOb.position = new Vector3 (playOb.position.x, playOb.position.y - height, playOb.position.z);
            bgDinoOb.position = new Vector3 (bgDinoOb.position.x, bgDinoOb.position.y - height, bgDinoOb.position.z);
            dino1Ob.position = new Vector3 (dino1Ob.position.x, dino1Ob.position.y - height, dino1Ob.position.z);
            dino2Ob.position = new Vector3 (dino2Ob.position.x, dino2Ob.position.y - height, dino2Ob.position.z);
            dino3Ob.position = new Vector3 (dino3Ob.position.x, dino3Ob.position.y - height, dino3Ob.position.z);
            dino4Ob.position = new Vector3 (dino4Ob.position.x, dino4Ob.position.y - height, dino4Ob.position.z);
            dino1SOb.position = new Vector3 (dino1SOb.position.x, dino1SOb.position.y - height, dino1SOb.position.z);
            dino2SOb.position = new Vector3 (dino2SOb.position.x, dino2SOb.position.y - height, dino2SOb.position.z);
            dino3SOb.position = new Vector3 (dino3SOb.position.x, dino3SOb.position.y - height, dino3SOb.position.z);
            dino4SOb.position = new Vector3 (dino4SOb.position.x, dino4SOb.position.y - height, dino4SOb.position.z);
            isTopBtnsLocated = true;
        }
    }

    private float convertDpiToWorldPoint(float height) {
        // Screen.height / 10 is integer division: on a 1920-pixel screen it is 192, so height 96
        // gives 0.5.
        return height / (Screen.height / 10);
    }
}
