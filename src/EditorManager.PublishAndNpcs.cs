/*
 * Drives the map editor's publish flow, NPC dialogue editing, the reward and face pickers, and
 * camera zoom and pan. PublishValidate checks the map name and description, writes the processed
 * level data into GlobalData, then starts PublishThis. PublishThis registers the map with a web
 * request and, on a usable reply, chains UploadMap to send the layer text under a name built from
 * that reply. Each NpcNValidate packs its panel into a '#'-separated string, including the reward
 * names set by Reward and the face name set by ChangeFace, so those pickers must run before
 * validation for their choices to be saved. Zoom, pan and menu methods change shared GlobalData
 * state such as zoomState, BasePosX/Y and questionAsk.
 */
using DG.Tweening;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class EditorManager : MonoBehaviour
{
    #region PUBLISH
    /// <summary>
    /// Checks run in order: special characters in the name, then an empty name, then '$' in the
    /// description input. The first failing check shows a red message and stops. Only when all pass
    /// are level stats and texts written to GlobalData, and that happens before the login check, so
    /// a Guest still updates GlobalData but never posts.
    /// </summary>
    private void PublishValidate()
    {

        string publishInputValue = publishInput.Text;

        if (IsContainSpecialCharacters(textPublishMapName.text))
        {
            infoPublish.color = Color.red;
            infoPublish.text = "No special characters\nallowed in name";
            infoPublish.Commit();
            AudioController.Play("NotGood");
        }

        else if (textPublishMapName.text == string.Empty)
        {
            infoPublish.color = Color.red;
            infoPublish.text = "Empty name";
            infoPublish.Commit();
            AudioController.Play("NotGood");
        }

        else if (publishInputValue.Contains("$"))
        {
            infoPublish.color = Color.red;
            infoPublish.text = "This special character\n$ is not allowed";
            infoPublish.Commit();
            AudioController.Play("NotGood");
        }
        else
        {
            LevelData.CalcMaxLevel();
            LevelData.CalcDragonLevel();

            GlobalData.DUNGEON_NAME = textPublishMapName.text;
            publishInputValue = Regex.Replace(publishInputValue, @"$", " ");
            // Every line break (CRLF, lone CR or LF) becomes a space before wrapping at 45, e.g.
            // "Deep\r\nCave" becomes "Deep Cave". Trim then drops any leading or trailing
            // whitespace.
            publishInputValue = Regex.Replace(publishInputValue, @"\r\n?|\n", " ");
            publishInputValue = GlobalData.WordWrap(publishInputValue, 45);
            publishInputValue = publishInputValue.Trim();
            GlobalData.DUNGEON_COMMENT = publishInputValue;
            // PublishThis does not rebuild this text; it passes this stored copy to UploadMap.
            GlobalData.dungeonLayersTXT = LevelData.ConvertLevelToText(LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

            if (GlobalData.PLAYER_NAME != "Guest")
            {
                StartCoroutine(PublishThis());
            }
            else
            {
                infoPublish.color = Color.red;
                infoPublish.text = "Log in your account\nbefore posting";
                infoPublish.Commit();
                AudioController.Play("NotGood");
            }

        }
    }
    IEnumerator PublishThis()
    {
        // MD5 of player name, map name and secretKey concatenated in that order; it is sent as the
        // hash parameter.
        string hash = GlobalData.Md5Sum(GlobalData.PLAYER_NAME + textPublishMapName.text + secretKey);
        // Player name, map name and description are URL-escaped; MAP_TYPE, DUNGEON_SIZE and
        // DUNGEON_ZONE are appended as they are.
        string post_url = publishURL + "Creator=" + WWW.EscapeURL(GlobalData.PLAYER_NAME) + "&Name=" + WWW.EscapeURL(textPublishMapName.text) + "&Description=" + WWW.EscapeURL(textPublishMapDescription.text) + "&Type=" + GlobalData.MAP_TYPE + "&Size=" + GlobalData.DUNGEON_SIZE + "&Tier=" + GlobalData.DUNGEON_ZONE + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);

        infoPublish.color = Color.green;
        infoPublish.text = "Connecting...";
        infoPublish.Commit();
        // Wait until the download is done
        yield return hs_post;

        string result = hs_post.text;
        // The prefixed reply becomes the upload tag, and UploadMap turns it into the file name: a
        // reply of "42" gives "map_42", uploaded as "map_42.txt".
        result = "map_" + result;

        // When only the reply string matches, error is null, so the message shows the heading with
        // nothing after it.
        if (hs_post.error != null || result == "map_Â§bad")
        {
            infoPublish.color = Color.red;
            infoPublish.text = "There was an error:\n" + hs_post.error;
            infoPublish.Commit();
            AudioController.Play("NotGood");
        }
        else
        {
            // Save Map
            if (hs_post.text.Length != 0)
            {
                // An empty reply skips the upload and leaves "Connecting..." on screen.
                StartCoroutine(UploadMap(GlobalData.dungeonLayersTXT, result));
            }
        }
    }
    /// <summary>
    /// Sends the map text through ES2Web to a file named tag + ".txt" with tag=map, waiting for the
    /// Upload coroutine to finish before reading isError. An error is logged and shown with its
    /// code; success plays a sound and closes the publish view through ToCancelPublish.
    /// </summary>
    public IEnumerator UploadMap(string map, string tag)
    {
        string myURL = "http://www.studio.example/paperdungeonsdatabase/ES2.php?webfilename=" + tag + ".txt";
        ES2Web web = new ES2Web(myURL + "&tag=map");
        yield return StartCoroutine(web.Upload(map));
        if (web.isError)
        {
            Debug.LogError(web.errorCode + ":" + web.error);
            infoPublish.color = Color.red;
            infoPublish.text = web.errorCode + ":" + web.error;
            infoPublish.Commit();
            AudioController.Play("NotGood");
        }
        else
        {
            AudioController.Play("HealingTile");
            ToCancelPublish();
        }
    }
    #endregion

    #region MOVE
    /// <summary>
    /// Each Move method takes a 1-based index as text: "1" moves the marker to element 0 of its
    /// position array. Non-numeric text makes int.Parse throw, and "0" or a value past the array
    /// length throws an index error.
    /// </summary>
    private void PencilMoveCursor(string num)
    {
        int ch = int.Parse(num);
        FondPencilSelector.transform.position = pencilPos[ch - 1].transform.position;
    }
    private void EraserMoveCursor(string num)
    {
        int ch = int.Parse(num);
        FondEraserSelector.transform.position = eraserPos[ch - 1].transform.position;
    }
    private void MoveFloor(string num)
    {
        int ch = int.Parse(num);
        positionFloor.transform.position = floorPos[ch - 1].transform.position;
    }
    private void MovePaper(string num)
    {
        int ch = int.Parse(num);
        positionPaper.transform.position = paperPos[ch - 1].transform.position;
    }
    private void MoveZone(string num)
    {
        int ch = int.Parse(num);
        positionZone.transform.position = zonePos[ch - 1].transform.position;
    }
    private void MoveSize(string num)
    {
        int ch = int.Parse(num);
        positionSize.transform.position = sizePos[ch - 1].transform.position;
    }
    private void MoveMode(string num)
    {
        int ch = int.Parse(num);
        positionMode.transform.position = modePos[ch - 1].transform.position;
    }
    #endregion
    #region PANEL
    /// <summary>
    /// Correct runs on the panel text before it is stored in the slot for npcSelected, which is
    /// 1-based like the NPC arrays.
    /// </summary>
    private void PanelValidate()
    {
        infoPanel = canvasPanel.text;
        infoPanel = Correct(infoPanel);

        GlobalData.panelContent[npcSelected - 1] = infoPanel;
        panelInfo.SetActive(false);
        GlobalData.questionAsk = false;

        AudioController.Play("Toggle");
    }
    #endregion
    #region NPC
    /// <summary>
    /// The stored string is text#answer1#reward1#answer2#reward2#face, where the rewards come from
    /// Reward and the face from ChangeFace.
    /// </summary>
    private void Npc1Validate()
    {
        panelNPC1.SetActive(false);
        GlobalData.questionAsk = false;
        panelChoiceItemNPC.SetActive(false);
        FACES.SetActive(false);

        AudioController.Play("SubClick");

        string npc1Content = string.Empty;
        npc1Content = Correct(canvasNPC1.text) + "#" + Correct(canvasNPC1Answer1.text) + "#" + answer1NPC1 + "#" + Correct(canvasNPC1Answer2.text) + "#" + answer2NPC1 + "#" + DefaultNPCName[0];

        // Set
        GlobalData.npc1Content[npcSelected - 1] = npc1Content;
    }
    private void Npc2Validate()
    {
        panelNPC2.SetActive(false);
        GlobalData.questionAsk = false;
        panelChoiceItemNPC.SetActive(false);
        FACES.SetActive(false);

        AudioController.Play("SubClick");

        string npc2Content = string.Empty;
        npc2Content = Correct(canvasNPC2.text) + "#" + Correct(canvasNPC2Answer1.text) + "#" + answer1NPC2 + "#" + Correct(canvasNPC2Answer2.text) + "#" + answer2NPC2 + "#" + DefaultNPCName[1];

        // Set
        GlobalData.npc2Content[npcSelected - 1] = npc2Content;
    }
    /// <summary>
    /// NPC3 to NPC5 add a number before each reward:
    /// text#answer1#number1#reward1#answer2#number2#reward2#face.
    /// </summary>
    private void Npc3Validate()
    {
        panelNPC3.SetActive(false);
        GlobalData.questionAsk = false;
        panelChoiceItemNPC.SetActive(false);
        FACES.SetActive(false);

        AudioController.Play("SubClick");

        string npc3Content = string.Empty;

        string ask1 = canvasNPC3Ask1.text;
        bool result1;
        // Text that is not a whole number, such as "ten" or an empty field, is stored as 0.
        result1 = int.TryParse(ask1, out int numask1);
        if (!result1)
        {
            numask1 = 0;
        }

        string ask2 = canvasNPC3Ask2.text;
        bool result2;
        result2 = int.TryParse(ask2, out int numask2);
        if (!result2)
        {
            numask2 = 0;
        }

        npc3Content = Correct(canvasNPC3.text) + "#" + Correct(canvasNPC3Answer1.text) + "#" + numask1 + "#" + answer1NPC3 + "#" + Correct(canvasNPC3Answer2.text) + "#" + numask2 + "#" + answer2NPC3 + "#" + DefaultNPCName[2];

        // Set
        GlobalData.npc3Content[npcSelected - 1] = npc3Content;
    }
    /// <summary>
    /// Same packing as Npc3Validate, using NPC4's fields and DefaultNPCName[3].
    /// </summary>
    private void Npc4Validate()
    {
        panelNPC4.SetActive(false);
        GlobalData.questionAsk = false;
        panelChoiceItemNPC.SetActive(false);
        FACES.SetActive(false);

        AudioController.Play("SubClick");

        string npc4Content = string.Empty;

        string ask1 = canvasNPC4Ask1.text;
        bool result1;
        result1 = int.TryParse(ask1, out int numask1);
        if (!result1)
        {
            numask1 = 0;
        }

        string ask2 = canvasNPC4Ask2.text;
        bool result2;
        result2 = int.TryParse(ask2, out int numask2);
        if (!result2)
        {
            numask2 = 0;
        }

        npc4Content = Correct(canvasNPC4.text) + "#" + Correct(canvasNPC4Answer1.text) + "#" + numask1 + "#" + answer1NPC4 + "#" + Correct(canvasNPC4Answer2.text) + "#" + numask2 + "#" + answer2NPC4 + "#" + DefaultNPCName[3];

        // Set
        GlobalData.npc4Content[npcSelected - 1] = npc4Content;
    }
    /// <summary>
    /// Same packing as Npc3Validate, using NPC5's fields and DefaultNPCName[4].
    /// </summary>
    private void Npc5Validate()
    {
        panelNPC5.SetActive(false);
        GlobalData.questionAsk = false;
        panelChoiceItemNPC.SetActive(false);
        FACES.SetActive(false);

        AudioController.Play("SubClick");

        string npc5Content = string.Empty;

        string ask1 = canvasNPC5Ask1.text;
        bool result1;
        result1 = int.TryParse(ask1, out int numask1);
        if (!result1)
        {
            numask1 = 0;
        }

        string ask2 = canvasNPC5Ask2.text;
        bool result2;
        result2 = int.TryParse(ask2, out int numask2);
        if (!result2)
        {
            numask2 = 0;
        }

        npc5Content = Correct(canvasNPC5.text) + "#" + Correct(canvasNPC5Answer1.text) + "#" + numask1 + "#" + answer1NPC5 + "#" + Correct(canvasNPC5Answer2.text) + "#" + numask2 + "#" + answer2NPC5 + "#" + DefaultNPCName[4];

        // Set
        GlobalData.npc5Content[npcSelected - 1] = npc5Content;
    }
    #endregion
    #region Rewards
    /// <summary>
    /// Records which answer slot the next Reward call fills; Reward treats 1 as the first slot and
    /// any other value as the second.
    /// </summary>
    private void ShowRewardsPanel(int numi)
    {
        AudioController.Play("Slide");

        panelChoiceItemNPC.SetActive(true);
        rewardToChoose = numi;
    }
    /// <summary>
    /// npcNum picks the NPC, with any value other than 1 to 4 falling to NPC5. The chosen name is
    /// stored for the NpcNValidate methods, and the previous preview object is destroyed before a
    /// new one is loaded from Prefabs/Editor/Rewards by that name.
    /// </summary>
    private void Reward(string answer)
    {
        AudioController.Play("Toggle");

        panelChoiceItemNPC.SetActive(false);

        if (npcNum == 1)
        {
            if (rewardToChoose == 1)
            {
                answer1NPC1 = answer;
                Destroy(NPC1Choice1);
                // If no prefab has this name, Resources.Load gives null and Instantiate throws.
                NPC1Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC1) as GameObject, panelLocChoice1NPC1.transform.position, transform.rotation) as GameObject;
                NPC1Choice1.transform.parent = panelLocChoice1NPC1.transform;
                // Set after parenting so the preview sits at the slot's centre with local z of -1.
                NPC1Choice1.transform.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                answer2NPC1 = answer;
                Destroy(NPC1Choice2);
                NPC1Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC1) as GameObject, panelLocChoice2NPC1.transform.position, transform.rotation) as GameObject;
                NPC1Choice2.transform.parent = panelLocChoice2NPC1.transform;
                NPC1Choice2.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
        else if (npcNum == 2)
        {
            if (rewardToChoose == 1)
            {
                answer1NPC2 = answer;
                Destroy(NPC2Choice1);
                NPC2Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC2) as GameObject, panelLocChoice1NPC2.transform.position, transform.rotation) as GameObject;
                NPC2Choice1.transform.parent = panelLocChoice1NPC2.transform;
                NPC2Choice1.transform.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                answer2NPC2 = answer;
                Destroy(NPC2Choice2);
                NPC2Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC2) as GameObject, panelLocChoice2NPC2.transform.position, transform.rotation) as GameObject;
                NPC2Choice2.transform.parent = panelLocChoice2NPC2.transform;
                NPC2Choice2.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
        else if (npcNum == 3)
        {
            if (rewardToChoose == 1)
            {
                answer1NPC3 = answer;
                Destroy(NPC3Choice1);
                NPC3Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC3) as GameObject, panelLocChoice1NPC3.transform.position, transform.rotation) as GameObject;
                NPC3Choice1.transform.parent = panelLocChoice1NPC3.transform;
                NPC3Choice1.transform.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                answer2NPC3 = answer;
                Destroy(NPC3Choice2);
                NPC3Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC3) as GameObject, panelLocChoice2NPC3.transform.position, transform.rotation) as GameObject;
                NPC3Choice2.transform.parent = panelLocChoice2NPC3.transform;
                NPC3Choice2.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
        else if (npcNum == 4)
        {
            if (rewardToChoose == 1)
            {
                answer1NPC4 = answer;
                Destroy(NPC4Choice1);
                NPC4Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC4) as GameObject, panelLocChoice1NPC4.transform.position, transform.rotation) as GameObject;
                NPC4Choice1.transform.parent = panelLocChoice1NPC4.transform;
                NPC4Choice1.transform.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                answer2NPC4 = answer;
                Destroy(NPC4Choice2);
                NPC4Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC4) as GameObject, panelLocChoice2NPC4.transform.position, transform.rotation) as GameObject;
                NPC4Choice2.transform.parent = panelLocChoice2NPC4.transform;
                NPC4Choice2.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
        else
        {
            if (rewardToChoose == 1)
            {
                answer1NPC5 = answer;
                Destroy(NPC5Choice1);
                NPC5Choice1 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer1NPC5) as GameObject, panelLocChoice1NPC5.transform.position, transform.rotation) as GameObject;
                NPC5Choice1.transform.parent = panelLocChoice1NPC5.transform;
                NPC5Choice1.transform.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                answer2NPC5 = answer;
                Destroy(NPC5Choice2);
                NPC5Choice2 = Instantiate(Resources.Load("Prefabs/Editor/Rewards/" + answer2NPC5) as GameObject, panelLocChoice2NPC5.transform.position, transform.rotation) as GameObject;
                NPC5Choice2.transform.parent = panelLocChoice2NPC5.transform;
                NPC5Choice2.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
    }
    #endregion
    #region Faces
    /// <summary>
    /// Swaps the reward picker for the face picker; the choice itself is applied in ChangeFace.
    /// </summary>
    private void GoChangeFace(int numi)
    {
        panelChoiceItemNPC.SetActive(false);
        FACES.SetActive(true);
    }
    /// <summary>
    /// Loads material "Materials/" + choice onto the preview face for npcNum, stores choice as the
    /// face name that NpcNValidate appends, and updates the sprite of the NPC tile at npcX, npcY.
    /// </summary>
    private void ChangeFace(string choice)
    {
        AudioController.Play("Toggle");

        PersoFace[npcNum - 1].GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + choice) as Material;

        // Update Var
        DefaultNPCName[npcNum - 1] = choice;

        FACES.SetActive(false);

        // Change Sprite
        string persoTrim = choice.TrimEnd('b');
        objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().spriteId = objectsLayer[npcX, npcY].GetComponent<tk2dSprite>().GetSpriteIdByName(persoTrim);
    }
    #endregion
    #region Move Camera / Zoom
    /// <summary>
    /// zoomState 0 is ZoomFactor 1 with ratio 64, state 1 is 0.75 with 48, and state 2 is 0.5 with
    /// 32. ZoomIn steps 2 to 1 to 0 and does nothing at 0; ZoomOut steps the other way and does
    /// nothing at 2. Each step recentres on the player.
    /// </summary>
    private void ZoomIn()
    {
        if (GlobalData.zoomState == 2)
        {
            GlobalData.zoomState = 1;
            TCAM.ZoomFactor = 0.75f;
            ChangeRatio(48);
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
        else if (GlobalData.zoomState == 1)
        {
            GlobalData.zoomState = 0;
            TCAM.ZoomFactor = 1f;
            ChangeRatio(64);
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
    }
    private void ZoomOut()
    {
        if (GlobalData.zoomState == 1)
        {
            TCAM.ZoomFactor = 0.5f;
            ChangeRatio(32);
            GlobalData.zoomState = 2;
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
        else if (GlobalData.zoomState == 0)
        {
            ChangeRatio(48);
            TCAM.ZoomFactor = 0.75f;
            GlobalData.zoomState = 1;
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
    }
    /// <summary>
    /// Each pan moves the camera target 128 units and shifts BasePos 128 the opposite way, e.g.
    /// PanRight adds 128 to the camera x and subtracts 128 from BasePosX. The move is skipped while
    /// cantHitKey is set.
    /// </summary>
    private void PanRight()
    {
        if (!cantHitKey)
        {
            GlobalData.BasePosX -= 128;
            newCamPosition = new Vector3(camSprite.transform.position.x + 128, camSprite.transform.position.y, -10);
            StartCoroutine(MoveToPosition(newCamPosition, smoothMove));
        }

    }
    private void PanLeft()
    {
        if (!cantHitKey)
        {
            GlobalData.BasePosX += 128;
            newCamPosition = new Vector3(camSprite.transform.position.x - 128, camSprite.transform.position.y, -10);
            StartCoroutine(MoveToPosition(newCamPosition, smoothMove));
        }
    }
    private void PanUp()
    {
        if (!cantHitKey)
        {
            GlobalData.BasePosY -= 128;
            newCamPosition = new Vector3(camSprite.transform.position.x, camSprite.transform.position.y + 128, -10);
            StartCoroutine(MoveToPosition(newCamPosition, smoothMove));
        }
    }
    private void PanDown()
    {
        if (!cantHitKey)
        {
            GlobalData.BasePosY += 128;
            newCamPosition = new Vector3(camSprite.transform.position.x, camSprite.transform.position.y - 128, -10);
            StartCoroutine(MoveToPosition(newCamPosition, smoothMove));
        }
    }
    #endregion
    /// <summary>
    /// The menu opens only when it is hidden and no question is open; every other call hides it and
    /// clears questionAsk. menuShown flips on every call, whichever branch ran.
    /// </summary>
    private void ShowMenu()
    {
        if (menuShown == false && !GlobalData.questionAsk)
        {
            AudioController.Play("Slide");
            Holder1.SetActive(true);
            GlobalData.questionAsk = true;
        }
        else
        {
            AudioController.Play("SubClick");
            Holder1.SetActive(false);
            GlobalData.questionAsk = false;
        }

        menuShown = !menuShown;
    }
}
