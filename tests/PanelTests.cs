/*
 * Drives the City scene through Session and checks the texts printed for the statistics,
 * budget-split, tasks, map and news panels, the debug views and the saved PlayerPrefs. Each test
 * gets its own save folder, so a second Play in the same test is a new run that resumes from what
 * the first saved. Outputs are cut at the header a show prints, so each piece holds what followed
 * one command, including any later output that has no header of its own in the split.
 */
using System;
using Xunit;

/// <summary>The City scene's panels: tax, budget split, next year, tasks, map, news ticker, debug views.</summary>
public class PanelTests
{
    [Fact]
    public void TaxSliderRecomputesTheDomainsTotalsAndAlerts()
    {
        using (Session s = new Session())
        {
            // o[1] is the panel at the starting 0.05 tax that the debug test also reads; o[2] runs
            // to the end, so it also holds the later Happiness show.
            string[] o = s.Play("press StatisticsPanelBtn; show StatisticsPanel; slide TaxSlider 0.1; show StatisticsPanel; show Happiness", "City").Split("StatisticsPanel\n");
            Assert.Contains("TotalBudget  \"€ 41,945,980\"", o[1]);
            // (people x employment + buildings) x (1 - crime) x tax, 10% of it to health.
            Assert.Contains("TaxPercent  \"10.00 %\"", o[2]);
            Assert.Contains("TotalBudget  \"€ 75,260,500\"", o[2]);
            Assert.Contains("labelStat1  \"0.75 M\"\n    labelStat2  \"0.72 M\"\n    labelStat3  \"0.03 M\"", o[2]);
            // In these figures the overall is income minus expenses: 75.26 − 22.39 = 52.87.
            Assert.Contains("TotalIncome  \"75.26 M\"\n  TotalExpenses  \"22.39 M\"\n  TotalOverall  \"52.87 M\"", o[2]);
            Assert.Contains("HealthAlerts  \"0\"", o[2]);
            Assert.Contains("CultureAlerts  \"1\"", o[2]);
            Assert.Contains("ProcentTxt  \"94%\"", o[2]);
        }
    }

    [Fact]
    public void BudgetSplitShowsShareAndAmountAndPullsBackPastNinetyPercent()
    {
        using (Session s = new Session())
        {
            // o[1] holds the panel after Business went to 0.5 and Health to 0.1, plus the
            // Happiness show; o[2] holds it after Health was pushed to 0.5.
            string[] o = s.Play("press BalancePanelBtn; slide Business/Slider 0.5; slide Health/Slider 0.1; show BalancePanel; show Happiness; slide Health/Slider 0.5; show BalancePanel", "City").Split("BalancePanel\n");
            Assert.DoesNotContain("BalanceAlert", o[1]);
            // At 0.1, Health's amount is 10 % of the 41,945,980 starting budget: 4,194,598.
            Assert.Contains("slider 0.1 (0..1)\n      Handle Slide Area\n        Handle  sprite GreenHandle\n    TxtProcent  \"10 %\"\n    TxtSuma  \"€ 4,194,598\"", o[1]);
            Assert.Contains("Handle  sprite RedHandle\n    TxtProcent  \"1 %\"", o[1]);
            Assert.Contains("ProcentTxt  \"90%\"", o[1]);
            // The others hold 0.72 of the 0.9 cap: the move to 0.5 is pulled back to 0.18.
            Assert.Contains("BalanceAlert", o[2]);
            // The pulled-back value is the cap minus the others' share: 0.9 − 0.72 = 0.18.
            Assert.Contains("slider 0.18 (0..1)", o[2]);
            Assert.Contains("TxtProcent  \"18 %\"\n    TxtSuma  \"€ 7,550,278\"", o[2]);
        }
    }

    [Fact]
    public void NextYearSavesRollsTheReserveOverAndTheStormGoesInYearTwo()
    {
        using (Session s = new Session())
        {
            // The new year keeps the panels on the live budget and the news reel as it was.
            string o = s.Play("press BalancePanelBtn; press Close; press NextYearBtn; show CongratsWindow; press Close; press Continue; wait 1.5; show City; press Skip; "
                + "press BalancePanelBtn; show ReserveBudget; slide Health/Slider 0; press Close; press StatisticsPanelBtn; show StatisticsPanel/Health; show NewsReel; press Close; press NextYearBtn; show City; show TopBar/Year", "City");
            // The shown year starts from the machine's calendar year, so the label is expected one
            // higher after the first year ends and two higher after the second, while the
            // Save_Year pref reads 2.
            int year = DateTime.Now.Year;
            Assert.Contains("Year  \"" + (year + 1) + "\"", o);
            // Splitting on the City header gives the scene after the first year turned, with the
            // storm, and after the second, without it.
            Assert.Contains("Storm(Clone)", o.Split("City\n")[1]);
            Assert.Contains("ReserveBudget  \"€ 8 M\"", o);
            Assert.Contains("labelStat1  \"0 M\"", o);
            Assert.DoesNotContain("Story2", o);
            Assert.DoesNotContain("Storm(Clone)", o.Split("City\n")[2]);
            Assert.Contains("Year  \"" + (year + 2) + "\"", o.Split("City\n")[2]);
            Assert.Equal("2", s.Pref("Save_Year"));
            Assert.Equal("1", s.Pref("HasSave"));
            // Leftover: the year-1 reserve (4,194,598.5 x 2) and health's unassigned 1% (419,459.8).
            Assert.StartsWith("0.05_8808656_0_", s.Pref("Save_Budget"));
        }
    }

    [Fact]
    public void UnhappyCityLosesClearsTheSaveRestartsAndANewGameStartsTasksAtZero()
    {
        using (Session s = new Session())
        {
            // A 0.01 tax drives happiness to 0 %, so ending the year shows the failure window with
            // the year already advanced, and Restart returns to the menu.
            string o = s.Play("press NextYearBtn; press Close; press Continue; wait 1.5; press Skip; press StatisticsPanelBtn; slide TaxSlider 0.01; press Close; show Happiness; press NextYearBtn; show FailureWindow; show TopBar/Year; press Restart; frames 2; show MenuFSM", "City");
            Assert.Contains("ProcentTxt  \"0%\"", o);
            Assert.Contains("Year  \"" + (DateTime.Now.Year + 1) + "\"", o);
            Assert.Contains("MenuFSM  state", o);
            // The lost game removes HasSave, and the fresh City run afterwards reads tasks points
            // 0 from the saved prefs.
            Assert.Null(s.Pref("HasSave"));
            Assert.Contains("Points  \"0\"", s.Play("press TasksPanelBtn; show TasksPanel/Points", "City"));
            Assert.Equal("0", s.Pref("TasksPoints"));
        }
    }

    [Fact]
    public void TasksWindowGivesPointsAndTicksCountsUpSavesAndResetsTheList()
    {
        using (Session s = new Session())
        {
            // The first show comes right after the year ends, before the counting; the 29-second
            // wait lets the counter reach the total, which stays saved after ResetList clears the
            // list.
            string o = s.Play("press NextYearBtn; show TasksPanel; wait 29; show TasksPanel/Points; press ResetList; show Objectives", "City");
            string[] shows = o.Split("TasksPanel\n");
            // Happiness 0.385 / 10 x 100 = 3 steps of 100, pollution none; 14400 in all, 10 a frame.
            Assert.Contains("Happiness\n      Name  \"Happiness\"\n      Tick\n      Points\n        PointsText  \"+300\"", shows[1]);
            Assert.Contains("Tick  (hidden)\n      Points\n        PointsText  \"100\"", shows[1]);
            Assert.Contains("PointsText  \"+9500\"", shows[1]);
            Assert.Contains("Points  \"10\"", shows[1]);
            Assert.Contains("Points  \"14400\"", o);
            Assert.Equal("14400", s.Pref("TasksPoints"));
            // After ResetList no objective row keeps a + award, yet the next run reads the 14400
            // points back.
            Assert.DoesNotContain("+", o.Substring(o.LastIndexOf("Objectives")));
            Assert.Contains("Points  \"14400\"", s.Play("press TasksPanelBtn; show TasksPanel/Points", "City"));
        }
    }

    [Fact]
    public void MapShowsWholeMillionsAndOneRegionAndPreviewAtATime()
    {
        using (Session s = new Session())
        {
            // The three pieces are the map at first, after pressing N and after pressing W;
            // opening a region hides the budget images, and a second region replaces the first.
            string[] o = s.Play("press MapPanelBtn; show MapPanel; press N; show MapPanel; press W; show MapPanel", "City").Split("MapPanel\n");
            Assert.Contains("Value  \"€ 41 M\"", o[1]);
            Assert.Contains("Value  \"€ 37 M\"", o[1]);
            Assert.Contains("Map  sprite MapNorth", o[2]);
            Assert.Contains("PopUpNorth\n  OverlayNorth\n  PreviewNorth", o[2]);
            Assert.DoesNotContain("ImgBudget", o[2]);
            Assert.Contains("Map  sprite MapWest", o[3]);
            Assert.Contains("PopUpWest\n  OverlayWest\n  PreviewWest", o[3]);
            Assert.DoesNotContain("North", o[3]);
        }
    }

    [Fact]
    public void NewsReelScrollsRecyclesAndAnAlertStoryTakesTheRigToTheBuilding()
    {
        using (Session s = new Session())
        {
            // Splitting on the reel's property line gives the reel at start and after 4.2 seconds;
            // the last piece also holds the camera rig inspected 0.6 seconds after pressing the
            // alert story's location button.
            string[] o = s.Play("show NewsReel; wait 4.2; show NewsReel; press PinStory0/Location; wait 0.6; inspect CameraRig", "City").Split("NewsReel  ");
            Assert.StartsWith("padding.left 0\n  Story0", o[1]);
            // By then the padding has moved 9 units left, and Story0 has scrolled out and been
            // recycled, leaving only the pinned alert story of that name.
            Assert.StartsWith("padding.left -9\n  Bracket0", o[2]);
            Assert.DoesNotContain("Story0", o[2].Replace("PinStory0", ""));
            Assert.Contains("PinStory0  \"A building's maintenance is not paid\"\n    Location  (button)", o[2]);
            Assert.Contains("position (-70.00, 0.00, -20.00)", o[2]);
        }
    }

    [Fact]
    public void PaidAlertsLeaveTheNewsAndAnUnpaidOneIsToldOnce()
    {
        using (Session s = new Session())
        {
            // At 10% tax only Culture stays unpaid, however often the budgets are recomputed.
            string o = s.Play("press StatisticsPanelBtn; slide TaxSlider 0.1; slide TaxSlider 0.05; slide TaxSlider 0.1; press Close; "
                + "wait 4.4; show NewsReel; wait 4.4; show NewsReel; wait 4.4; show NewsReel; press PinStory0/Location; wait 0.6; inspect CameraRig", "City");
            // No reel may list both pinned alerts, so the unpaid Culture alert appears alone and
            // is told once despite the three tax changes.
            foreach (string reel in o.Split("NewsReel  "))
                Assert.False(reel.Contains("PinStory0") && reel.Contains("PinStory1"));
            Assert.Contains("The mayor opens the new city year", o.Substring(o.LastIndexOf("NewsReel")));
            // The rig now stops at (-30, 0, -20), not at the (-70, 0, -20) building of the
            // maintenance alert.
            Assert.Contains("position (-30.00, 0.00, -20.00)", o);
        }
    }

    [Fact]
    public void DebugViewsFollowTheBudgetAndTheCityTotals()
    {
        using (Session s = new Session())
        {
            // o[0] holds the debug inspect at frame 1; o[1] holds the first totals and then the
            // inspect after raising tax to 0.1; o[2] holds the totals at 0.1 tax and the pollution
            // after Business was set to 0.
            string[] o = s.Play("frames 1; inspect DebugBudgetProps; show GlobalParamsDebug; press StatisticsPanelBtn; slide TaxSlider 0.1; inspect DebugBudgetProps; show GlobalParamsDebug; "
                + "press Close; press BalancePanelBtn; slide Business/Slider 0; show TotalPollution", "City").Split("GlobalParamsDebug\n");
            Assert.Contains("mTotalIncome_TaxLevel = \"41,945,980, 0.05\"", o[0]);
            Assert.Contains("TotalPopulation  \"146,400\"", o[1]);
            Assert.Contains("TotalUnhappiness  \"89,998\"", o[1]);
            Assert.Contains("mTotalIncome_TaxLevel = \"75,260,500, 0.1\"", o[1]);
            // Raising tax from 0.05 to 0.1 drops total unhappiness from 89,998 to 8,333.
            Assert.Contains("TotalUnhappiness  \"8,333\"", o[2]);
            // Unpaid polluters grow their pollution, and the total rises by the growth.
            Assert.Contains("TotalPollution  \"241,787\"", o[2]);
        }
    }
}
