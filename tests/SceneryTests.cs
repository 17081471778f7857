// Menu background, skybox, screen placement, platform switch and the phone number check.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class SceneryTests : Play
{
    [Fact]
    public void MenuPieceScrollsSpawnsOneCopyAndGoes()
    {
        GameObject piece = O("MenuGeo");
        Transform mover = O("Mover").transform;
        // The mover, set at z 1, is put back to z 0 and moves right 2 units a second, while the
        // piece scrolls left at the same speed.
        mover.position = new Vector3(0, 3, 1);
        Engine.Run(1);
        Assert.Equal(2, piece.transform.position.x, 1);
        Assert.Equal(2, mover.position.x, 1);
        Assert.Equal(0, mover.position.z);
        // Once the piece passes x 0 a copy appears 8 units to its right; untagging both leaves no
        // object tagged MenuGeo, so only one copy was made.
        RunUntil(() => piece.transform.position.x < -0.1f);
        piece.tag = "Untagged";
        GameObject copy = GameObject.FindWithTag("MenuGeo");
        Assert.Equal(piece.transform.position.x + 8, copy.transform.position.x, 1);
        copy.tag = "Untagged";
        Assert.Null(GameObject.FindWithTag("MenuGeo"));
        float x = copy.transform.position.x;
        Engine.Run(1);
        Assert.Equal(x - 2, copy.transform.position.x, 3);
        // The piece is destroyed when it reaches about x -4, which the copy, 8 to its right, shows
        // as near x 4.
        RunUntil(() => piece == null);
        Assert.InRange(copy.transform.position.x - 8, -4.1f, -3.9f);
    }

    [Fact]
    public void SkyboxSetByLevel1OrKept()
    {
        // Level1 puts its own sky in place of a missing skybox; with skyMaterial cleared, the
        // skybox already set is kept.
        RenderSettings.skybox = null;
        Scenes.Load(1);
        Engine.Run(0.02f);
        Assert.Same(Scenes.Sky, RenderSettings.skybox);
        var other = new Material();
        RenderSettings.skybox = other;
        Scenes.Load(1);
        Of<ChangeSkyboxMaterial>("Camera").Set("skyMaterial", null);
        Engine.Run(0.02f);
        Assert.Same(other, RenderSettings.skybox);
    }

    [Fact]
    public void MarkerStandsAtItsScreenPoint()
    {
        Scenes.Load(1);
        // The point a quarter across and halfway up the screen, 10 units deep, is worked out
        // before the frame in which the marker places itself.
        Vector3 expected = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 4f, Screen.height / 2f, 10));
        Engine.Run(0.02f);
        Assert.True(expected == O("Marker").transform.position);
    }

    [Fact]
    public void PlatformSwitchHidesOnlyOnListedPlatforms()
    {
        Scenes.Load(1);
        // TouchButtons is hidden on this desktop platform. The new object is built inactive so its
        // list holds only Android before it wakes, and on a desktop it stays active.
        Assert.False(O("TouchButtons").activeSelf);
        var mobile = new GameObject("MobileOnly");
        mobile.SetActive(false);
        mobile.AddComponent<PlatformDependentSwitch>().Set("platformList", new List<RuntimePlatform> { RuntimePlatform.Android });
        mobile.SetActive(true);
        Assert.True(mobile.activeSelf);
    }

    [Fact]
    public void PhoneNumberBuildsAsTypedAndRefusesLetters()
    {
        TMP_InputValidator validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        // Each accepted digit is returned as typed while the text is built in the form (123)
        // 456-7890 with pos at its end; a letter gives '\0' and leaves the text as it was.
        foreach (char digit in "1234567890") Assert.Equal(digit, validator.Validate(ref text, ref pos, digit));
        Assert.Equal("(123) 456-7890", text);
        Assert.Equal(text.Length, pos);
        Assert.Equal('\0', validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal("(123) 456-7890", text);
    }
}
