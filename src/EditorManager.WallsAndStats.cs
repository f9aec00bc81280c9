/*
 * Builds and refreshes parts of the level editor's scene from shared level data. Wall prefabs are
 * chosen from a 2x2 pattern of special-tile values, and level numbers are split into up to three
 * digit sprites for the mob panel, mob icons and the player badge. The code also swaps the chosen
 * pencil or eraser into the first menu slot, moves the camera while blocking input through
 * cantHitKey, toggles random tags on placed objects, and switches between the base, dragon and
 * demon modes by rebuilding tiles and objects. These methods share state through LevelData and
 * GlobalData and through fields such as realLevelSelected, baseLevelSelected, menuPencil,
 * menuEraser and script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public partial class EditorManager : MonoBehaviour
{
	/// <summary>
	/// Places one wall piece for the cell (x,y) by comparing the four special-tile values at (x,y),
	/// (x+1,y), (x,y+1) and (x+1,y+1) with valueWall. Because of this, x+1 and y+1 must also be
	/// valid indices of dataSpecialTilesLayer. Each wall type owns a block of 15 consecutive
	/// prefabs, and the corner pattern picks the offset within that block. The new object is stored
	/// in tilesLayer[x,y], replacing whatever reference was there before.
	/// </summary>
	void DrawWalls(int x, int y, int valueWall){
		
		// Type 1 uses prefabs 15–29, type 2 uses 30–44 and type 3 uses 45–59. Any other valueWall
		// keeps base 15 and no offset, but neighbours are still compared against that value.
		int spriteNum=15;
		int deltaPos=0;
		int deltaPos2=0;

		bool top_left=true;
		bool top_right=true;
		bool bottom_left=true;
		bool bottom_right=true;

		if (valueWall == 1) {
			spriteNum=15;
		}else if (valueWall == 2) {
			spriteNum=30;
			deltaPos=2;
			deltaPos2=-2;

		}else if (valueWall == 3) {
			spriteNum=45;
			deltaPos=4;
			deltaPos2=-4;
		}

		// The top-left corner is the cell itself. When it matches, the objects layer records
		// "WALL-<type>-0-0" for types 1 and 2; type 3 leaves the objects layer untouched.
		if (LevelData.dataSpecialTilesLayer[x,y] == valueWall) {
			top_left=true;
			if(valueWall!=3)LevelData.dataObjectsLayer[x,y]="WALL-"+valueWall+"-0-0";
		}else {
			top_left=false;
		}

		if(LevelData.dataSpecialTilesLayer[x+1,y] == valueWall) {
			top_right=true;
		}else {
			top_right=false;
		}

		if(LevelData.dataSpecialTilesLayer[x,y+1] == valueWall) {
			bottom_left=true;
		}else {
			bottom_left=false;
		}

		if(LevelData.dataSpecialTilesLayer[x+1,y+1] == valueWall) {
			bottom_right=true;
		}else {
			bottom_right=false;
		}

		// Each of the 15 non-empty true/false combinations of (top_left, top_right, bottom_left,
		// bottom_right) maps to exactly one offset. For example, (true, true, false, false) gives
		// offset 11, which is prefab 41 for type 2. When all four are false, no branch matches and
		// nothing is created.
		if ((top_left == true) && (top_right == false) && (bottom_left == true) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+4], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			// The cell centre is x*64+32 plus the type's shift; for x=3, y=5, type 2 the position
			// is (226, 350). Type 3 always uses depth 99, while the others take their depth from
			// calcZ1(x,y).
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == true) && (bottom_left == true) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+5], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == true) && (bottom_left == false) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+6], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == true) && (bottom_left == true) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+7], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == false) && (bottom_left == true) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+2], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == false) && (bottom_left == false) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+1], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == true) && (bottom_left == false) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == false) && (bottom_left == false) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+3], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == false) && (bottom_left == true) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+8], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == false) && (bottom_left == true) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+9], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == true) && (bottom_left == false) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+10], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == true) && (bottom_left == false) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+11], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == false) && (top_right == true) && (bottom_left == true) && (bottom_right == false)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+13], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == false) && (bottom_left == false) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+12], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}else if ((top_left == true) && (top_right == true) && (bottom_left == true) && (bottom_right == true)) {
			tilesLayer[x,y] = Instantiate(LevelData.levelPrefabs[spriteNum+14], base.transform.position, base.transform.rotation) as GameObject;
			tilesLayer[x,y].name="wall"+valueWall+"_"+x+"_"+y;
			if(valueWall==3)tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,99);
			else tilesLayer[x,y].transform.position=new Vector3(x*64+32+deltaPos,y*64+32+deltaPos2,GlobalData.calcZ1(x,y));
			tilesLayer[x,y].tag="tile";
		}
		
	}
	
	/// <summary>
	/// Refreshes the mob panel for the selected mob type. It writes the HP, ATT and DEF texts, the
	/// drain or poison texts for mob types 2 and 4, and the three-digit level display, then calls
	/// testMobsColor. Each text mesh needs Commit after its text changes so the new text is shown.
	/// </summary>
	public void UpdateMobStats(){
        GameObject currentMobHP=GameObject.Find ("MobCurrentHP");
        GameObject currentMobATT=GameObject.Find ("MobCurrentATT");
        GameObject currentMobDEF=GameObject.Find ("MobCurrentDEF");
        int monstre=mobSelected;
        int modifo=baseLevelSelected-1;
        diviseur=1;

		// Drain damage is halved unless GlobalData.VOID is set or DUNGEON_MODE is 1.
		if(!GlobalData.VOID && GlobalData.DUNGEON_MODE!=1)diviseur=2;

		if(mobSelected==2){
            GameObject drainLife=GameObject.Find ("DrainLife");
            // The value is rounded after division, so realLevelSelected 25 with a divisor of 2
            // gives round(15.0) and shows "-15".
            drainLife.GetComponent<tk2dTextMesh>().text="-"+Mathf.RoundToInt(realLevelSelected*1.2f/diviseur);
            drainLife.GetComponent<tk2dTextMesh>().Commit();
		}

		if(mobSelected==4){
            GameObject drainLife = GameObject.Find("PoisonEfect");
			// The poison table index adds three entries per dungeon zone past the first to
			// rapportLevel of the base level, then subtracts one. With zone 1 it is
			// rapportLevel[base]-1, so rapportLevel must be at least 1 there.
			drainLife.GetComponent<tk2dTextMesh>().text="-"+LevelData.DamagePoison[LevelData.rapportLevel[baseLevelSelected]+3*(GlobalData.DUNGEON_ZONE-1)-1];
			drainLife.GetComponent<tk2dTextMesh>().Commit();
		}
        
        // The stat tables are indexed by mob type and baseLevelSelected-1, so baseLevelSelected is
        // 1-based and must be at least 1.
        currentMobHP.GetComponent<tk2dTextMesh>().text=""+LevelData.mobHP[monstre,modifo];
        currentMobHP.GetComponent<tk2dTextMesh>().Commit();

        currentMobATT.GetComponent<tk2dTextMesh>().text=""+LevelData.mobATT[monstre,modifo];
        currentMobATT.GetComponent<tk2dTextMesh>().Commit();

        currentMobDEF.GetComponent<tk2dTextMesh>().text=""+LevelData.mobDEF[monstre,modifo];
        currentMobDEF.GetComponent<tk2dTextMesh>().Commit();

		GameObject myNum1 = GameObject.Find ("LevelNum1");
		GameObject myNum2 = GameObject.Find ("LevelNum2");
		GameObject myNum3 = GameObject.Find ("LevelNum3");
		
		// For 125 these give units 5, tens 2 and hundreds 1. A level of 1000 or more would show
		// only its last three digits.
		int unite = realLevelSelected % 10;
		int dizaine = (realLevelSelected/10) % 10;
		int centaine = (realLevelSelected/100) % 10;
		
		// LevelNum1 always holds the leading digit and moves right as digits are dropped: x is 10
		// for three digits, 16 for two and 24 for one. This keeps the number roughly centred.
		if (realLevelSelected >= 100) {
			myNum3.GetComponent<tk2dSprite>().spriteId=numiRedNumbers[unite];
			myNum2.GetComponent<tk2dSprite>().spriteId=numiRedNumbers[dizaine];
			myNum1.GetComponent<tk2dSprite>().spriteId=numiRedNumbers[centaine];
			myNum1.transform.localPosition = new Vector3(10,-24,-2);
		}else if (realLevelSelected >= 10) {
			myNum2.GetComponent<tk2dSprite>().spriteId=numiRedNumbers[unite];
			myNum1.GetComponent<tk2dSprite>().spriteId=numiRedNumbers[dizaine];
			myNum1.transform.localPosition = new Vector3(16,-24,-2);
			// Digit slots that are not needed are set to sprite 52 rather than disabled.
			myNum3.GetComponent<tk2dSprite>().spriteId=52;
		}else {
			myNum1.GetComponent<tk2dSprite>().spriteId=numiRedNumbers[unite];
			myNum1.transform.localPosition = new Vector3(24,-24,-2);
			myNum2.GetComponent<tk2dSprite>().spriteId=52;
			myNum3.GetComponent<tk2dSprite>().spriteId=52;
		}
		testMobsColor();
	}

	/// <summary>
	/// Writes a red level number onto a mob icon using the same three-digit layout as
	/// UpdateMobStats. Slots 1, 2 and 3 of the icon's tk2dSprite children hold hundreds, tens and
	/// units, with slot 1 shifted right for shorter numbers. The icon must therefore have at least
	/// four tk2dSprite components in its hierarchy.
	/// </summary>
	private void UpdateRedNumbers(GameObject myMob, int levelouse, int typeMob){
		
		// The shared field script is overwritten here, so it only holds the components of the most
		// recent icon passed to this method or to UpdateGreenNumbers.
		script = myMob.GetComponentsInChildren<tk2dSprite>();
		
		int unite = levelouse % 10;
		int dizaine = (levelouse/10) % 10;
		int centaine = (levelouse/100) % 10;

		if (levelouse >= 100) {
			script[3].GetComponent<tk2dSprite>().spriteId=numiRedNumbers[unite];
			script[2].GetComponent<tk2dSprite>().spriteId=numiRedNumbers[dizaine];
			script[1].GetComponent<tk2dSprite>().spriteId=numiRedNumbers[centaine];
			script[1].transform.localPosition = new Vector3(4,-16,-5);
		}else if (levelouse >= 10) {
			script[2].GetComponent<tk2dSprite>().spriteId=numiRedNumbers[unite];
			script[1].GetComponent<tk2dSprite>().spriteId=numiRedNumbers[dizaine];
			script[1].transform.localPosition = new Vector3(10,-16,-5);
			script[3].GetComponent<tk2dSprite>().spriteId=52;
		}else {
			script[1].GetComponent<tk2dSprite>().spriteId=numiRedNumbers[unite];
			script[1].transform.localPosition = new Vector3(16,-16,-5);
			script[2].GetComponent<tk2dSprite>().spriteId=52;
			script[3].GetComponent<tk2dSprite>().spriteId=52;
		}
	}
	
	/// <summary>
	/// Writes the zone's first level in green onto a mob icon, using sprite slots 3, 5 and 6, so
	/// the icon needs at least seven tk2dSprite components.
	/// </summary>
	private void UpdateGreenNumbers(GameObject myMob){

		// Each zone spans 20 levels, so zone 3 starts at (3-1)*20+1 = 41.
		int levelouse=(GlobalData.DUNGEON_ZONE-1)*20+1;
		
		script = myMob.GetComponentsInChildren<tk2dSprite>();
		
		int unite = levelouse % 10;
		int dizaine = (levelouse/10) % 10;
		int centaine = (levelouse/100) % 10;
		
		// Slot 3 always carries the leading digit. It sits at x -10 when there are three digits
		// and at x 3 when there are two; in the one-digit case its position is left as it was.
		if (levelouse >= 100) {
			script[6].GetComponent<tk2dSprite>().spriteId=numiGreenNumbers[unite];
			script[5].GetComponent<tk2dSprite>().spriteId=numiGreenNumbers[dizaine];
			script[5].transform.localPosition = new Vector3(3,-16,-5);
			script[3].GetComponent<tk2dSprite>().spriteId=numiGreenNumbers[centaine];
            script[3].transform.localPosition = new Vector3(-10,-16,-5);
		}else if (levelouse >= 10) {
			script[5].GetComponent<tk2dSprite>().spriteId=numiGreenNumbers[unite];
			script[3].GetComponent<tk2dSprite>().spriteId=numiGreenNumbers[dizaine];
			script[6].GetComponent<tk2dSprite>().spriteId=52;
            script[3].transform.localPosition = new Vector3(3,-16,-5);
		}else {
			script[3].GetComponent<tk2dSprite>().spriteId=numiGreenNumbers[unite];
			script[6].GetComponent<tk2dSprite>().spriteId=52;
			script[5].GetComponent<tk2dSprite>().spriteId=52;
		}
	}
	
	/// <summary>
	/// Applies the pencil tool chosen from drop-down entry answer, which is 1-based. It turns the
	/// cursor green, removes the drop-down items and the old "Pencil" icon, and instantiates the
	/// new icon under PencilPos. It then hides the other tool backgrounds and moves the chosen
	/// entry to the front of menuPencil.
	/// </summary>
	private void InitSetPencil(int answer)
    {
		AudioController.Play ("SubClick");
		questionPencil = false;
		GlobalData.questionAsk = false;
		activeColor = Color.green;
        cursor.GetComponent<tk2dSprite>().color=activeColor;

		// DestroyImmediate removes these objects right away, so later GameObject.Find calls in the
		// same frame, including the one for "Pencil" below, no longer see them.
		GameObject fond1 = GameObject.Find ("pencil1");
		DestroyImmediate (fond1);
		GameObject fond2 = GameObject.Find ("pencil2");
		DestroyImmediate (fond2);
		GameObject fond3 = GameObject.Find ("pencil3");
		DestroyImmediate (fond3);
		GameObject fond4 = GameObject.Find ("pencil4");
		DestroyImmediate (fond4);

		FondPencilSelected.SetActive (true);
		FondPencilSelected.GetComponent<tk2dSprite>().color = Color.white;
		FondPencilDropDown.SetActive (false);
		
		GameObject toDestroy1 = GameObject.Find ("Pencil");
		DestroyImmediate (toDestroy1);
		GameObject PencilPos = GameObject.Find ("PencilPos");
		// menuPencil holds 1-based tool ids, which are converted through numiPencil into an
		// editorPrefabs index. This lookup must run before the swap below, because the swap
		// changes menuPencil[answer-1].
		GameObject penggon = Instantiate(EditorData.editorPrefabs[numiPencil[menuPencil[answer-1]-1]], PencilPos.transform.position, PencilPos.transform.rotation) as GameObject;
        penggon.transform.parent = PencilPos.transform;
		penggon.name="Pencil";
		FondEraser1.SetActive (false);
		FondEraser4.SetActive (false);
		FondPencil1.SetActive (false);
		FondPencil4.SetActive (false);
		FondMob.SetActive(false);
		FondItem.SetActive(false);
		
		// Swaps the chosen entry with slot 0 so the active pencil is listed first. When answer is
		// 1 the swap changes nothing.
		int hold1 = menuPencil[0];
		int ajout = menuPencil[answer-1];
		menuPencil[answer-1] = hold1;
		menuPencil[0] = ajout;
	}
	
	/// <summary>
	/// Eraser counterpart of InitSetPencil. It turns the cursor red, clears the two drop-down items
	/// and the old "Eraser" icon, instantiates the chosen eraser under EraserPos, and moves that
	/// choice to slot 0 of menuEraser.
	/// </summary>
	private void InitSetEraser(int answer)
    {
		AudioController.Play ("SubClick");
		questionEraser = false;
		GlobalData.questionAsk = false;
		activeColor = Color.red;
        cursor.GetComponent<tk2dSprite>().color=activeColor;

        GameObject fond1 = GameObject.Find("eraser1");
        DestroyImmediate(fond1);
        GameObject fond2 = GameObject.Find("eraser2");
        DestroyImmediate(fond2);
        
        FondEraserSelected.SetActive (true);
		FondEraserSelected.GetComponent<tk2dSprite>().color = Color.white;
		FondEraserDropDown.SetActive (false);
		
		GameObject toDestroy1 = GameObject.Find ("Eraser");
		DestroyImmediate (toDestroy1);
		GameObject EraserPos = GameObject.Find ("EraserPos");
		// Reads menuEraser before the swap below, for the same reason as the pencil lookup.
		GameObject iller = Instantiate(EditorData.editorPrefabs[numiEraser[menuEraser[answer-1]-1]], EraserPos.transform.position, EraserPos.transform.rotation) as GameObject;
        iller.transform.parent = EraserPos.transform;
		iller.name="Eraser";
		FondEraser1.SetActive (false);
		FondEraser4.SetActive (false);
		FondPencil1.SetActive (false);
		FondPencil4.SetActive (false);
		FondMob.SetActive(false);
		FondItem.SetActive(false);
		
		int hold2 = menuEraser[0];
		int ajouter = menuEraser[answer-1];
		menuEraser[answer-1] = hold2;
		menuEraser[0] = ajouter;
	}
	
	/// <summary>
	/// Coroutine that slides camSprite from its current position to newPosition over time seconds,
	/// one step per frame. cantHitKey stays true until the loop ends, so key handling that checks
	/// it is blocked during the move.
	/// </summary>
	private IEnumerator MoveToPosition(Vector3 newPosition,float time) 
	{
		cantHitKey = true; 
		float elapsedTime = 0;
		Vector3 startingPos = camSprite.transform.position;
		while (elapsedTime <= time) {
			elapsedTime += Time.deltaTime;
			// The last step can push the ratio past 1, and a time of 0 makes it infinite.
			// Vector3.Lerp clamps the ratio to 1, so the camera always ends exactly at
			// newPosition.
			camSprite.transform.position = Vector3.Lerp(startingPos, newPosition, (elapsedTime / time));
			yield return null ;
		}
		cantHitKey = false;
	}
	
	
	/// <summary>
	/// Tween-based version of the camera move. DOMove with snapping on rounds positions to whole
	/// units, and the "camera" id lets the tween be found by finiMoveCam2. Input is blocked until
	/// the OnComplete callback runs.
	/// </summary>
	private void MoveToPosition2(Vector3 newPosition,float time){
		cantHitKey = true;
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera").OnComplete(finiMoveCam2);
	}		
	
	/// <summary>
	/// Runs when the camera tween finishes and re-enables key handling.
	/// </summary>
	private void finiMoveCam2(){
		cantHitKey = false;
		DOTween.Complete ("camera");
	}
	
	/// <summary>
	/// Attaches a marker to objRef: prefab 40 when rdint is 1, prefab 41 for any other value. The
	/// marker sits at local offset (-20,-20) and is named RANDOMTAG_x_y so ToggleRandom can find it
	/// by board cell.
	/// </summary>
	private void PlaceRandomTag(GameObject objRef, int rdint, int xloc, int yloc){
		GameObject RanTag;
		if (rdint == 1) {
			RanTag = Instantiate (EditorData.editorPrefabs [40], objRef.transform.position, base.transform.rotation) as GameObject;
		} else {
			RanTag = Instantiate (EditorData.editorPrefabs [41], objRef.transform.position, base.transform.rotation) as GameObject;
		}
		RanTag.transform.parent = objRef.transform;
		RanTag.transform.localPosition = new Vector3 (-20, -20, -2);
		RanTag.name="RANDOMTAG_"+xloc+"_"+yloc;
	}
	
	/// <summary>
	/// Flips the random flag of the object under the cursor, rewrites its entry in the objects
	/// layer and updates its tag sprite. Objects in the PLAYER category cannot be toggled and only
	/// play a refusal sound. The WaitForButtonUp coroutine is started in both cases.
	/// </summary>
	private void ToggleRandom(){
		StartCoroutine("WaitForButtonUp");
		GameObject myRT = GameObject.Find ("RANDOMTAG_"+detectedBoardX+"_"+detectedBoardY);
		if(detectedCat!="PLAYER"){
			// Decrementing and wrapping -1 to 1 turns 1 into 0 and 0 into 1.
			detectedRandom--;
		if(detectedRandom==-1){
			detectedRandom=1;
		}
		// The entry is rebuilt in the same "category-type-level-random" form, with only the last
		// field changed.
		LevelData.dataObjectsLayer [detectedBoardX,detectedBoardY] = detectedCat+"-"+detectedType+"-"+detectedLevel+"-"+detectedRandom;
		
		detectedObject.GetComponentsInChildren<tk2dSprite>();
		
		// Sprite 0 is shown when random is off and sprite 107 when it is on. This requires a
		// RANDOMTAG object to exist for this cell, because myRT is used without a check.
		if(detectedRandom==0){
			myRT.GetComponentInChildren<tk2dSprite>().spriteId = 0;
		}else{
			myRT.GetComponentInChildren<tk2dSprite>().spriteId = 107;
		}
		AudioController.Play ("Toggle");
		}else{
			AudioController.Play ("NotGood");
		}
	}
	
	/// <summary>
	/// Returns the editor to the default pencil. It selects the pencil tool, moves the menu entry
	/// holding id 1 back to the front, sets the cursor sprite, and makes tile 1 the tile to draw.
	/// </summary>
	void ResetTraceTool(){
		SelectPencil ();
		int axiom=0;
		// This finds the 1-based slot that holds id 1; if several slots hold it, the last one
		// wins. One of the first four slots must hold id 1, because axiom 0 would make
		// InitSetPencil index slot -1.
		for(int i = 0; i < 4; i++)
		{
			if(menuPencil[i]==1){
				axiom=i+1;
			}
		}
		InitSetPencil (axiom);
		activeButton=1;
		cursor.GetComponent<tk2dSprite> ().spriteId = numiLocator[0];
		FondPencil1.SetActive(true);
		InitFondDraw ();
		tileToDraw = 1;
	}
	
	/// <summary>
	/// Shows the player's starting level for the current zone with green digit sprites looked up by
	/// name. As a side effect it also resets realLevelSelected to the first level of the zone.
	/// </summary>
	void InitLevelPlayer(){
		
		// Zone 1 gives level 1, zone 2 gives 21 and zone 6 gives 101.
		realLevelSelected = (GlobalData.DUNGEON_ZONE - 1) * 20 + 1;
		bool num1masked = false;
		bool num2masked = false;
		
		GameObject myNum1 = GameObject.Find ("PlayerLevel");
		GameObject myNum2 = GameObject.Find ("PlayerLevel2");
		GameObject myNum3 = GameObject.Find ("PlayerLevel3");
		
		tk2dSprite Num1 = myNum1.GetComponent<tk2dSprite>();
		tk2dSprite Num2 = myNum2.GetComponent<tk2dSprite>();
		tk2dSprite Num3 = myNum3.GetComponent<tk2dSprite>();
		
		int unite = realLevelSelected % 10;
		int dizaine = (realLevelSelected / 10) % 10;
		int centaine = (realLevelSelected / 100) % 10;
		
		if (dizaine < 1) {
			num1masked = true;
		}
		
		if (centaine < 1) {
			num2masked = true;
		}
		
		// The hundreds check comes first, so a level such as 105, whose tens digit is 0, still
		// shows three digits. When there are three digits, PlayerLevel holds the hundreds at x -10
		// and PlayerLevel2 the tens at x 3.
		if (!num2masked) {
			int aFirstnumber = Num3.GetSpriteIdByName ("GreenNumber" + unite);
			Num3.spriteId = aFirstnumber;
			int aSecondnumber = Num2.GetSpriteIdByName ("GreenNumber" + dizaine);
			Num2.spriteId = aSecondnumber;
			int aThirdnumber = Num1.GetSpriteIdByName ("GreenNumber" + centaine);
			Num1.spriteId = aThirdnumber;
			Num1.color = Color.white;
			
			myNum1.transform.localPosition = new Vector3 (-10, -16, -1);
			myNum2.transform.localPosition = new Vector3 (3, -16, -1);
		}else if (!num1masked) {
			int aFirstnumber = Num2.GetSpriteIdByName ("GreenNumber" + unite);
			Num2.spriteId = aFirstnumber;
			int aSecondnumber = Num1.GetSpriteIdByName ("GreenNumber" + dizaine);
			Num1.spriteId = aSecondnumber;
			Num1.color = Color.white;
			myNum1.transform.localPosition = new Vector3 (3, -16, -1);
			Num3.spriteId = 52;
		}else{
			int aFirstnumber = Num1.GetSpriteIdByName ("GreenNumber" + unite);
			Num1.spriteId = aFirstnumber;
			Num2.spriteId = 52;
			Num3.spriteId = 52;
		}
	}
	
	/// <summary>
	/// Sets how many times the background texture repeats across the screen: screen pixels divided
	/// by modifo. For example, a 1920-pixel-wide screen with modifo 64 tiles it 30 times
	/// horizontally.
	/// </summary>
	public void ChangeRatio(float modifo){
		float rat1 = Screen.width/modifo;
		float rat2 = Screen.height/modifo;
		fondcarreau.GetComponent<Renderer>().material.mainTextureScale=new Vector2(rat1,rat2);
	}
	
	/// <summary>
	/// Toggles dragon mode: DRAGON 0 becomes 1 with 9 mob types, and any other value returns to 0
	/// with 8. Resources are reloaded first, then tiles and objects are destroyed and rebuilt.
	/// Finally realLevelSelected is recomputed and mob data re-initialised.
	/// </summary>
	private void DragonLevel(){
		if (GlobalData.DRAGON == 0) {
			GlobalData.DRAGON=1;
			maxMobType=9;
		}else{
			GlobalData.DRAGON=0;
			maxMobType=8;
		}
		LevelData.LoadResources();
		EditorData.LoadResources();
		InitDestroyTiles ();
		InitTiles();
		InitDestroyMobItems();
		InitObjects();
		InitFondDraw();
		redrawIcon=true;
		// The real level is the base level plus 20 per zone past the first; for example, base 5 in
		// zone 2 gives 25.
		realLevelSelected=baseLevelSelected+(GlobalData.DUNGEON_ZONE-1)*20;
		LevelData.InitMobsData();
	}

	/// <summary>
	/// Demon-mode counterpart of DragonLevel. Only DRAGON 0 switches to 2, with 10 mob types.
	/// Called while dragon mode is on (DRAGON 1), it returns to 0 and does not switch to demon
	/// mode.
	/// </summary>
	private void DemonLevel(){
		if (GlobalData.DRAGON == 0) {
			GlobalData.DRAGON=2;
			maxMobType=10;
		}else{
			GlobalData.DRAGON=0;
			maxMobType=8;
		}
		LevelData.LoadResources();
		EditorData.LoadResources();
		InitDestroyTiles ();
		InitTiles();
		InitDestroyMobItems();
		InitObjects();
		InitFondDraw();
		redrawIcon=true;
		realLevelSelected=baseLevelSelected+(GlobalData.DUNGEON_ZONE-1)*20;
		LevelData.InitMobsData();
	}
	
	/// <summary>
	/// Saves the slider value in GlobalData and applies it to the Music audio category.
	/// </summary>
	private void ChangeMusic(){
		GlobalData.MusicVolume = musicSlide.Value;
		AudioController.SetCategoryVolume ("Music", GlobalData.MusicVolume);
	}

	/// <summary>
	/// Saves and applies the SFX volume, then plays a click at the new level so the change can be
	/// heard.
	/// </summary>
	private void ChangeSound(){
		GlobalData.SoundVolume=soundSlide.Value;
		AudioController.SetCategoryVolume ("SFX", GlobalData.SoundVolume);
		AudioController.Play ("Click");
	}
	
	private void ShowPublish(){
		mainMenuSave.SetActive(false);
		publishPanel.SetActive(true);
	}

	/// <summary>
	/// Closes the publish panel and clears GlobalData.questionAsk.
	/// </summary>
	private void ToCancelPublish(){
		GlobalData.questionAsk = false;
		publishPanel.SetActive(false);
		AudioController.Play ("SubClick");
	}
}
