/*
 * Drives the online map browser. Filter buttons and tabs build a query that SearchMaps sends to
 * the map server. The reply lists up to ten map records with vote counts; for each one, LoadMap
 * downloads the map, draws a 64x64 thumbnail, and ShowSearchResults fills one of ten result slots,
 * with slot 0 also feeding the large preview through ChangeMain. The static endOfLoading flag and
 * the onLoad counter keep a new query from starting until every download of the last one has
 * finished or failed. The static questionAsk flag, cleared by DestroyMenu, blocks filter input
 * while true. A second panel keeps five playlists held as six parallel GlobalData lists, which the
 * list methods edit in lock-step and PlayMyList launches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SearchOnlineMenu : MonoBehaviour
{
	private GameObject previous;
	public tk2dSprite typebutton1;
	public tk2dSprite typebutton2;
	/// <summary>
	/// Per-slot objects for the ten result slots: SearchType shows each loader and hides the error
	/// and map holders, then ShowSearchResults hides the loader and shows either the error or the
	/// map holder.
	/// </summary>
	private GameObject[] maps = new GameObject[10];
	private GameObject[] errors = new GameObject[10];
	private GameObject[] loaders = new GameObject[10];
	private GameObject[] listelements = new GameObject[10];

	/// <summary>
	/// Tag numbers 1..9 in the order they were picked, 0 when unset; SearchMaps writes them into
	/// the CritTags query value.
	/// </summary>
	private int Tag1;
	private int Tag2;
	private tk2dSprite[] onglets = new tk2dSprite[5];

	private GameObject[] listmaps = new GameObject[10];
	private tk2dSprite[] listsize = new tk2dSprite[10];
	private tk2dSprite[] listtier = new tk2dSprite[10];
	private tk2dTextMesh[] listname = new tk2dTextMesh[10];
	private GameObject[] downList = new GameObject[10];
	/// <summary>
	/// Number 1..5 of the playlist tab currently shown; every list method reads the GlobalData
	/// lists at index oldcat - 1.
	/// </summary>
	private int oldcat = 1;

	private int lastSearchType = 1;
	/// <summary>
	/// While true, the guarded input handlers refuse input and play the "NotGood" sound;
	/// DestroyMenu sets it back to false.
	/// </summary>
	public static bool questionAsk;
	/// <summary>
	/// These dictionaries map game values to tk2d sprite IDs: size 1..3, tier 1..4, type 0..4, tag
	/// 1..9 and star 1 (filled) or 2 (empty). The mini versions serve the small result slots, and
	/// key 10 of minitags is the icon used when there is no tag.
	/// </summary>
	private Dictionary<int, int> tags;
	private Dictionary<int, int> size;
	private Dictionary<int, int> criteria;
	private Dictionary<int, int> tier;
	private Dictionary<int, int> stars;
	private Dictionary<int, int> minitags;
	private Dictionary<int, int> minisize;
	private Dictionary<int, int> minicriteria;
	private Dictionary<int, int> minitier;
	private Dictionary<int, int> ministars;
	private Dictionary<int, int> ongleton;
	private Dictionary<int, int> ongletoff;

	/// <summary>
	/// Number of result slots whose loading has not finished yet; SearchMaps sets it and each
	/// finished or failed slot lowers it, and reaching 0 sets endOfLoading.
	/// </summary>
	private int onLoad;
	public GameObject loading;

	/// <summary>
	/// Indexed [star 0..4, result slot 0..9], filled in Start from the ten per-slot star holders.
	/// </summary>
	private tk2dSprite[,] MiniStarsHolders = new tk2dSprite[5, 10];

	/// <summary>
	/// Filter flags indexed by criterion value minus one; SearchMaps turns the indices of the true
	/// entries into query digits.
	/// </summary>
	private bool[] criteriaSize = new bool[3];
	private bool[] criteriaType = new bool[5];
	private bool[] criteriaTier = new bool[4];
	private bool[] criteriaTags = new bool[9];

	/// <summary>
	/// Count of true entries in the matching criteria array; ChoiceSize and ChoiceTier use it to
	/// keep at least one size and one tier selected.
	/// </summary>
	private int totalSize = 3;
	private int totalType = 2;
	private int totalTier = 4;
	private int totalTags = 9;
	private Texture2D[] thumbShot = new Texture2D[10];
	private string[] MapsName = new string[10];
	private string[] MapsDescription = new string[10];
	private string[] MapsCreator = new string[10];
	private int[] MapsSize = new int[10];
	private int[] MapsType = new int[10];
	private int[] MapsTier = new int[10];
	private int[] MapsStars = new int[10];
	/// <summary>
	/// Vote counts per star rating 1..5 for the record being parsed; index 0 is never written, so
	/// it stays 0 and never beats a rating that got votes.
	/// </summary>
	private int[] MapsStarsN = new int[6];
	private int[] MapsTag1 = new int[10];
	private int[] MapsTag2 = new int[10];
	/// <summary>
	/// Vote counts per tag 1..9 for the record being parsed, reused for every record and
	/// overwritten at indices 1..9 each time.
	/// </summary>
	private int[] MapsTag = new int[10];
	private int[] MapsNbrDownload = new int[10];
	private bool[] MapsError = new bool[10];
	private string[] MapsCode = new string[10];

	/// <summary>
	/// 64 x 64 = 4096 transparent pixels, used to clear each new thumbnail before the map is drawn
	/// on it.
	/// </summary>
	private Color[] colors = new Color[4096];


	private tk2dSprite[] StarsHolder;
	private tk2dSprite[] MiniStarsHolder1;
	private tk2dSprite[] MiniStarsHolder2;
	private tk2dSprite[] MiniStarsHolder3;
	private tk2dSprite[] MiniStarsHolder4;
	private tk2dSprite[] MiniStarsHolder5;
	private tk2dSprite[] MiniStarsHolder6;
	private tk2dSprite[] MiniStarsHolder7;
	private tk2dSprite[] MiniStarsHolder8;
	private tk2dSprite[] MiniStarsHolder9;
	private tk2dSprite[] MiniStarsHolder10;
	/// <summary>
	/// Free-text search fields, sent URL-escaped with every query; MapName is also the input of the
	/// request hash.
	/// </summary>
	public static string MapName;
	public static string MapCode;
	public static string MapCreator;
	public static bool SpecificSearchFilled;
	/// <summary>
	/// Zero-based result slot shown in the large preview; LaunchSingleLevel and AddToList act on
	/// this slot.
	/// </summary>
	private int mapToLoad;
	/// <summary>
	/// Offset of the first requested result, stepped by 10 by ShowNext and ShowPrevious.
	/// </summary>
	private int startPos;
	private GameObject mapname1;
	private GameObject mapname2;
	private GameObject mapdescription;
	private GameObject Onglet1UP;
	private GameObject Onglet1DOWN;
	private GameObject Onglet2UP;
	private GameObject Onglet2DOWN;
	private GameObject Onglet3UP;
	private GameObject Onglet3DOWN;
	private GameObject Onglet4UP;
	private GameObject Onglet4DOWN;
	private GameObject Onglet5UP;
	private GameObject Onglet5DOWN;
	private GameObject mapTag1;
	private GameObject mapTag2;
	private GameObject UITags;
	private bool tagShowed;
	private int totalTagsPressed = 0;
	private bool mainmap_shown;
	private Shader shader1;
	private string[] indexValues;
	private string[] indexValues2 = new string[4];
	private string[] indexValues3 = new string[4];
	/// <summary>
	/// Separators: '-' splits an object-layer cell, '/' splits the fields of one result record, '|'
	/// splits the records of the reply.
	/// </summary>
	private char[] chArray = "-".ToCharArray();
	private char[] chArray2 = "/".ToCharArray();
	private char[] chArray3 = "|".ToCharArray();
	private tk2dSprite toModifMSize;
	private tk2dSprite toModifMType;
	private tk2dSprite toModifMTier;
	private tk2dSprite toModifMTag1;
	private tk2dSprite toModifMTag2;
	private tk2dTextMesh toModifMTitle;
	private tk2dTextMesh toModifMTitle2;
	private tk2dTextMesh toModifCreator;
	private tk2dTextMesh toModifDescription;
	private tk2dTextMesh toModifNbrDownload;
	private tk2dTextMesh toModiMapID;
	private string TokenChosen;
	/// <summary>
	/// Appended to MapName and MD5-hashed by SearchMaps to form the hash parameter of each query.
	/// </summary>
	private string secretKey = "YOUR_SECRET_KEY";
	/// <summary>
	/// Search endpoint; the second endpoint gets the same query string, which is stored in
	/// GlobalData.MAP_CRITERIARAND.
	/// </summary>
	private string publishURL = "http://www.dungeon-maps.example/paperdungeonsdatabase/searchmap.php?";
	private string publishURL2 = "http://www.dungeon-maps.example/paperdungeonsdatabase/searchmaprandom.php?";
	/// <summary>
	/// Tab number last passed to SearchType.
	/// </summary>
	private int activeSearch;

	/// <summary>
	/// Static gate between searches: GoSearch starts a query only while it is true and clears it,
	/// and it is set again when onLoad reaches 0.
	/// </summary>
	public static bool endOfLoading = true;

	void Start()
	{
		// Binds the ten "down" arrows of the playlist rows by name "downlist1".."downlist10".
		for (int i = 0; i < 10; i++) {
			int j = i + 1;
			downList [i] = GameObject.Find ("downlist" + j);
		}
		// Resets the shared flags and the selected map so no earlier choice leaks into this menu.
		endOfLoading = true;
		mainmap_shown = false;
		GlobalData.MAP_CODE = string.Empty;
		GlobalData.MAP_STARS = 0;
		GlobalData.SearchSpecific = false;
		GlobalData.MAP_CRITERIA = string.Empty;
		GlobalData.NextRandomLoaded = false;

		toModifMSize = GameObject.Find ("MapSizeSelected").GetComponent<tk2dSprite> ();
		toModifMType = GameObject.Find ("MapTypeSelected").GetComponent<tk2dSprite> ();
		toModifMTier = GameObject.Find ("MapTierSelected").GetComponent<tk2dSprite> ();
		toModifMTag1 = GameObject.Find ("TagM1").GetComponent<tk2dSprite> ();
		toModifMTag2 = GameObject.Find ("TagM2").GetComponent<tk2dSprite> ();
		toModifMTitle = GameObject.Find ("MapNameTXT").GetComponent<tk2dTextMesh> ();
		toModifMTitle2 = GameObject.Find ("MapNameTXT2").GetComponent<tk2dTextMesh> ();
		toModifCreator = GameObject.Find ("CreatorNameTXT").GetComponent<tk2dTextMesh> ();
		toModifDescription = GameObject.Find ("DescriptionTXT").GetComponent<tk2dTextMesh> ();
		toModifNbrDownload = GameObject.Find ("DownloadMapTXT").GetComponent<tk2dTextMesh> ();
		toModiMapID = GameObject.Find ("IDMapTXT").GetComponent<tk2dTextMesh> ();
		// Each star holder must have at least five tk2dSprite children, because the loop below and
		// the star-drawing loops read indices 0..4.
		StarsHolder = GameObject.Find ("StarsHolder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder1 = GameObject.Find ("Stars1Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder2 = GameObject.Find ("Stars2Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder3 = GameObject.Find ("Stars3Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder4 = GameObject.Find ("Stars4Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder5 = GameObject.Find ("Stars5Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder6 = GameObject.Find ("Stars6Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder7 = GameObject.Find ("Stars7Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder8 = GameObject.Find ("Stars8Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder9 = GameObject.Find ("Stars9Holder").GetComponentsInChildren<tk2dSprite> ();
		MiniStarsHolder10 = GameObject.Find ("Stars10Holder").GetComponentsInChildren<tk2dSprite> ();
		// Also binds the five playlist tab sprites "Onglet1".."Onglet5".
		for (int k = 0; k < 5; k++) {
			int i2 = k + 1;
			onglets [k] = GameObject.Find ("Onglet" + i2).GetComponent<tk2dSprite> ();
			MiniStarsHolders [k, 0] = MiniStarsHolder1 [k];
			MiniStarsHolders [k, 1] = MiniStarsHolder2 [k];
			MiniStarsHolders [k, 2] = MiniStarsHolder3 [k];
			MiniStarsHolders [k, 3] = MiniStarsHolder4 [k];
			MiniStarsHolders [k, 4] = MiniStarsHolder5 [k];
			MiniStarsHolders [k, 5] = MiniStarsHolder6 [k];
			MiniStarsHolders [k, 6] = MiniStarsHolder7 [k];
			MiniStarsHolders [k, 7] = MiniStarsHolder8 [k];
			MiniStarsHolders [k, 8] = MiniStarsHolder9 [k];
			MiniStarsHolders [k, 9] = MiniStarsHolder10 [k];
		}
		// Playlist rows start hidden; ShowTheList activates as many as the chosen list holds.
		for (int l = 0; l < 10; l++) {
			int j3 = l + 1;
			listmaps [l] = GameObject.Find ("maplist" + j3);
			listname [l] = GameObject.Find ("maplistname" + j3).GetComponent<tk2dTextMesh> ();
			listsize [l] = GameObject.Find ("minilistsize" + j3).GetComponent<tk2dSprite> ();
			listtier [l] = GameObject.Find ("minilisttier" + j3).GetComponent<tk2dSprite> ();
			listelements [l] = GameObject.Find ("ListElement" + j3);
			listelements [l].SetActive (false);

		}
		// Shader applied to every thumbnail material, both in result slots and in playlist rows.
		shader1 = Shader.Find ("Texture Only");
		this.tags = new Dictionary<int, int> ();
		this.size = new Dictionary<int, int> ();
		this.criteria = new Dictionary<int, int> ();
		this.tier = new Dictionary<int, int> ();
		this.stars = new Dictionary<int, int> ();
		this.minitags = new Dictionary<int, int> ();
		this.minisize = new Dictionary<int, int> ();
		this.minicriteria = new Dictionary<int, int> ();
		this.minitier = new Dictionary<int, int> ();
		this.ministars = new Dictionary<int, int> ();
		this.ongletoff = new Dictionary<int, int> ();
		this.ongleton = new Dictionary<int, int> ();
		// The keys here are the values sent by the server or stored in maps, so any new size,
		// tier, type or tag value needs an entry in both the full and the mini dictionary, or the
		// lookup throws.
		this.tags.Add (1, 58);
		this.tags.Add (2, 59);
		this.tags.Add (3, 57);
		this.tags.Add (4, 62);
		this.tags.Add (5, 61);
		this.tags.Add (6, 60);
		this.tags.Add (7, 63);
		this.tags.Add (8, 56);
		this.tags.Add (9, 64);
		this.minitags.Add (1, 68);
		this.minitags.Add (2, 21);
		this.minitags.Add (3, 66);
		this.minitags.Add (4, 65);
		this.minitags.Add (5, 69);
		this.minitags.Add (6, 70);
		this.minitags.Add (7, 11);
		this.minitags.Add (8, 67);
		this.minitags.Add (9, 71);
		this.minitags.Add (10, 81);
		this.size.Add (1, 2);
		this.size.Add (2, 32);
		this.size.Add (3, 12);
		this.minisize.Add (1, 19);
		this.minisize.Add (2, 33);
		this.minisize.Add (3, 15);
		this.tier.Add (1, 25);
		this.tier.Add (2, 27);
		this.tier.Add (3, 8);
		this.tier.Add (4, 79);
		this.minitier.Add (1, 14);
		this.minitier.Add (2, 22);
		this.minitier.Add (3, 23);
		this.minitier.Add (4, 78);
		this.criteria.Add (0, 35);
		this.criteria.Add (1, 3);
		this.criteria.Add (2, 30);
		this.criteria.Add (3, 1);
		this.criteria.Add (4, 7);
		this.minicriteria.Add (0, 10);
		this.minicriteria.Add (1, 16);
		this.minicriteria.Add (2, 28);
		this.minicriteria.Add (3, 6);
		this.minicriteria.Add (4, 20);
		this.stars.Add (1, 17);
		this.stars.Add (2, 5);
		this.ministars.Add (1, 13);
		this.ministars.Add (2, 37);
		this.ongleton.Add (1, 87);
		this.ongleton.Add (2, 88);
		this.ongleton.Add (3, 85);
		this.ongleton.Add (4, 93);
		this.ongleton.Add (5, 94);
		this.ongletoff.Add (1, 96);
		this.ongletoff.Add (2, 89);
		this.ongletoff.Add (3, 90);
		this.ongletoff.Add (4, 86);
		this.ongletoff.Add (5, 92);
		// Thumbnails are cleared with this array in LoadMap, so it must stay exactly 64 x 64 in
		// size.
		for (int i = 0; i < 4096; i++) {
			colors [i] = Color.clear;
		}
		// Default filters: all sizes, type index 0 only, all tiers, no tags, which SearchMaps
		// sends as CritSize=F, CritType=0, CritTier=F, CritTags=F.
		activeSearch = 1;
		for (int i = 0; i < 3; i++) {
			criteriaSize [i] = true;
		}
		this.criteriaType [0] = true;
		for (int i = 1; i < 2; i++) {
			criteriaType [i] = false;
		}
		for (int i = 0; i < 4; i++) {
			criteriaTier [i] = true;
		}
		for (int i = 0; i < 9; i++) {
			criteriaTags [i] = false;
		}
		// Finds the slot objects by name "Map1Holder", "Error1", "Loader1" and so on; map and
		// error holders start hidden, and loaders keep their scene state until SearchType shows
		// them.
		for (int i = 1; i <= 10; i++) {
			maps [i - 1] = GameObject.Find ("Map" + i + "Holder");
			maps [i - 1].SetActive (false);
			errors [i - 1] = GameObject.Find ("Error" + i);
			errors [i - 1].SetActive (false);
			loaders [i - 1] = GameObject.Find ("Loader" + i);
		}
		// Tab 1 starts in its UP state and the others in DOWN, the same layout SearchType(1) sets.
		this.Onglet1UP = GameObject.Find ("Search1UP");
		this.Onglet1DOWN = GameObject.Find ("Search1DOWN");
		this.Onglet2UP = GameObject.Find ("Search2UP");
		this.Onglet2DOWN = GameObject.Find ("Search2DOWN");
		this.Onglet3UP = GameObject.Find ("Search3UP");
		this.Onglet3DOWN = GameObject.Find ("Search3DOWN");
		this.Onglet4UP = GameObject.Find ("Search4UP");
		this.Onglet4DOWN = GameObject.Find ("Search4DOWN");
		this.Onglet5UP = GameObject.Find ("Search5UP");
		this.Onglet5DOWN = GameObject.Find ("Search5DOWN");
		this.previous = GameObject.Find ("PREVIOUS");
		this.previous.SetActive (false);
		this.UITags = GameObject.Find ("UITags");
		this.UITags.SetActive (false);
		this.Onglet1DOWN.SetActive (false);
		this.Onglet2UP.SetActive (false);
		this.Onglet3UP.SetActive (false);
		this.Onglet4UP.SetActive (false);
		this.Onglet5UP.SetActive (false);
		// Must run last, after every reference above is bound, because it selects a tab and starts
		// the first search.
		InitLoad ();
	}

	// Update is called once per frame
	void Update()
	{
		// GetButton stays true on every frame the key is held, so Cancel runs and the click plays
		// once per frame while it is down.
		if (Input.GetButton ("Cancel")) {
			AudioController.Play("SubClick");
			Cancel ();
		}
		// The flag is cleared before the search so it fires once; type 6 is the search run after
		// the specific-search form has been filled.
		if (SpecificSearchFilled) {
			SpecificSearchFilled = false;
			SearchType (6);
		}
	}

	private void ShowTags()
	{
		// Each call flips the panel: showing sets the slider target to -182 and activates it at
		// once, hiding sets -90 and deactivates it one second later, after the slide.
		this.tagShowed = !this.tagShowed;
		if (this.tagShowed) {
			SliderTags component = this.UITags.GetComponent<SliderTags> ();
			component.moveTo = -182f;
			this.UITags.SetActive (true);
		}
		if (!this.tagShowed) {
			SliderTags component2 = this.UITags.GetComponent<SliderTags> ();
			component2.moveTo = -90f;
			base.Invoke ("removeTags", 1f);
		}
	}

	private void removeTags()
	{
		this.UITags.SetActive (false);
	}

	private void SearchType(int onglet)
	{
		// Type 6 forces the gate open even if downloads of an earlier search are still pending, so
		// the submitted form always produces a search.
		if (onglet == 6) {
			endOfLoading = true;
		}
		if (!questionAsk & endOfLoading) {
			// Tab 5 opens a form instead of fetching results, so the result slots are left as they
			// are.
			if (onglet != 5) {
				for (int i = 0; i < 10; i++) {	
					this.loaders [i].SetActive (true);
					this.errors [i].SetActive (false);
					this.maps [i].SetActive (false);
				}
			}
			// Clears the preview so no details of the old results stay visible while the new ones
			// load; ChangeMain refills it once slot 0 arrives.
			this.toModifMTitle.text = string.Empty;
			this.toModifMTitle.Commit ();
			this.toModifMTitle2.text = string.Empty;
			this.toModifMTitle2.Commit ();
			this.toModifCreator.text = string.Empty;
			this.toModifCreator.Commit ();
			this.toModifNbrDownload.text = string.Empty;
			this.toModifNbrDownload.Commit ();
			this.toModiMapID.text = string.Empty;
			this.toModiMapID.Commit ();
			this.toModifDescription.text= string.Empty;
			this.toModifDescription.Commit ();
			this.toModifMTag1.spriteId = this.minitags [10];
			this.toModifMTag2.spriteId = this.minitags [10];
			for (int j = 0; j < 5; j++) {
				this.StarsHolder [j].spriteId = this.stars [2];
			}
			this.mainmap_shown = false;
			// Exactly one tab shows its UP object and the other four show DOWN; type 6 has no case
			// and leaves the tabs as they were.
			switch (onglet) {
			case 1:
				this.Onglet1DOWN.SetActive (false);
				this.Onglet2UP.SetActive (false);
				this.Onglet3UP.SetActive (false);
				this.Onglet4UP.SetActive (false);
				this.Onglet5UP.SetActive (false);
				this.Onglet1UP.SetActive (true);
				this.Onglet2DOWN.SetActive (true);
				this.Onglet3DOWN.SetActive (true);
				this.Onglet4DOWN.SetActive (true);
				this.Onglet5DOWN.SetActive (true);
				break;
			case 2:
				this.Onglet1UP.SetActive (false);
				this.Onglet2DOWN.SetActive (false);
				this.Onglet3UP.SetActive (false);
				this.Onglet4UP.SetActive (false);
				this.Onglet5UP.SetActive (false);
				this.Onglet1DOWN.SetActive (true);
				this.Onglet2UP.SetActive (true);
				this.Onglet3DOWN.SetActive (true);
				this.Onglet4DOWN.SetActive (true);
				this.Onglet5DOWN.SetActive (true);
				break;
			case 3:
				this.Onglet1UP.SetActive (false);
				this.Onglet2UP.SetActive (false);
				this.Onglet3DOWN.SetActive (false);
				this.Onglet4UP.SetActive (false);
				this.Onglet5UP.SetActive (false);
				this.Onglet1DOWN.SetActive (true);
				this.Onglet2DOWN.SetActive (true);
				this.Onglet3UP.SetActive (true);
				this.Onglet4DOWN.SetActive (true);
				this.Onglet5DOWN.SetActive (true);
				break;
			case 4:
				this.Onglet1UP.SetActive (false);
				this.Onglet2UP.SetActive (false);
				this.Onglet3UP.SetActive (false);
				this.Onglet4DOWN.SetActive (false);
				this.Onglet5UP.SetActive (false);
				this.Onglet1DOWN.SetActive (true);
				this.Onglet2DOWN.SetActive (true);
				this.Onglet3DOWN.SetActive (true);
				this.Onglet4UP.SetActive (true);
				this.Onglet5DOWN.SetActive (true);
				break;
			case 5:
				this.Onglet1UP.SetActive (false);
				this.Onglet2UP.SetActive (false);
				this.Onglet3UP.SetActive (false);
				this.Onglet4UP.SetActive (false);
				this.Onglet5DOWN.SetActive (false);
				this.Onglet1DOWN.SetActive (true);
				this.Onglet2DOWN.SetActive (true);
				this.Onglet3DOWN.SetActive (true);
				this.Onglet4DOWN.SetActive (true);
				this.Onglet5UP.SetActive (true);
				break;
			}
			AudioController.Play("Click");
			this.activeSearch = onglet;
			this.GoSearch (onglet);
		} else {
			AudioController.Play("NotGood");
		}
	}

	private void Cancel()
	{
		// Only raises the global reset flag; the code that reads it and leaves the menu lives
		// elsewhere.
		GlobalData.ResetSearchOnline = true;
	}

	private void ChoiceSize(int critere)
	{
		if (!questionAsk & endOfLoading) {
			// Toggles one size filter but never lets the last selected one go: with totalSize at
			// 1, deselecting is refused and the toggle button is forced back to pressed. Example:
			// only size 2 left, pressing it again keeps criteriaSize [1] true.
			if (this.criteriaSize [critere - 1]) {
				if (this.totalSize == 1) {
					AudioController.Play("NotGood");
					GameObject gameObject = GameObject.Find ("ChoiceSize" + critere);
					tk2dButtonToggle component = gameObject.GetComponent<tk2dButtonToggle> ();
					component.isPressed = true;
				} else {
					this.criteriaSize [critere - 1] = false;
					this.totalSize--;
				}
			} else {
				this.criteriaSize [critere - 1] = true;
				this.totalSize++;
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	/// <summary>
	/// Type filters act like radio buttons: only an unselected type reacts, the chosen button is
	/// drawn opaque and the other at half alpha, and the game's DUNGEON_MODE follows the choice.
	/// </summary>
	private void ChoiceType(int critere)
	{
		if (!questionAsk & endOfLoading) {
			if (!this.criteriaType [critere - 1]) {
				switch (critere) {
				case 1:
					this.typebutton1.color = Color.white;
					this.typebutton2.color = new Color(1,1,1,0.5f);
					this.criteriaType [0] = true;
					this.criteriaType [1] = false;
					this.SearchType (1);
					GlobalData.DUNGEON_MODE = 1;
					break;
				case 2:
					this.typebutton2.color = Color.white;
					this.typebutton1.color = new Color(1,1,1,0.5f);
					this.criteriaType [1] = true;
					this.criteriaType [0] = false;
					this.SearchType (1);
					GlobalData.DUNGEON_MODE = 2;
					break;
				}
				// For critere 1 or 2 SearchType has already started a search and cleared
				// endOfLoading, so this call returns at once; for other values no switch case runs
				// and this is the call that starts the search.
				this.GoSearch (1);
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	private void ChoiceTier(int critere)
	{
		if (!questionAsk & endOfLoading) {
			// Same rule as ChoiceSize: the last selected tier cannot be deselected and its toggle
			// is forced back to pressed.
			if (this.criteriaTier [critere - 1]) {
				if (this.totalTier == 1) {
					AudioController.Play("NotGood");
					GameObject gameObject = GameObject.Find ("ChoiceTier" + critere);
					tk2dButtonToggle component = gameObject.GetComponent<tk2dButtonToggle> ();
					component.isPressed = true;
				} else {
					this.criteriaTier [critere - 1] = false;
					this.totalTier--;
				}
			} else {
				this.criteriaTier [critere - 1] = true;
				this.totalTier++;
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	private void SelectTags(int critere)
	{
		if (!questionAsk & endOfLoading) {
			if (!this.criteriaTags [critere - 1]) {
				// At most two tags: a third pick is refused and its toggle is forced back to its
				// previous state.
				if (this.totalTagsPressed == 2) {
					AudioController.Play("NotGood");
					GameObject gameObject = GameObject.Find ("Tag" + critere);
					tk2dButtonToggleOff component = gameObject.GetComponent<tk2dButtonToggleOff> ();
					component.isPressed = true;
				} else {
					this.criteriaTags [critere - 1] = true;
					this.totalTagsPressed++;
					// The first pick fills Tag1 and the second fills Tag2, so CritTags lists them
					// in the order they were picked.
					if (this.totalTagsPressed == 2) {
						this.Tag2 = critere;
					}
					if (this.totalTagsPressed == 1) {
						this.Tag1 = critere;
					}
				}
			} else {
				this.criteriaTags [critere - 1] = false;
				this.totalTagsPressed--;
				// When the count drops to 1, Tag2 is cleared, and when it drops to 0, Tag1 is
				// cleared.
				if (this.totalTagsPressed == 1) {
					this.Tag2 = 0;
				}
				if (this.totalTagsPressed == 0) {
					this.Tag1 = 0;
				}
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	private void GoSearch(int searchType)
	{
		// Calls made while a search is still loading do nothing at all, not even a sound.
		if (endOfLoading) {
			lastSearchType = searchType;
			endOfLoading = false;
			// The specific-search form is created as a child of "EmptyQuestion3" at local (200, 0,
			// -3) and named so that DestroyMenu can find it; no request is sent here.
			if (searchType == 5) {
				GameObject emptyInfo = GameObject.Find ("EmptyQuestion3");
				GameObject go = (GameObject)Instantiate ((GameObject)Resources.Load ("Prefabs/Online/SpecificSearch"), emptyInfo.transform.position, base.transform.rotation);
				go.transform.parent = emptyInfo.transform;
				go.transform.localPosition = new Vector3 (200, 0, -3);
				go.name = "MenuSpecificSearch";

			} else {
				// The gate stays closed until SearchMaps or the last LoadMap sets endOfLoading
				// back to true.
				StartCoroutine (SearchMaps (searchType));
			}
		}
	}

	public IEnumerator SearchMaps(int type)
	{
		onLoad = 0;
		// The hash covers only MapName and the key, not the other query fields.
		string hash = GlobalData.Md5Sum(MapName + this.secretKey);
		string critSize = string.Empty;
		string critType = string.Empty;
		string critTier = string.Empty;
		string critTags = string.Empty;
		// Each criterion becomes the concatenated indices of its true flags; for example, sizes 1
		// and 3 selected give "02".
		for (int i = 0; i < 3; i++) {
			if (this.criteriaSize [i]) {
				critSize += i;
			}
		}
		for (int i = 0; i < 5; i++) {
			if (this.criteriaType [i]) {
				critType += i;
			}
		}
		for (int i = 0; i < 4; i++) {
			if (this.criteriaTier [i]) {
				critTier += i;
			}
		}
		// Tags are sent as numbers 1..9: Tag1 = 3 and Tag2 = 7 give "37", and no tag gives "F".
		if (Tag1 == 0) {
			critTags = "F";
		} else {
			critTags = string.Empty + Tag1;
			if (Tag2 != 0) {
				critTags += Tag2;
			}
		}
		// A full selection is sent as "F" instead of every digit.
		if (critSize == "012") {
			critSize = "F";
		}
		if (critType == "01234") {
			critType = "F";
		}
		if (critTier == "0123") {
			critTier = "F";
		}
		string listToSearch = string.Empty;
		// Type 4 sends the codes of recently played maps, each followed by "-", for example
		// "abc-def-".
		if (type == 4) {
			for (int i = 0; i < GlobalData.ListLastPlayed.Count; i++) {
				listToSearch = listToSearch + GlobalData.ListLastPlayed [i] + "-";
			}
		}
		// Page offset and every filter go into the query string; the text fields are URL-escaped,
		// while the criteria strings hold only digits or "F".
		string post_url = string.Concat (new object[]
			{
				this.publishURL,
				"SearchType=",
				type,
				"&ListToSearch=",
				listToSearch,
				"&MapName=",
				WWW.EscapeURL (MapName),
				"&MapCode=",
				WWW.EscapeURL (MapCode),
				"&MapCreator=",
				WWW.EscapeURL (MapCreator),
				"&StartPos=",
				this.startPos,
				"&CritSize=",
				critSize,
				"&CritType=",
				critType,
				"&CritTier=",
				critTier,
				"&CritTags=",
				critTags,
				"&hash=",
				hash
			});
		// The same query against the second endpoint is kept in GlobalData for use elsewhere; it
		// is built but not requested here.
		GlobalData.MAP_CRITERIARAND = string.Concat (new object[]{
			this.publishURL2,
			"SearchType=",
			type,
			"&ListToSearch=",
			listToSearch,
			"&MapName=",
			WWW.EscapeURL (MapName),
			"&MapCode=",
			WWW.EscapeURL (MapCode),
			"&MapCreator=",
			WWW.EscapeURL (MapCreator),
			"&StartPos=",
			this.startPos,
			"&CritSize=",
			critSize,
			"&CritType=",
			critType,
			"&CritTier=",
			critTier,
			"&CritTags=",
			critTags,
			"&hash=",
			hash});
		WWW hs_post = new WWW (post_url);
		// Waits for the whole reply before parsing it.
		yield return hs_post;
		string result = hs_post.text;
		Array.Resize<string> (ref this.indexValues, 0);
		this.indexValues = result.Split (chArray3);
		// The text after the last '|' is not a record, hence Length - 1; the count is capped at
		// ten slots. Example: "r1|r2|" splits into 3 parts, giving 2 results.
		int resultCount = Math.Min (this.indexValues.Length - 1, this.MapsCode.Length);
		onLoad = resultCount;
		for (int i = 0; i < resultCount; i++) {
			indexValues2 = this.indexValues [i].Split (chArray2);
			// A record needs 16 '/'-separated fields: the map code, five star vote counts, nine
			// tag vote counts and a download count. A shorter record marks the slot as an error
			// and counts as finished.
			if (this.indexValues2.Length < 16) {
				this.MapsError [i] = true;
				ShowSearchResults (i);
				onLoad--;
				continue;
			}
			this.MapsCode [i] = this.indexValues2 [0];
			// int.Parse throws on non-numeric fields, which would stop the coroutine midway.
			this.MapsStarsN [1] = int.Parse (this.indexValues2 [1]);
			this.MapsStarsN [2] = int.Parse (this.indexValues2 [2]);
			this.MapsStarsN [3] = int.Parse (this.indexValues2 [3]);
			this.MapsStarsN [4] = int.Parse (this.indexValues2 [4]);
			this.MapsStarsN [5] = int.Parse (this.indexValues2 [5]);
			this.MapsTag [1] = int.Parse (this.indexValues2 [6]);
			this.MapsTag [2] = int.Parse (this.indexValues2 [7]);
			this.MapsTag [3] = int.Parse (this.indexValues2 [8]);
			this.MapsTag [4] = int.Parse (this.indexValues2 [9]);
			this.MapsTag [5] = int.Parse (this.indexValues2 [10]);
			this.MapsTag [6] = int.Parse (this.indexValues2 [11]);
			this.MapsTag [7] = int.Parse (this.indexValues2 [12]);
			this.MapsTag [8] = int.Parse (this.indexValues2 [13]);
			this.MapsTag [9] = int.Parse (this.indexValues2 [14]);
			MapsNbrDownload [i] = int.Parse (this.indexValues2 [15]);
			// Starts the download of this slot's map file, named "map_" plus the escaped code; the
			// slot's display happens when it finishes.
			StartCoroutine (LoadMap ("map_" + WWW.EscapeURL (this.MapsCode [i]), i));
			// The rating is the star count with the most votes, and ties go to the lowest count.
			// Example: votes {0, 2, 5, 5, 1, 0} give 2 stars; no votes at all give index 0, so no
			// filled star.
			int maxStars = this.MapsStarsN.Max ();
			this.MapsStars [i] = Array.IndexOf (this.MapsStarsN, maxStars);
			// The top tag is the one with the most votes; it is then zeroed so that the second Max
			// finds the runner-up. If no tag has votes, or only one does, the remaining maximum is
			// 0, which IndexOf finds at index 0, so the tag shows as empty.
			int maxTag1 = this.MapsTag.Max ();
			this.MapsTag1 [i] = Array.IndexOf (this.MapsTag, maxTag1);
			this.MapsTag [this.MapsTag1 [i]] = 0;
			int maxTag2 = this.MapsTag.Max ();
			this.MapsTag2 [i] = Array.IndexOf (this.MapsTag, maxTag2);
		}
		// Hides the loaders of slots that got no record this time.
		for (int i = resultCount; i < 10; i++) {
			this.loaders [i].SetActive (false);
		}
		// Covers replies with no valid records, where no LoadMap will ever open the gate.
		if (onLoad == 0) {
			endOfLoading = true;
		}
	}

	private void PlaceThumbnail(int x, int y, Texture2D thumbshot, int size)
	{
		int num = 10;
		int num2 = 20;
		if (size == 2) {
			num = 10;
			num2 = 20;
		}
	}

	public IEnumerator LoadMap (string name, int numberSave)
	{
		string myURL = "http://www.dungeon-maps.example/paperdungeonsdatabase/ES2.php?webfilename=" + name + ".txt";
		ES2Web web = new ES2Web(myURL);                          
		yield return StartCoroutine(web.Download());            
		// A failed download marks the slot as an error and still lowers onLoad below, so one bad
		// map cannot hold the gate closed.
		if(web.isError) {                                         
			Debug.LogError(web.errorCode + ":" + web.error);
			this.MapsError [numberSave] = true;
			ShowSearchResults (numberSave);
			AudioController.Play("NotGood");
		}        
		else {                                                   
			this.MapsError [numberSave] = false;
			// The map is written to PlayerPrefs as "myOnlineMap" plus the slot number; AddToList
			// reloads it from there later.
			web.SaveToFile("myOnlineMap" + numberSave + ".txt?savelocation=playerprefs");
			GlobalData.dungeonLayersTXT = ES2.Load<string>("myOnlineMap" + numberSave + ".txt?savelocation=playerprefs&tag=map");
			// The conversion fills the shared LevelData arrays and the GlobalData map fields,
			// which all download coroutines share. There is no yield between this line and the
			// copies below, so another coroutine cannot overwrite them in between.
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			this.MapsName [numberSave] = GlobalData.DUNGEON_NAME;
			this.MapsDescription [numberSave] = GlobalData.DUNGEON_COMMENT;
			this.MapsCreator [numberSave] = GlobalData.DUNGEON_CREATOR;
			this.MapsSize [numberSave] = GlobalData.DUNGEON_SIZE;
			this.MapsTier [numberSave] = GlobalData.DUNGEON_ZONE;
			this.MapsType [numberSave] = GlobalData.MAP_TYPE;
			// Every map loaded here resets both zone fields to the map's own zone.
			GlobalData.DUNGEON_MINIZONE = GlobalData.DUNGEON_ZONE;
			GlobalData.DUNGEON_BASEZONE = GlobalData.DUNGEON_ZONE;
			// Saved under "OnlineMap" plus the slot number, the name LaunchSingleLevel loads by.
			SaveLevel.SaveLevelToPrefs ("OnlineMap" + numberSave);
			// The drawn area is centred on the 64 x 64 texture: size 1 covers 16 x 12 cells from
			// (24, 26), because 24 + 16 + 24 = 64 and 26 + 12 + 26 = 64. Size 2 covers 26 x 22
			// from (19, 21), and size 3 covers 36 x 32 from (14, 16).
			int thumbnailResolutionX = 16;
			int thumbnailResolutionY = 12;
			int startx = 24;
			int starty = 26;
			if (this.MapsSize [numberSave] == 2) {
				thumbnailResolutionX = 26;
				thumbnailResolutionY = 22;
				startx = 19;
				starty = 21;
			} else if (this.MapsSize [numberSave] == 3) {
				thumbnailResolutionX = 36;
				thumbnailResolutionY = 32;
				startx = 14;
				starty = 16;
			}
			// A fresh, fully transparent texture per slot; cells outside the drawn area stay
			// clear.
			this.thumbShot [numberSave] = new Texture2D (64, 64, TextureFormat.ARGB32, false);
			this.thumbShot [numberSave].SetPixels (this.colors);
			for (int i = startx; i < thumbnailResolutionX + startx; i++) {
				for (int j = starty; j < thumbnailResolutionY + starty; j++) {
					// Each cell's object string is split on '-': the first part is the kind, the
					// second an item number. A solid tile wins over any object on the cell.
					this.indexValues3 = LevelData.dataObjectsLayer [i - startx, j - starty].Split (chArray);
					if (LevelData.dataTilesLayer [i - startx, j - starty]) {
						this.thumbShot [numberSave].SetPixel (i, j, Color.grey);
					} else if (this.indexValues3 [0] == "ITEM" && this.indexValues3 [1] == "6") {
						this.thumbShot [numberSave].SetPixel (i, j, new Color (0.03f, 0.95f, 0.86f));
					} else if (this.indexValues3 [0] == "ITEM" && this.indexValues3 [1] == "7") {
						this.thumbShot [numberSave].SetPixel (i, j, new Color (0.84f, 0.63f, 0f));
					} else if (this.indexValues3 [0] == "MOB") {
						this.thumbShot [numberSave].SetPixel (i, j, new Color (0.84f, 0f, 0f));
					} else if (this.indexValues3 [0] == "ITEM") {
						this.thumbShot [numberSave].SetPixel (i, j, new Color (0.33f, 0.53f, 0.82f));
					} else if (this.indexValues3 [0] == "PLAYER") {
						this.thumbShot [numberSave].SetPixel (i, j, new Color (0f, 0.84f, 0.21f));
					} else {
						this.thumbShot [numberSave].SetPixel (i, j, Color.white);
					}
				}
			}
			this.thumbShot [numberSave].Apply ();
			AudioController.Play ("Toggle");
			ShowSearchResults (numberSave);
		}
		// Runs on both paths; the last slot to finish reopens the search gate.
		onLoad--;
		if (onLoad == 0) {
			endOfLoading = true;
		}
	}

	private void ShowSearchResults(int numberMap)
	{
		// Some maps can be shown before others, since each slot is handled as its own download
		// completes.
		this.loaders [numberMap].SetActive (false);
		if (this.MapsError [numberMap]) {
			this.errors [numberMap].SetActive (true);
			this.maps [numberMap].SetActive (false);
		} else {
			this.errors [numberMap].SetActive (false);
			this.maps [numberMap].SetActive (true);
			int num = numberMap + 1;
			GameObject gameObject = GameObject.Find ("MiniMap" + num);
			// Smaller map sizes get a larger scale, so the 64-pixel texture's drawn area fills
			// roughly the same space in every slot.
			if (this.MapsSize [numberMap] == 1) {
				gameObject.transform.localScale = new Vector3 (320f, 320f, 1f);
				gameObject.transform.localPosition = new Vector3 (-164f, -160f, -3f);
			} else if (this.MapsSize [numberMap] == 2) {
				gameObject.transform.localScale = new Vector3 (200f, 200f, 1f);
				gameObject.transform.localPosition = new Vector3 (-104f, -100f, -3f);
			} else if (this.MapsSize [numberMap] == 3) {
				gameObject.transform.localScale = new Vector3 (150f, 150f, 1f);
				gameObject.transform.localPosition = new Vector3 (-74f, -74f, -3f);
			}
			gameObject.renderer.material.mainTexture = this.thumbShot [numberMap];
			gameObject.renderer.material.mainTexture.filterMode = FilterMode.Point;
			gameObject.renderer.material.shader = this.shader1;
			tk2dSprite component = GameObject.Find ("Map" + num + "SizeSelected").GetComponent<tk2dSprite> ();
			tk2dSprite component2 = GameObject.Find ("Map" + num + "TypeSelected").GetComponent<tk2dSprite> ();
			tk2dSprite component3 = GameObject.Find ("Map" + num + "TierSelected").GetComponent<tk2dSprite> ();
			tk2dSprite component4 = GameObject.Find ("MiniTag1Map" + num).GetComponent<tk2dSprite> ();
			tk2dSprite component5 = GameObject.Find ("MiniTag2Map" + num).GetComponent<tk2dSprite> ();
			tk2dTextMesh component6 = GameObject.Find ("TextMap" + num).GetComponent<tk2dTextMesh> ();
			// Sizes, tiers and types outside the dictionary keys throw here.
			component.spriteId = this.minisize [this.MapsSize [numberMap]];
			component3.spriteId = this.minitier [this.MapsTier [numberMap]];
			component2.spriteId = this.minicriteria [this.MapsType [numberMap]];
			// Tag number 0 means no tag and uses the blank mini tag icon.
			if (this.MapsTag1 [numberMap] != 0) {
				component4.spriteId = this.minitags [this.MapsTag1 [numberMap]];
			} else if (this.MapsTag1 [numberMap] == 0) {
				component4.spriteId = this.minitags [10];
			}
			if (this.MapsTag2 [numberMap] != 0) {
				component5.spriteId = this.minitags [this.MapsTag2 [numberMap]];
			} else if (this.MapsTag2 [numberMap] == 0) {
				component5.spriteId = this.minitags [10];

			}
			component6.text = this.MapsName [numberMap];
			component6.Commit ();
			// Fills the first MapsStars icons of this slot's column and empties the rest up to
			// five.
			for (int i = 0; i < this.MapsStars [numberMap]; i++) {
				this.MiniStarsHolders [i, numberMap].spriteId = this.ministars [1];
			}
			for (int j = this.MapsStars [numberMap]; j < 5; j++) {
				this.MiniStarsHolders [j, numberMap].spriteId = this.ministars [2];
			}
			// The first result fills the large preview once per search; mainmap_shown, reset by
			// SearchType, stops later calls from overriding a preview the player picked.
			if (numberMap == 0 & !this.mainmap_shown) {
				this.ChangeMain (1);
			}
		}
	}

	private void ChangeMain(int numberMap)
	{
		if (!questionAsk) {
			// Takes a 1-based slot number, for example from a slot button, and stores the 0-based
			// index for launching or adding to a list.
			numberMap--;
			this.mapToLoad = numberMap;
			GameObject gameObject = GameObject.Find ("MiniMap");
			// Same size-to-scale scheme as the result slots, at preview scale.
			if (this.MapsSize [numberMap] == 1) {
				gameObject.transform.localScale = new Vector3 (700f, 700f, 1f);
				gameObject.transform.localPosition = new Vector3 (-260f, -270f, -4f);
			} else if (this.MapsSize [numberMap] == 2) {
				gameObject.transform.localScale = new Vector3 (420f, 420f, 1f);
				gameObject.transform.localPosition = new Vector3 (-120f, -130f, -4f);
			} else if (this.MapsSize [numberMap] == 3) {
				gameObject.transform.localScale = new Vector3 (320f, 320f, 1f);
				gameObject.transform.localPosition = new Vector3 (-70f, -81f, -4f);
			}
			gameObject.renderer.material.mainTexture = this.thumbShot [numberMap];
			gameObject.renderer.material.mainTexture.filterMode = FilterMode.Point;
			gameObject.renderer.material.shader = this.shader1;
			this.mainmap_shown = true;
			// The preview uses the full-size icon dictionaries, except for the blank tag, which
			// reuses the mini blank icon.
			this.toModifMSize.spriteId = this.size [this.MapsSize [numberMap]];
			this.toModifMTier.spriteId = this.tier [this.MapsTier [numberMap]];
			this.toModifMType.spriteId = this.criteria [this.MapsType [numberMap]];
			if (this.MapsTag1 [numberMap] != 0) {
				this.toModifMTag1.spriteId = this.tags [this.MapsTag1 [numberMap]];
			} else if (this.MapsTag1 [numberMap] == 0) {
				this.toModifMTag1.spriteId = this.minitags [10];
			}
			if (this.MapsTag2 [numberMap] != 0) {
				this.toModifMTag2.spriteId = this.tags [this.MapsTag2 [numberMap]];
			} else if (this.MapsTag2 [numberMap] == 0) {
				this.toModifMTag2.spriteId = this.minitags [10];
			}
			this.toModifMTitle.text = this.MapsName [numberMap];
			this.toModifMTitle.Commit ();
			this.toModifMTitle2.text = this.MapsName [numberMap];
			this.toModifMTitle2.Commit ();
			this.toModifCreator.text = this.MapsCreator [numberMap];
			this.toModifCreator.Commit ();
			this.toModifDescription.text = this.MapsDescription [numberMap];
			this.toModifDescription.Commit ();
			this.toModifNbrDownload.text = string.Empty + MapsNbrDownload [numberMap];
			this.toModifNbrDownload.Commit ();
			this.toModiMapID.text = string.Empty + MapsCode [numberMap];
			this.toModiMapID.Commit ();
			// Sets the global map code used by AddToList and by the launched level.
			GlobalData.MAP_CODE = this.MapsCode [numberMap];
			for (int i = 0; i < this.MapsStars[numberMap]; i++) {
				this.StarsHolder [i].spriteId = this.stars [1];
			}
			for (int i = this.MapsStars [numberMap]; i < 5; i++) {
				this.StarsHolder [i].spriteId = this.stars [2];
			}
		}
	}

	private void ShowNext()
	{
		this.startPos += 10;
		this.previous.SetActive (true);
		this.SearchType (this.lastSearchType);
	}

	private void ShowPrevious()
	{
		this.startPos -= 10;
		if (this.startPos == 0) {
			this.previous.SetActive (false);
		}
		this.SearchType (this.lastSearchType);
	}

	private void LaunchSingleLevel()
	{
		// Maps the stored map type 0..5 to a game state; any other value leaves GameState as it
		// was.
		switch (this.MapsType [this.mapToLoad]) {
		case 0:
			GlobalData.GameState = "PUZZLE";
			break;
		case 1:
			GlobalData.GameState = "RPG";
			break;
		case 2:
			GlobalData.GameState = "ROGUE"; 
			break;
		case 3:
			GlobalData.GameState = "COOP";
			break;
		case 4:
			GlobalData.GameState = "VERSUS";
			break;
		case 5:
			GlobalData.GameState = "DMASTER";
			break;
		}
		bool flag = false;
		// Adds the code only if it is not already in the history, which keeps at most ten entries:
		// reaching 11 drops the oldest one. Search type 4 sends this list.
		for (int i = 0; i < GlobalData.ListLastPlayed.Count; i++) {
			if (GlobalData.ListLastPlayed [i] == this.MapsCode [this.mapToLoad]) {
				flag = true;
			}
		}
		if (!flag) {
			GlobalData.ListLastPlayed.Add (this.MapsCode [this.mapToLoad]);
		}
		if (GlobalData.ListLastPlayed.Count == 11) {
			GlobalData.ListLastPlayed.RemoveAt (0);
		}
		// Loads back the copy LoadMap saved under this slot's name.
		GlobalData.levelToLoad = "OnlineMap" + this.mapToLoad;
		GlobalData.GameMode = "ONLINELEVELS";
		GlobalData.DUNGEON_CREATOR = MapsCreator[this.mapToLoad];
		SaveLevel.SavePlayerPrefs ();
		GlobalData.MAP_CODE = this.MapsCode [this.mapToLoad];
		LoadLevelo.LoadGameLevelToPrefs (GlobalData.levelToLoad);
		LevelData.ConvertStringToLevelArrays (GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		GlobalData.MAP_STARS = this.MapsStars [this.mapToLoad];
		GlobalData.NextRandomLoaded = true;
		GlobalData.TagTotal1 = this.MapsTag1 [this.mapToLoad];
		GlobalData.TagTotal2 = this.MapsTag2 [this.mapToLoad];
		// Only these states load a scene; PUZZLE and RPG show the loading overlay and switch one
		// second later through Invoke.
		if (GlobalData.GameState == "INTRO") {
			Application.LoadLevel ("Intro");
		} else if (GlobalData.GameState == "PUZZLE") {
			this.loading.SetActive(true);
			base.Invoke ("LoadPuzzle", 1f);
		} else if (GlobalData.GameState == "RPG") {
			this.loading.SetActive(true);
			base.Invoke ("LoadRPG", 1f);
		} else if (GlobalData.GameState == "EDITOR") {
			Application.LoadLevel ("Editor");
		}
	}

	private void LoadPuzzle()
	{
		// Sets the dungeon mode the board scene expects before loading it.
		GlobalData.DUNGEON_MODE = 1; 
		Application.LoadLevel ("DungeonBoard");
	}

	private void LoadRPG()
	{
		GlobalData.DUNGEON_MODE = 2;
		Application.LoadLevel ("DungeonBoardRPG");
	}

	public static void DestroyMenu()
	{
		// Static, so the specific-search form can close itself; clearing questionAsk unlocks the
		// menu's guarded input.
		Destroy (GameObject.Find ("MenuSpecificSearch"));
		questionAsk = false;
	}

	private void ShowTheList(int type)
	{
		// The lists must hold no more than ten entries, one per row object; AddToList keeps that
		// limit.
		for (int i = 0; i < GlobalData.ListName[type].Count; i++) {
			listelements [i].SetActive (true);
			listname [i].text = GlobalData.ListName [type][i];
			listname [i].Commit ();
			listmaps [i].renderer.material.mainTexture = GlobalData.ListTexture [type][i];
			listmaps [i].renderer.material.mainTexture.filterMode = FilterMode.Point;
			listmaps [i].renderer.material.shader = this.shader1;
			// Scale and offset per map size, the same scheme as the result slots.
			switch (GlobalData.ListSize [type][i]) {
			case 1:
				listmaps [i].transform.localPosition = new Vector3 (-105, -110, 0);
				listmaps [i].transform.localScale = new Vector3 (220, 220, 1);
				break;
			case 2:
				listmaps [i].transform.localPosition = new Vector3 (-60, -65, 0);
				listmaps [i].transform.localScale = new Vector3 (130, 130, 1);
				break;
			case 3:
				listmaps [i].transform.localPosition = new Vector3 (-41, -45, 0);
				listmaps [i].transform.localScale = new Vector3 (90, 90, 1);
				break;
			}
			listtier [i].spriteId = minitier [GlobalData.ListTier[type][i]];
			listsize [i].spriteId = minisize [GlobalData.ListSize[type][i]];
			downList [i].SetActive (true);

		}
		// The last row's down arrow is hidden, because DownList cannot move the final entry
		// further down.
		if (GlobalData.ListName [type].Count > 0) {
			downList [GlobalData.ListName [type].Count - 1].SetActive (false);
		}
		for (int i = GlobalData.ListName[type].Count; i < 10; i++) {
			listelements [i].SetActive (false);
		}
	}

	private void OngletList(int cat)
	{
		// Switches the previous tab sprite to its off image and the new one to on, then shows that
		// category's list.
		this.onglets [oldcat - 1].spriteId = this.ongletoff [oldcat];
		this.onglets [cat - 1].spriteId = this.ongleton [cat];
		this.oldcat = cat;
		this.ShowTheList (cat - 1);
	}

	private void AddToList()
	{
		// Adds only while the list has fewer than ten entries and the current dungeon mode matches
		// the open tab number.
		if (GlobalData.ListName [oldcat - 1].Count < 10 & GlobalData.DUNGEON_MODE == oldcat) {
			// Reloads the previewed slot's map text to get its name, size and zone from the
			// conversion.
			GlobalData.dungeonLayersTXT = ES2.Load<string>("myOnlineMap" + this.mapToLoad + ".txt?savelocation=playerprefs&tag=map");
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			// All six lists get one entry each, in the same order; the other list methods rely on
			// matching indices across them.
			GlobalData.ListName [oldcat - 1].Add (GlobalData.DUNGEON_NAME);
			GlobalData.ListSize [oldcat - 1].Add (GlobalData.DUNGEON_SIZE);
			GlobalData.ListTier [oldcat - 1].Add (GlobalData.DUNGEON_ZONE);
			GlobalData.ListCode [oldcat - 1].Add (GlobalData.MAP_CODE);
			GlobalData.ListTexture [oldcat - 1].Add (this.thumbShot [this.mapToLoad]);
			GlobalData.ListDungeonTXT[oldcat - 1].Add (GlobalData.dungeonLayersTXT);
			this.ShowTheList (oldcat - 1);
			SaveLevel.SavePlayerPrefs ();
		} else {
			AudioController.Play("NotGood");
		}
	}

	private void DestroyList(int destroy)
	{
		// Takes a 1-based row and removes that index from all six parallel lists.
		GlobalData.ListName [oldcat - 1].RemoveAt (destroy - 1);
		GlobalData.ListSize [oldcat - 1].RemoveAt (destroy - 1);
		GlobalData.ListTier [oldcat - 1].RemoveAt (destroy - 1);
		GlobalData.ListCode [oldcat - 1].RemoveAt (destroy - 1);
		GlobalData.ListTexture [oldcat - 1].RemoveAt (destroy - 1);
		GlobalData.ListDungeonTXT [oldcat - 1].RemoveAt (destroy - 1);
		this.ShowTheList (oldcat - 1);
	}

	private void DownList(int index)
	{
		// Moves the 1-based row down one place: a copy is inserted two places ahead, then the
		// original is removed. Example: [A, B, C], row 1 gives insert at 2 -> [A, B, A, C], remove
		// at 0 -> [B, A, C].
		index--;
		GlobalData.ListName [oldcat - 1].Insert (index + 2, GlobalData.ListName [oldcat - 1] [index]);
		GlobalData.ListName [oldcat - 1].RemoveAt (index);
		GlobalData.ListSize [oldcat - 1].Insert (index + 2, GlobalData.ListSize [oldcat - 1] [index]);
		GlobalData.ListSize [oldcat - 1].RemoveAt (index);
		GlobalData.ListTier [oldcat - 1].Insert (index + 2, GlobalData.ListTier [oldcat - 1] [index]);
		GlobalData.ListTier [oldcat - 1].RemoveAt (index);
		GlobalData.ListCode [oldcat - 1].Insert (index + 2, GlobalData.ListCode [oldcat - 1] [index]);
		GlobalData.ListCode [oldcat - 1].RemoveAt (index);
		GlobalData.ListTexture [oldcat - 1].Insert (index + 2, GlobalData.ListTexture [oldcat - 1] [index]);
		GlobalData.ListTexture [oldcat - 1].RemoveAt (index);
		GlobalData.ListDungeonTXT [oldcat - 1].Insert (index + 2, GlobalData.ListDungeonTXT [oldcat - 1] [index]);
		GlobalData.ListDungeonTXT [oldcat - 1].RemoveAt (index);
		this.ShowTheList (oldcat - 1);
	}

	private void UpList(int index)
	{
		// Moves the 1-based row up one place: a copy is inserted one place before it, then the
		// original, now shifted one place on, is removed. Example: [A, B, C], row 2 gives insert
		// at 0 -> [B, A, B, C], remove at 2 -> [B, A, C]. Row 1 would insert at -1 and throw.
		index--;
		GlobalData.ListName [oldcat - 1].Insert (index - 1, GlobalData.ListName [oldcat - 1] [index]);
		GlobalData.ListName [oldcat - 1].RemoveAt (index + 1);
		GlobalData.ListSize [oldcat - 1].Insert (index - 1, GlobalData.ListSize [oldcat - 1] [index]);
		GlobalData.ListSize [oldcat - 1].RemoveAt (index + 1);
		GlobalData.ListTier [oldcat - 1].Insert (index - 1, GlobalData.ListTier [oldcat - 1] [index]);
		GlobalData.ListTier [oldcat - 1].RemoveAt (index + 1);
		GlobalData.ListCode [oldcat - 1].Insert (index - 1, GlobalData.ListCode [oldcat - 1] [index]);
		GlobalData.ListCode [oldcat - 1].RemoveAt (index + 1);
		GlobalData.ListTexture [oldcat - 1].Insert (index - 1, GlobalData.ListTexture [oldcat - 1] [index]);
		GlobalData.ListTexture [oldcat - 1].RemoveAt (index + 1);
		GlobalData.ListDungeonTXT [oldcat - 1].Insert (index - 1, GlobalData.ListDungeonTXT [oldcat - 1] [index]);
		GlobalData.ListDungeonTXT [oldcat - 1].RemoveAt (index + 1);
		this.ShowTheList (oldcat - 1);
	}

	private void PlayMyList()
	{
		// Starts the playlist at its first entry; an empty list only plays the refusal sound.
		if (GlobalData.ListName [oldcat - 1].Count > 0) {
			GlobalData.ListLevelToLoad = 0;
			GlobalData.GameMode = "LISTLEVELS";
			GlobalData.NextRandomLoaded = true;
			// Each tab sets its own game state, dungeon mode and scene; tabs 1 and 2 switch after
			// the one-second Invoke, while tabs 3 to 5 load their scene at once.
			switch (oldcat) {
			case 1:
				GlobalData.GameState = "PUZZLE";
				GlobalData.DUNGEON_MODE = 1;
				GlobalData.MAP_CODE = GlobalData.ListCode[0] [GlobalData.ListLevelToLoad];
				GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT [0] [GlobalData.ListLevelToLoad];
				LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
				this.loading.SetActive(true);
				base.Invoke ("LoadPuzzle", 1f);
				break;
			case 2:
				GlobalData.GameState = "RPG";
				GlobalData.DUNGEON_MODE = 2;
				GlobalData.MAP_CODE = GlobalData.ListCode[1] [GlobalData.ListLevelToLoad];
				GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT [1] [GlobalData.ListLevelToLoad];
				LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
				this.loading.SetActive(true);
				base.Invoke ("LoadRPG", 1f);
				break;
			case 3:
				GlobalData.GameState = "COOP";
				GlobalData.DUNGEON_MODE = 4;
				GlobalData.MAP_CODE = GlobalData.ListCode[2] [GlobalData.ListLevelToLoad];
				GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT [2] [GlobalData.ListLevelToLoad];
				LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
				this.loading.SetActive(true);
				Application.LoadLevel ("DungeonBoardCOOP");
				break;
			case 4:
				GlobalData.GameState = "PVP";
				GlobalData.DUNGEON_MODE = 5;
				GlobalData.MAP_CODE = GlobalData.ListCode[3] [GlobalData.ListLevelToLoad];
				GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT [3] [GlobalData.ListLevelToLoad];
				LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
				this.loading.SetActive(true);
				Application.LoadLevel ("DungeonBoardPVP");
				break;
			case 5:
				GlobalData.GameState = "DMASTER";
				GlobalData.DUNGEON_MODE = 6;
				GlobalData.MAP_CODE = GlobalData.ListCode[4] [GlobalData.ListLevelToLoad];
				GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT [4] [GlobalData.ListLevelToLoad];
				LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
				this.loading.SetActive(true);
				Application.LoadLevel ("DungeonBoardDMASTER");
				break;
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	private void InitLoad()
	{
		// Modes 2 and 3 share tab 2; modes 3 to 6 pass a type with no ChoiceType case, so there
		// GoSearch starts the search.
		if (GlobalData.DUNGEON_MODE == 1) {
			this.OngletList (1);
			this.ChoiceType (1);
		} else if (GlobalData.DUNGEON_MODE == 2 | GlobalData.DUNGEON_MODE == 3) {
			this.OngletList (2);
			this.ChoiceType (2);
		} else if (GlobalData.DUNGEON_MODE == 4) {
			this.OngletList (3);
			this.ChoiceType (3);
		} else if (GlobalData.DUNGEON_MODE == 5) {
			this.OngletList (4);
			this.ChoiceType (4);
		} else if (GlobalData.DUNGEON_MODE == 6) {
			this.OngletList (5);
			this.ChoiceType (5);
		}
		// Ensures a first search whatever the mode; if ChoiceType already started one, the closed
		// gate makes this call do nothing.
		this.GoSearch (1);
	}
}
