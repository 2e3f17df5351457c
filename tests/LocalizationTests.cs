// The settings' language dropdown, and the I2 components no window uses, built in a running game as a scene would.
using System.Collections.Generic;
using Host;
using I2.Loc;
using LanvaRa.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

/// <summary>
/// Builds I2 localization parts inside the running game and reads the resulting text back through
/// the screen.
/// </summary>
public class LocalizationTests
{
    /// <summary>
    /// Supplies values for the VERSION and BUILD placeholders and null for every other name.
    /// </summary>
    public class BuildParameters : RegisterGlobalParameters
    {
        public override string GetParameterValue(string name) => name == "VERSION" ? "2.5" : name == "BUILD" ? "42" : null;
    }

    public class Caption : MonoBehaviour
    {
        public LocalizedString Text;
        /// <summary>
        /// Assigning the LocalizedString to a string gives its term's translation in the current
        /// language.
        /// </summary>
        void Start() => GetComponent<TextMeshProUGUI>().text = Text;
    }

    [Fact]
    public void LanguageDropdownTurnsEveryTextFrenchAtOnce()
    {
        var s = Game.Playing();
        s.Run("press Settings");
        // Choosing French in the dropdown relabels the HUD and Settings in the same step, without
        // closing the window.
        var screen = s.Run("select Language 1");
        var hud = HostJobTests.Section(screen, "HudWindow");
        foreach (var text in new[] { "Publicité", "Temps  00:00", "Coups  0", "[Play \"Jouer\"]", "[Undo \"Annuler\"]" })
            Assert.Contains(text, hud);
        var settings = HostJobTests.Section(screen, "SettingsWindow");
        // Button names stay English and only their captions change; the version line is the same
        // in both languages.
        foreach (var text in new[] { "Paramètres\n", "[x] Sounds \"Sons\"", "Language \"Langue\": 0 English <1 French>", "Version 1.0 (1)", "[Done \"Terminé\"]" })
            Assert.Contains(text, settings);
        s.Run("press Done");
        // Statistics use the French decimal comma.
        Assert.Contains("Taux de victoire  0,00%", s.Run("press Statistics"));
        s.Run("press Done");
        s.Run("press Settings");
        screen = s.Run("select Language 0");
        Assert.Contains("Time  00:00", screen);
        Assert.Contains("[x] Sounds \"Sounds\"", screen);
        Assert.Contains("Version 1.0 (1)", screen);
    }

    [Fact]
    public void SetLanguageAppliesAKnownLanguageAndIgnoresAnUnknownOne()
    {
        var s = Game.Start();
        var button = new GameObject("LanguageButton").AddComponent<SetLanguage>();
        button._Language = "French";
        // A known language name switches the language.
        button.ApplyLanguage();
        Assert.Contains("[LetsPlay \"C'est parti !\"]", s.Screen());
        button._Language = "Klingon";
        // An unknown name leaves French in place.
        button.ApplyLanguage();
        Assert.Contains("[LetsPlay \"C'est parti !\"]", s.Screen());
        button._Language = "English (Canada)";
        // A regional English name still switches back to English.
        button.ApplyLanguage();
        Assert.Contains("[LetsPlay \"Let's play!\"]", s.Screen());
    }

    [Fact]
    public void LocalizeDropdownOptionsFollowTheLanguageAndCatchUpWhenShownAgain()
    {
        var s = Game.Playing();
        s.Run("press Settings");
        // A new dropdown is added to the open settings window. Its options come from the two
        // terms, and its label has no term, so it shows empty.
        var answer = Build.UI("Answer", s.UI.GetWindow<SettingsWindow>().transform).gameObject;
        answer.AddComponent<Dropdown>();
        answer.AddComponent<LocalizeDropdown>()._Terms = new List<string> { "YES_BUTTON", "NO_BUTTON" };
        // One frame lets the new components start before the dropdown is read.
        s.Frame();
        Assert.Contains("Answer \"\": 0 Yes <1 No>", s.Run("select Answer 1"));
        Assert.Contains("Answer \"\": 0 Oui <1 Non>", s.Run("select Language 1"));
        s.Run("press Done");
        // The language changes while the window is closed, so reopening Settings must bring the
        // options up to date.
        LocalizationManager.CurrentLanguage = "English";
        Assert.Contains("Answer \"\": 0 Yes <1 No>", s.Run("press Settings"));
    }

    [Fact]
    public void GlobalParametersFillLocalizedTextsOnlyWhileEnabled()
    {
        var s = Game.Playing();
        s.Run("press Settings");
        // A footer using VERSION_LABEL is added; until a parameter provider exists, its
        // placeholders stay raw.
        Build.Text("Footer", s.UI.GetWindow<SettingsWindow>().transform, "VERSION_LABEL");
        s.Frame();
        Assert.Contains("Version {[VERSION]} ({[BUILD]})", s.Screen());
        var parameters = new GameObject("Parameters").AddComponent<BuildParameters>();
        var screen = s.Screen();
        // Adding the provider fills the footer at once, while the settings' own version line keeps
        // 1.0 (1).
        Assert.Contains("Version 2.5 (42)", screen);
        Assert.Contains("Version 1.0 (1)", screen);
        parameters.gameObject.SetActive(false);
        // Once the provider is disabled, re-localizing on a language change leaves the
        // placeholders raw again.
        Assert.Contains("Version {[VERSION]} ({[BUILD]})", s.Run("select Language 1"));
    }

    [Fact]
    public void LocalizedStringTranslatesItsTermAndAppliesGlobalParameters()
    {
        var s = Game.Start();
        new GameObject("Parameters").AddComponent<BuildParameters>();
        // French is set before the captions are created, so their Start reads French.
        LocalizationManager.CurrentLanguage = "French";
        var tutorial = s.UI.GetWindow<TutorialWindow>().transform;
        foreach (var term in new[] { "QUIT_TITLE", "VERSION_LABEL" })
            Build.Text(term, tutorial).gameObject.AddComponent<Caption>().Text = term;
        s.Frame();
        var screen = HostJobTests.Section(s.Screen(), "TutorialWindow");
        Assert.Contains("Quitter", screen);
        Assert.Contains("Version 2.5 (42)", screen);
    }
}
