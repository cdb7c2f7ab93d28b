/*
 * Drives the rating dialog built by Scenes.RateDialog with touches and checks which stars are lit,
 * which button is active, what is printed and what is stored under Israte.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rating dialog as the example builds it, each touch a press and a release there.
public class ReviewTests
{
    static string Touch(params string[] presses)
    {
        // Debug.Log and Application.OpenURL both print to Console.Out, so redirecting it captures
        // what each touch logs or opens; the old writer is put back before returning.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        foreach (string press in presses)
        {
            Scenes.Frame("down " + press);
            Scenes.Frame("up " + press);
        }
        Console.SetOut(console);
        return output.ToString();
    }

    // The lit stars, then the button shown: Rate or Contact.
    static string Shown()
    {
        // Both buttons are named rate; scene order puts Rate first and Contact second.
        GameObject[] rate = Player.Objects.Where(o => o.name == "rate").ToArray();
        return string.Concat(Player.Objects.Where(o => o.name.StartsWith("Star")).Select(o => o.GetComponent<MeshRenderer>().enabled ? "*" : "-"))
            + (rate[0].activeSelf ? " Rate" : "") + (rate[1].activeSelf ? " Contact" : "");
    }

    [Fact]
    public void A_star_lights_the_stars_up_to_it_and_shows_Rate_or_Contact()
    {
        Scenes.RateDialog();
        // Pixel (350, 350) is world (5, 5), the centre of Star4; pixel (250, 350) is world (-5,
        // 5), the centre of Star2.
        Touch("350 350");
        Assert.Equal("****- Rate", Shown());
        Touch("250 350");
        Assert.Equal("**--- Contact", Shown());
        Assert.Equal("", Touch("250 350"));
    }

    [Theory]
    [InlineData("open market://details?id=com.example.carunblock", 1, "350 350", "300 250")]
    [InlineData("open mailto:feedback@example.com?subject=CarUnblock Rate&body=body", 0, "200 350", "300 250")]
    [InlineData("", 0, "420 420")]
    public void Rate_or_the_Cross_closes_the_dialog(string opened, int rated, params string[] presses)
    {
        Scenes.RateDialog();
        PlayerPrefs.SetInt("Israte", 0);
        Assert.Contains(opened, Touch(presses));
        Assert.Equal(rated, PlayerPrefs.GetInt("Israte"));
        Assert.False(Player.Objects.First(o => o.name == "Review").activeSelf);
    }
}
