/*
 * Exercises log-in, publishing from the editor, search, play, playlists and loading by code
 * against a LevelServer run on a loopback port. The server's files under the harness data folder
 * are read back as its record. xUnit builds a new instance for each test, so each test gets its
 * own harness, port and server, and Dispose stops the server before the folder is deleted. The
 * helpers chain typed commands: they fill the GUI fields, click, and then run frames so the
 * request finishes before the screen is read. Most tests start from PublishTwo, which leaves two
 * RPG maps by bob, with ids 1 and 2.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The online jobs against the level server stand-in, started in-process on a free port.
public class OnlineTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the harness and its data folder exist
    /// before serverData is placed inside it.
    /// </summary>
    readonly GameHarness game = new GameHarness();
    readonly LevelServer server;
    readonly string serverData;

    public OnlineTests()
    {
        // Binding port 0 lets the OS pick a free port; the probe is stopped so the server can bind
        // that same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        serverData = Path.Combine(game.DataPath, "server");
        server = new LevelServer(port, serverData);
        server.Start();
        // The game's requests go to this base address; Dispose sets it back to null.
        Engine.ServerBase = "http://127.0.0.1:" + port;
    }

    public void Dispose()
    {
        // The server is stopped before the harness deletes the folder the server writes into.
        server.Stop();
        Engine.ServerBase = null;
        game.Dispose();
    }

    string Get(string member)
    {
        // Takes the text after " = " on the first line of the output; "GlobalData.PLAYER_NAME =
        // bob" gives "bob".
        return game.Run("get " + member).Split('\n')[0].Split(" = ")[1];
    }

    string LogIn(string email, string password)
    {
        // Each log-in reopens Intro, so a second call starts again from the menu with a new
        // dialog.
        game.Open("Intro");
        game.Run("press INTROMANAGER ShowLogIn");
        // gui type indexes the dialog's text fields: 0 for the email, 1 for the password.
        game.Run("gui type 0 " + email);
        game.Run("gui type 1 " + password);
        game.Run("gui click \"Log In\"");
        game.Run("frames 2");
        return game.Run("screen");
    }

    string Publish(string name, string description)
    {
        game.Run("press EDITORMANAGER ShowPublish");
        game.Run("text textPublishMapName " + name);
        game.Run("text textPublishMapDescription " + description);
        // The description is also typed into publishInput, a third field of the publish dialog.
        game.Run("text publishInput " + description);
        game.Run("press EDITORMANAGER PublishValidate");
        game.Run("frames 2");
        return game.Run("screen Publish");
    }

    void PublishTwo()
    {
        LogIn("bob@mail.net", "pw1");
        game.Run("press INTROMANAGER GoEditor");
        Publish("First Map", "The first one");
        Publish("Second Map", "The second one");
        // Returns to Intro so the caller starts from the main menu.
        game.Open("Intro");
    }

    string[] Maps()
    {
        // maps.txt holds one tab-separated line per published map, beginning with its id and its
        // creator.
        return File.ReadAllLines(Path.Combine(serverData, "maps.txt"));
    }

    [Fact]
    public void LogIn_TypedAccount_NameKeptStillLite()
    {
        // The address is typed with capitals; the id is kept in lower case, and the name is the
        // part before the @.
        string screen = LogIn("Bob@Mail.net", "pw1");

        Assert.Contains("AccountName: bob", screen);
        Assert.DoesNotContain("gui Area \"Log In\"", screen);
        Assert.Equal("bob", Get("GlobalData.PLAYER_NAME"));
        Assert.Equal("bob@mail.net", Get("GlobalData.PLAYER_ID"));
        Assert.Equal("True", Get("GlobalData.isLiteVersion"));

        // A stored account, even one with a column past its name, logs in lite.
        File.AppendAllText(Path.Combine(serverData, "users.txt"), "ann@mail.net\tpw2\tann\t1\n");
        Assert.Contains("AccountName: ann", LogIn("ann@mail.net", "pw2"));
        Assert.Equal("True", Get("GlobalData.isLiteVersion"));
    }

    [Fact]
    public void LogIn_MalformedEmailOrWrongPassword_Refused()
    {
        Assert.Contains("gui Label \"Email not valid\"", LogIn("bob.mail.net", "pw1"));
        // The quotes keep the space as part of the typed address.
        game.Run("gui type 0 \"bob@mail net\"");
        game.Run("gui click \"Log In\"");
        Assert.Contains("gui Label \"Email not valid\"", game.Run("frames 1") + game.Run("screen"));
        Assert.Equal("Guest", Get("GlobalData.PLAYER_NAME"));
        Assert.False(File.Exists(Path.Combine(serverData, "users.txt")));

        // The first log-in stores bob with pw1, so the next one with another password is refused
        // and the dialog stays open.
        LogIn("bob@mail.net", "pw1");
        string screen = LogIn("bob@mail.net", "other");
        Assert.Contains("gui Label \"Wrong password\"", screen);
        Assert.Contains("gui Area \"Log In\"", screen);

        // A valid address with a hyphen is not taken for a malformed one.
        Assert.Contains("AccountName: first-last", LogIn("first-last@mail.net", "pw3"));
    }

    [Fact]
    public void Publish_TwoLevelsFromEditor_Stored()
    {
        LogIn("bob@mail.net", "pw1");
        game.Run("press INTROMANAGER GoEditor");
        game.Run("press EDITORMANAGER CallFile");
        string screen = Publish("First Map", "The first one");
        Assert.DoesNotContain("publishPanel", screen);
        Publish("Second Map", "The second one");

        // The ids count up from 1 in publish order, and each line carries the creator, name and
        // description given.
        Assert.Equal(new[] { "1\tbob\tFirst Map\tThe first one\t1\t1\t1\t0", "2\tbob\tSecond Map\tThe second one\t1\t1\t1\t0" }, Maps());
        Assert.Contains("Second Map$The second one$bob$", File.ReadAllText(Path.Combine(serverData, "blobs", "map_2.txt")));
    }

    [Fact]
    public void Publish_GuestOrBadEntries_Refused()
    {
        game.Open("Intro");
        game.Run("press INTROMANAGER GoEditor");
        // A guest cannot publish; setting PLAYER_NAME directly is enough for the later entries to
        // pass that check.
        Assert.Contains("infoPublish: Log in your account / before posting", Publish("First Map", "fine"));

        GlobalData.PLAYER_NAME = "bob";
        Assert.Contains("infoPublish: Empty name", Publish("", "fine"));
        Assert.Contains("infoPublish: No special characters / allowed in name", Publish("Bad/Name", "fine"));
        Assert.Contains("infoPublish: This special character / $ is not allowed", Publish("Good Name", "cost 5$"));
        // None of the refused entries reached the server, so maps.txt was never written.
        Assert.False(File.Exists(Path.Combine(serverData, "maps.txt")));
    }

    // A search button, then the frames its downloads take.
    string Search(string command)
    {
        game.Run(command);
        // Three frames let the search and its downloads finish before the Map objects are read.
        game.Run("frames 3");
        return game.Run("screen Map");
    }

    [Fact]
    public void Search_TabsCriteriaAndSpecific_FindPublished()
    {
        PublishTwo();
        // The editor left the RPG type on: the two RPG maps, the newest first.
        string screen = Search("press INTROMANAGER ShowSearch");
        // The holders are numbered from 1 in list order, so a Map2Holder means there are at least
        // two results.
        Assert.Contains("Map2Holder", screen);
        Assert.Contains("MapNameTXT: Second Map", screen);

        // ChoiceType 1 leaves neither RPG map, so not even Map1Holder shows.
        Assert.DoesNotContain("Map1Holder", Search("press SearchUI ChoiceType 1"));
        Search("press SearchUI ChoiceType 2");
        Search("press SearchUI ChoiceSize 1");
        Assert.DoesNotContain("Map1Holder", Search("press SearchUI SearchType 1"));

        Search("press SearchUI SearchType 5");
        // In the specific search, field 0 takes a map id.
        game.Run("gui type 0 1");
        // The TXT screen is appended to check the id and creator texts of the single result.
        screen = Search("gui click OK") + game.Run("screen TXT");
        Assert.DoesNotContain("Map2Holder", screen);
        Assert.Contains("MapNameTXT: First Map", screen);
        Assert.Contains("CreatorNameTXT: bob", screen);
        Assert.Contains("IDMapTXT: 1", screen);

        // A name with a '+', which the editor allows, is found by name too.
        game.Open("Intro");
        game.Run("press INTROMANAGER GoEditor");
        Publish("A+B", "With a plus");
        game.Open("Intro");
        Search("press INTROMANAGER ShowSearch");
        Search("press SearchUI SearchType 5");
        // Field 1 takes a name, and "A+B" must reach the server unchanged to match.
        game.Run("gui type 1 A+B");
        screen = Search("gui click OK");
        Assert.DoesNotContain("Map2Holder", screen);
        Assert.Contains("MapNameTXT: A+B", screen);
    }

    [Fact]
    public void Search_CancelledThenOpenedAgain_ListsTheMaps()
    {
        PublishTwo();
        Search("press INTROMANAGER ShowSearch");
        game.Run("press SearchUI Cancel");
        // Cancel removes the list elements once a frame has run.
        Assert.DoesNotContain("ListElement1", game.Run("frames 1") + game.Run("screen"));
        string screen = Search("press INTROMANAGER ShowSearch");
        Assert.Contains("MapNameTXT: Second Map", screen);
        // The second opening fills the list again and logs no error.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Search_Paging_TenAPage()
    {
        LogIn("bob@mail.net", "pw1");
        game.Run("press INTROMANAGER GoEditor");
        // Eleven maps are one more than a page of ten.
        for (int i = 1; i <= 11; i++)
        {
            Publish("Map " + i, "number " + i);
        }
        game.Open("Intro");
        // Newest first, the first page holds maps 11 down to 2 and ends at Map10Holder.
        Assert.Contains("Map10Holder", Search("press INTROMANAGER ShowSearch"));

        string screen = Search("press SearchUI ShowNext");
        Assert.DoesNotContain("Map2Holder", screen);
        // The second page holds only the oldest map.
        Assert.Contains("MapNameTXT: Map 1", screen);

        screen = Search("press SearchUI ShowPrevious");
        Assert.Contains("Map10Holder", screen);
        Assert.Contains("MapNameTXT: Map 11", screen);
    }

    [Fact]
    public void Play_FoundByName_OpensOnBoard_ThenLastPlayed()
    {
        PublishTwo();
        Search("press INTROMANAGER ShowSearch");
        Search("press SearchUI SearchType 5");
        // Lower-case "first" finds "First Map".
        game.Run("gui type 1 first");
        Search("gui click OK");
        game.Run("press SearchUI LaunchSingleLevel");

        // The board scene loads only after a delay, so 1.2 seconds are run before it is checked.
        Assert.Contains("scene DungeonBoardRPG", game.Run("wait 1.2"));
        Assert.Equal("First Map", Get("GlobalData.DUNGEON_NAME"));
        Assert.Equal("ONLINELEVELS", Get("GlobalData.GameMode"));
        // The played map's id, 1, is recorded as the last played.
        Assert.Equal("[1]", Get("GlobalData.ListLastPlayed"));

        // From the board, a new search on the last played tab finds that one map only.
        Search("press GAMEMANAGER ToNewSearch");
        string screen = Search("press SearchUI SearchType 4");
        Assert.DoesNotContain("Map2Holder", screen);
        Assert.Contains("MapNameTXT: First Map", screen);
    }

    [Fact]
    public void Playlist_AddTwoAndPlay_WrongListRefused()
    {
        PublishTwo();
        Search("press INTROMANAGER ShowSearch");
        // The puzzle list does not take an RPG map.
        game.Run("press SearchUI OngletList 1");
        game.Run("press SearchUI AddToList");
        // The puzzle list stays empty.
        Assert.Empty(GlobalData.ListName[0]);

        game.Run("press SearchUI OngletList 2");
        // ChangeMain picks a result row; rows run newest first, so adding row 2 and then row 1
        // puts First Map first.
        game.Run("press SearchUI ChangeMain 2");
        game.Run("press SearchUI AddToList");
        game.Run("press SearchUI ChangeMain 1");
        game.Run("press SearchUI AddToList");
        string screen = game.Run("screen maplistname");
        Assert.Contains("maplistname1: First Map", screen);
        Assert.Contains("maplistname2: Second Map", screen);

        game.Run("press SearchUI PlayMyList");
        Assert.Contains("scene DungeonBoardRPG", game.Run("wait 1.2"));
        Assert.Equal("LISTLEVELS", Get("GlobalData.GameMode"));
        // PlayMyList starts the list's first entry, map code 1.
        Assert.Equal("1", Get("GlobalData.MAP_CODE"));
        Assert.Equal("First Map", Get("GlobalData.DUNGEON_NAME"));
    }

    [Fact]
    public void LoadPublish_ByCode_IntoEditor_UnknownCodeKeepsDialog()
    {
        PublishTwo();
        game.Run("press INTROMANAGER GoEditor");
        // SaveMenu 19 opens the dialog for loading a map by its code.
        game.Run("press EDITORMANAGER SaveMenu 19");
        // Code 99 matches no published map, so the dialog stays open and levelToLoad does not
        // change.
        game.Run("gui type 0 99");
        game.Run("gui click Load");
        game.Run("frames 2");
        Assert.Contains("gui Area \"Publish Map\"", game.Run("screen"));
        Assert.NotEqual("OnlineMap", Get("GlobalData.levelToLoad"));

        game.Run("gui type 0 2");
        game.Run("gui click Load");
        game.Run("frames 2");
        Assert.DoesNotContain("gui Area \"Publish Map\"", game.Run("screen"));
        // Code 2 loads Second Map into the editor as an online map.
        Assert.Equal("OnlineMap", Get("GlobalData.levelToLoad"));
        Assert.Equal("Second Map", Get("GlobalData.DUNGEON_NAME"));
    }
}
