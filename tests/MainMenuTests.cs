/*
 * Runs the example program from its main menu scene through Session and checks the printed scene
 * tree. It covers the loading bar revealing figures in turn, the intro video that is closed by a
 * button or ends by itself, and Accept appearing only once the name has three characters. It also
 * checks Tab moving between the input fields, and a language choice that relabels the profile at
 * once and is read back on the next run.
 */
using Xunit;

/// <summary>The main menu: loading, intro, name, Tab and language.</summary>
public class MainMenuTests
{
    [Fact]
    public void LoadingFillsTheBarShowsTheFiguresThenTheMenuAndTheIntro()
    {
        using (Session s = new Session())
        {
            string o = s.Play("frames 14; show Loading; frames 25; show Loading; frames 40; show Loading; wait 1; show MenuFSM; show Intro; wait 1.2; show Intro; press Close; frames 3; inspect Intro; show Menu");
            // Frames add up, so the three shows come after 14, 39 and 79 frames; splitting on the
            // header each show prints leaves shows[0] as the output before the first show and
            // shows[1] to shows[3] as the bar at those three points.
            string[] shows = o.Split("Loading\n");
            Assert.Contains("Figure1", shows[1]);
            Assert.DoesNotContain("Figure2", shows[1]);
            Assert.Contains("Figure2", shows[2]);
            Assert.DoesNotContain("Figure3", shows[2]);
            Assert.Contains("Figure3", shows[3]);
            Assert.Contains("MenuFSM  state SwitchToMenu", o);
            // Line gives the first trimmed line naming Preview; being exactly the bare name, it
            // marks the preview as shown while the intro plays, whereas the later inspect lists it
            // hidden.
            Assert.Equal("Preview", Session.Line(o, "Preview"));
            Assert.Contains("Preview  (hidden)", o);
            Assert.Contains("VideoPlayer: paused, time 0.00", o);
            Assert.Contains("NameInput", o.Substring(o.IndexOf("VideoPlayer")));
            Assert.DoesNotContain("  Intro", o.Substring(o.IndexOf("VideoPlayer")));
        }
    }

    [Fact]
    public void TheIntroEndsByItselfAtTheEndOfTheClip()
    {
        using (Session s = new Session())
        {
            // The menu is shown 2.6 seconds in, while the clip still plays, and again at 5.8
            // seconds, once it has ended.
            string o = s.Play("wait 2.6; show Menu; wait 3.2; show Menu");
            int second = o.LastIndexOf("Menu\n");
            Assert.Contains("Intro", o.Substring(0, second));
            Assert.DoesNotContain("Intro", o.Substring(second));
            Assert.Contains("Profile", o.Substring(second));
        }
    }

    [Fact]
    public void NameAcceptedFromThreeCharactersTabWrapsAndLanguageTranslatesLive()
    {
        using (Session s = new Session())
        {
            // The Profile shows follow typing ab, typing abc and pressing ro, so shows[1] to
            // shows[3] hold those three states.
            string o = s.Play("wait 6; key Tab; show NameInput; type NameInput ab; show Profile; type NameInput abc; show Profile; press Accept; key Tab; show CityInput; key Tab; show NameInput; press ro; show Profile");
            string[] shows = o.Split("Profile\n");
            Assert.DoesNotContain("Accept", shows[1]);
            Assert.Contains("Accept", shows[2]);
            Assert.Equal("abc", s.Pref("Save_Username"));
            Assert.Contains("NameInput  input \"\"  (selected)", o); // Tab with nothing selected goes to the first field
            Assert.Contains("CityInput  input \"\"  (selected)", o);
            Assert.Contains("NameInput  input \"abc\"  (selected)", o);
            Assert.Contains("NameLabel  \"Nume\"", shows[3]);
            Assert.Contains("Flag  sprite ro", shows[3]);
            Assert.Equal("ro", s.Pref("Save_Language"));
            string next = s.Play("wait 6; show Profile");
            Assert.Contains("Flag  sprite ro", next);
            Assert.Contains("NameLabel  \"Nume\"", next);
        }
    }
}
