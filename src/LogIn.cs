/*
 * Shows a login window that collects an email and password, checks the email locally, then posts
 * both with a hash to a server and applies the reply. OnGUI redraws the window on every GUI event
 * and reads the shared toggle text and style colour. LogUser starts the LogUsers coroutine, which
 * rewrites that same text and colour as the request moves from connecting to failure or success.
 * On a reply containing "OK/", its slash-separated fields fill GlobalData, player prefs are saved
 * and the menu is closed through IntroManager.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

public class LogIn : MonoBehaviour {
  
  public GUISkin myGUISkin;


 	/// <summary>
 	/// Worked out once when the component is created, so the window follows the screen size at that
 	/// moment. A 1280-wide screen gives 440, and the area is drawn at sizeW-100 = 340.
 	/// </summary>
 	private int sizeW = Screen.width/2 - 200;
  private int sizeH = Screen.height/2 - 200;
  private string PlayerEmail = string.Empty;
  private string PlayerPassword = string.Empty;
  private string PlayerPassword2 = string.Empty;
  private string PlayerName = string.Empty;
  
  /// <summary>
  /// Status text under the fields, used by both the email check and the coroutine. Its colour comes
  /// from style.normal.textColor, which each branch sets.
  /// </summary>
  string toggle="Log in to use \nthe online features";
  private bool usernameExist;
  
  public GUIStyle style;
  
  private string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
  public string addUserURL = "http://www.dungeon-maps.example/paperdungeonsdatabase/loguser.php?";
  
  public bool IsContainSpecialCharacters(string stringToCheck)
  {
    Regex regex = new Regex("[^a-z0-9@._+-]");
    return regex.IsMatch(stringToCheck);
  }
  
  
  // Use this for initialization
  void Start () {
    style.normal.textColor = Color.white;
    
  }
  
  void OnGUI () {

    GlobalData.questionAsk = true;

    GUI.skin = myGUISkin;
    
    
    // Start a new area for the Login window
    GUILayout.BeginArea(new Rect(sizeW-100, sizeH-70, 327, 382), "Log In", GUI.skin.window);
    
    // EMAIL
    GUI.Label(new Rect(22, 56, 64, 28), "Email");
    
    // Input is capped at 30 characters.
    PlayerEmail = GUI.TextField (new Rect (24, 86, 275, 30), PlayerEmail, 30);
    
    // PASSWORD
    
    GUI.Label(new Rect(22, 126, 113, 28), "Password");
    
    PlayerPassword = GUI.PasswordField (new Rect (24, 154, 275, 30), PlayerPassword, "*"[0], 30);
    
    // Lowercasing right after the field is read keeps the stored value lowercase, so the
    // lowercase-only pattern in IsContainSpecialCharacters accepts typed capitals.
    PlayerEmail=PlayerEmail.ToLower();
    
    
    
    GUI.Label (new Rect (24, 200, 400, 100), toggle, style);
    
    // Cancel button
    if ( GUI.Button(new Rect(214, 334, 96, 28), "Cancel") ) {
      AudioController.Play ("SubClick");
      IntroManager.CancelMenu("LogIn");
    }
    
    // Ok button
    if ( GUI.Button(new Rect(103, 334, 78, 28), "Log In") ) {
      if (!PlayerEmail.Contains("@")) {
        GUI.contentColor = Color.red;
        style.normal.textColor = Color.red;
        toggle = "Email not valid";
        AudioController.Play ("NotGood");
      } else if (IsContainSpecialCharacters (PlayerEmail)) {
        style.normal.textColor = Color.red;
        toggle = "Email not valid";
        AudioController.Play ("NotGood");
      } else {
        LogUser ();
      }
    }
    
    
    GUILayout.EndArea();
    
  }
  
  
  
  
  
  void LogUser () {
    
    StartCoroutine(LogUsers(this.PlayerEmail, this.PlayerPassword));
  }
  
  
  
  
  IEnumerator LogUsers(string email, string password) {
    GameObject questionPlace = GameObject.Find ("AccountName");
    // The loading indicator is a child of the "AccountName" object, and each outcome branch below
    // destroys it.
    GameObject loading = Instantiate (Resources.Load ("Prefabs/Online/LoadingMini") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
    loading.transform.parent = questionPlace.transform;
    loading.transform.localPosition = new Vector3 (-340, 20, -4f);
    
    // The hash covers email, password and secretKey in that order, so the server must join them
    // the same way to match it.
    string hash = GlobalData.Md5Sum(email + password + secretKey);
    
    WWWForm form = new WWWForm();
    form.AddField("email", email);
    form.AddField("password", password);
    form.AddField("hash", hash);
    
    // Post the fields to the site in the body, not the URL, and create a download object to get the result.
    WWW hs_post = new WWW(addUserURL, form);
    
    style.normal.textColor = Color.green;
    toggle = "Connecting...";
    
    // While the coroutine waits here, OnGUI keeps drawing "Connecting...".
    yield return hs_post; // Wait until the download is done
    
    bool isOK = hs_post.text.Contains("OK/");
    // A reply such as "OK/Name/1" splits into result[1] = "Name" and result[2] = "1", which marks
    // the full version.
    string[] result = hs_post.text.Split('/');
    
    if (hs_post.error != null)
    {
      style.normal.textColor = Color.red;
      toggle = "There was an error:\n"+ hs_post.error;
      AudioController.Play ("NotGood");
      Destroy (loading);
    } else if(hs_post.text.Length != 0 && !isOK)
    { // if there is a returned value from the site
      style.normal.textColor = Color.red;
      string temp = hs_post.text;
      // Breaks a long server message into lines of about 30 characters, at most four lines. Each
      // inserted newline shifts the later cut points by one.
      if (temp.Length > 30) {
        temp = temp.Substring(0, 30) + "\n" + temp.Substring(30);
      }
      if (temp.Length > 60) {
        temp = temp.Substring(0, 60) + "\n" + temp.Substring(60);
      }
      if (temp.Length > 90) {
        temp = temp.Substring(0,90) + "\n" + temp.Substring(90);
      }
      AudioController.Play ("NotGood");
      Destroy (loading);
      toggle = temp;
    } else if(isOK) {
      GlobalData.PLAYER_ID=PlayerEmail;
      GlobalData.PLAYER_PASSWORD=PlayerPassword;
      GlobalData.PLAYER_NAME=result[1];
      // A flag other than "0" or "1" leaves isLiteVersion as it was.
      if (result[2]=="0"){
        GlobalData.isLiteVersion=true;
      }
      if (result[2]=="1"){
        GlobalData.isLiteVersion=false;
      }
      GlobalData.ResetLogIn=true;

      Destroy (loading);
      GameObject Online = GameObject.Find ("ONLINE");
      Online.GetComponent<tk2dSprite>().color = Color.white;
      // Saving runs after GlobalData is filled, so the new login values are the ones persisted.
      SaveLevel.SavePlayerPrefs();
      AudioController.Play ("HealingTile");
      IntroManager.CancelMenu("LogIn");

      
    }
  }
}
