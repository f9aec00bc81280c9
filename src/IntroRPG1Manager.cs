/*
 * Runs an intro scene: Start shows a first text animation, schedules two later steps, picks a
 * background texture by the VOID flag and applies saved audio volumes, while Update returns to the
 * Intro scene when Cancel is held. GoLevel records the chosen level in GlobalData and clears the
 * RPG save-point flags. Only in RPG state does it go on to turn the level text into LevelData
 * layers and load the dungeon scene.
 */
using UnityEngine;

public class IntroRPG1Manager : MonoBehaviour {

	public GameObject myLoading;
	public GameObject fond;
	public GameObject fondNoir;
	public Texture2D[] fondTexture = new Texture2D[2];
	private int voidNum = 1;
	public GameObject[] anim = new GameObject [3];
	public tk2dSprite[] introSprite = new tk2dSprite [9];
	public tk2dTextMesh[] introTxt = new tk2dTextMesh [10];
	public float ecartAnim = 4; 
	public float fadeSpeed = 0.3f;

	void Start () {
		Anim1();
		// With the default ecartAnim of 4, Anim2 fires at 16 seconds and Anim3 at 32.
		Invoke("Anim2", ecartAnim*4);
		Invoke("Anim3", ecartAnim*8);

		Screen.showCursor = false;
		
		AudioController.PlayMusic("MusicSelect");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

		if(GlobalData.VOID)
		{
			voidNum = 2;
			fond.renderer.material.mainTexture = fondTexture[1];
			// Point filtering keeps the background's pixels sharp when scaled.
			fond.renderer.material.mainTexture.filterMode = FilterMode.Point;
		}
		else
		{
			voidNum = 1;
			fond.renderer.material.mainTexture = fondTexture[0];
			fond.renderer.material.mainTexture.filterMode = FilterMode.Point;
		}
		
	}

	void Update () {
		if(Input.GetButton("Cancel"))
		{
			Back();
		}
	}

	void GoLevel(int lvlnumber)
	{
		myLoading.SetActive(true);
		GlobalData.lastLevelLoad[0] = lvlnumber;
		GlobalData.levelToLoad = "Level "+ lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		
		GlobalData.ReloadSavePointRPG = false;
		GlobalData.ExistSavePointRPG = false;
		
		if(GlobalData.GameState == "RPG")
		{	
			LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, 
		                                     LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			Application.LoadLevel("DungeonBoardRPG");
		}
	}

	void Anim1()
	{
		// Shakes the first intro text's position for 0.3 seconds, with a shake magnitude of 50 on
		// x and 20 on y.
		Go.to(introTxt[0],0.3f, new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position));
	}

	void Anim2()
	{

	}

	void Anim3()
	{

	}

	void Swoosh()
	{
		AudioController.Play("Swoosh");
	}

	void DemonMusic()
	{	
		AudioController.PlayMusic("DemonMusic");
	}
	void Back()
	{
		Application.LoadLevel("Intro");
	}
}
