/*
 * Shows a fixed-size IMGUI window where the player types a map ID, name and creator. Pressing OK
 * copies these values into SearchOnlineMenu's static fields and closes the menu. Only OK sets the
 * filled flags, and only Cancel sets endOfLoading.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class SearchSpecific : MonoBehaviour
{
	public GUISkin myGUISkin;
	public GUIStyle style;
	private int sizeW = Screen.width / 2 - 200;
	private int sizeH = Screen.height / 2 - 200;
	private string MapName = string.Empty;
	private string MapCode = string.Empty;
	private string MapCreator = string.Empty;

	/// <summary>
	/// Returns true if any character is outside lowercase a–z, digits, '@' and '.'. For example,
	/// "map1" gives false, but "Map1" gives true because of the uppercase M.
	/// </summary>
	public bool IsContainSpecialCharacters(string stringToCheck)
	{
		Regex myRegex = new Regex(@"[^a-z0-9@.]");
		return myRegex.IsMatch(stringToCheck);
	}
	
	void Start()
	{
		SearchOnlineMenu.questionAsk = true;

		style.normal.textColor = Color.white;
		
	}
	
	void OnGUI()
	{
		GlobalData.questionAsk = true;
		
		GUI.skin = myGUISkin;
		GUILayout.BeginArea(new Rect((sizeW - 100), (sizeH - 70), 327, 382), "Specific Search", GUI.skin.window);
		
		GUI.Label (new Rect (22,56,164, 28), "Map ID");	
		// The third argument limits each field to 30 characters.
		MapCode = GUI.TextField (new Rect (24,86, 275, 30), MapCode, 30);
		
		GUI.Label (new Rect (22,126,113, 28), "Map Name");		
		MapName = GUI.TextField (new Rect (24,156, 275, 30), MapName, 30);
		
		GUI.Label (new Rect (22,196,113, 28), "Map Creator");			
		MapCreator = GUI.TextField (new Rect (24,226, 275, 30), MapCreator, 30);

		if (GUI.Button (new Rect (214,334,96, 28), "Cancel"))
		{
			AudioController.Play ("SubClick");
			SearchOnlineMenu.DestroyMenu();
			SearchOnlineMenu.endOfLoading=true;
		}
		
		if (GUI.Button (new Rect (103,334,78, 28), "OK"))
		{
			// The values sent are whatever is in the fields when OK is clicked.
			SearchOnlineMenu.MapName = MapName;
			SearchOnlineMenu.MapCode = MapCode;
			SearchOnlineMenu.MapCreator = MapCreator;
			SearchOnlineMenu.SpecificSearchFilled=true;

			GlobalData.SearchSpecific=true;
			AudioController.Play ("Click");
			SearchOnlineMenu.DestroyMenu();

		}
		
		GUILayout.EndArea();

	}
}
