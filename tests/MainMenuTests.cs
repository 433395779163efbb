using System.IO;
using System.Linq;
using Xunit;

public class MainMenuTests : Game
{
    [Fact]
    public void NewGameWritesTheSixSaveFilesAndOpensTheDashboard()
    {
        string screen = Play(NewGame().Append("look"));

        Assert.Contains("== Dashboard ==", screen);
        Assert.Equal("123456789", Saved(GlobalSettings.SAVE_FILE)[0]);
        Assert.DoesNotContain("secret123", File.ReadAllText(Path.Combine(folder, GlobalSettings.SAVE_FILE)));
        Assert.Equal(new[] { "123456789", "Budi", "1", "0", "-1" }, Saved(GlobalSettings.PLAYER_DATA));
        Assert.Equal(13, Saved(GlobalSettings.PLAYER_BADGE).Length);
        Assert.Equal(new[] { "123456789", "1", "0", "0", "0", "0", "0", "0", "0" }, Saved(GlobalSettings.PLAYER_INVENTORY));
        Assert.Equal(new[] { "123456789", "0", "0" }, Saved(GlobalSettings.PLAYER_EXP_COIN));
        Assert.Equal(new[] { "123456789", "0", "0" }, Saved(GlobalSettings.PLAYER_PROGRESS));
        Assert.StartsWith("123456789,0,0", File.ReadAllText(Path.Combine(folder, GlobalSettings.LOGIN_SESSION)));
    }

    [Theory]
    [InlineData("123456789", "Bu,di", "secret123", "secret123", "A field should not contain commas ','!")]
    [InlineData("123456789", "Budi123456789", "secret123", "secret123", "Your name and password should not contain your NIM!")]
    [InlineData("123456789", "Budi", "secret123", "secret124", "Password does not match")]
    [InlineData("12345", "Budi", "secret123", "secret123", "NIM is invalid!\nA NIM is your student ID number (9 characters long, numeric)")]
    [InlineData("abcdefghi", "Budi", "secret123", "secret123", "NIM is invalid!\nA NIM is your student ID number (9 characters long, numeric)")]
    [InlineData("123456789", "Budi", "short", "short", "Your password is too weak!\nA password's minimum length is 8 characters long")]
    [InlineData("123456789", "", "secret123", "secret123", "Please don't leave any textfield empty!")]
    public void NewGameRefusesBadInput(string nim, string name, string password, string repeat, string notice)
    {
        Play("click NewGameButton", "type NimField " + nim, "type NameField " + name, "type PasswordField " + password,
            "type RepeatField " + repeat, "click CreateButton");

        Assert.Equal(notice, Shown("Notification"));
        Assert.True(IsShown("PopUp"));
        Assert.False(IsShown("CharacterPanel"));
    }

    [Fact]
    public void NewGameRefusesASavedNimAndAMissingCharacter()
    {
        Play(NewGame());
        Play(NewGame(name: "Sari").Take(6));
        Assert.Equal("NIM already exists!", Shown("Notification"));

        Play(NewGame(nim: "987654321").Take(6).Append("click ConfirmButton"));
        Assert.Equal("Please select a character first!", Shown("Notification"));
        Assert.Null(Saved(GlobalSettings.PLAYER_DATA, "987654321"));
    }

    [Fact]
    public void LoadGameLogsInWithTheRightPairOnly()
    {
        Play(NewGame());
        Play(LoadGame(password: "secret124"));
        Assert.Equal("Incorrect password!", Shown("Notification"));
        Play(LoadGame(nim: "987654321"));
        Assert.StartsWith("Wrong NIM!", Shown("Notification"));
        Play(LoadGame(nim: ""));
        Assert.Equal("Don't leave any textfield blank!", Shown("Notification"));

        string screen = Play(LoadGame());
        Assert.Contains("== Dashboard ==", screen);
        Assert.StartsWith("123456789,0,0", File.ReadAllText(Path.Combine(folder, GlobalSettings.LOGIN_SESSION)));

        //a save made before passwords were hashed
        Save(GlobalSettings.SAVE_FILE, "123456789", "123456789,secret123");
        Assert.Equal("Dashboard", LastScene(Play(LoadGame())));
    }

    [Fact]
    public void CreditsGoBackAndExitAsksFirst()
    {
        Play("click CreditsButton", "look", "click CreditsBackButton", "click ExitButton", "click NoButton");
        Assert.True(IsShown("MainPanel"));
        Assert.False(IsShown("PopUp"));
        Assert.Contains("CreditsText", screen.ToString());

        Play("click ExitButton", "click YesButton", "click CreditsButton");
        Assert.True(UnityEngine.Engine.QuitRequested);
        Assert.True(IsShown("MainPanel"));
    }
}
