/*
 * Checks SiteManager's turns and actions on tables with a fixed deal. Each test drives DOTween
 * with Pump and asserts statuses, HP, aims and scores. Every table that Wired builds is recorded
 * so Dispose can stop its game. Queued sequences live in one static list shared by all tests and
 * would otherwise keep running into later ones.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

// Each test runs the real SiteManager with its UI scripts wired as the start wires them, on a
// table dealt card n to site n: A Momotaro, B C D the mates, E the oyabun, F G H the kooni.
public class SiteManagerTests : System.IDisposable
{
    /// <summary>
    /// Every table built during this test, kept so Dispose can stop them.
    /// </summary>
    readonly List<SiteManager> tables = new List<SiteManager>();

    SiteManager Wired()
    {
        SiteManager site = new SiteManager { ButtonCscr = new ButtonController(), CharaMSC = new CharaManager() };
        tables.Add(site);
        return site;
    }

    // The table as Start and the turns leave it, with the statuses of sites A to H.
    SiteManager Table(params int[] statuses)
    {
        SiteManager site = Wired();
        for(int n = 1; n <= 8; n++)
        {
            // Card n on site n fixes the roles, so the tests can name sites by role.
            site.SiteRollCard[n] = n;
            site.SiteHP[n] = 2;
            site.Maybe_Momotaro[n] = site.Maybe_MomoMate[n] = site.Maybe_Kooni[n] = site.Maybe_Oyabun[n] = 25;
        }
        (site.StatusSiteA, site.StatusSiteB, site.StatusSiteC, site.StatusSiteD,
         site.StatusSiteE, site.StatusSiteF, site.StatusSiteG, site.StatusSiteH) =
            (statuses[0], statuses[1], statuses[2], statuses[3], statuses[4], statuses[5], statuses[6], statuses[7]);
        // Round 1 unless a test sets another.
        site.preventTurnNum = 1;
        return site;
    }

    static int[] Statuses(SiteManager s)
    {
        return new[] { s.StatusSiteA, s.StatusSiteB, s.StatusSiteC, s.StatusSiteD, s.StatusSiteE, s.StatusSiteF, s.StatusSiteG, s.StatusSiteH };
    }

    static void Pump(float seconds)
    {
        // seconds × 10 frames of 0.1 s; for example, 4.5 s is 45 frames, which runs past the judge
        // at 4 s.
        for(int frame = 0; frame < seconds * 10; frame++)
        {
            DOTween.ManualUpdate(0.1f, 0.1f);
        }
    }

    // A turn as FinishCPU_Operation starts it: the CPU acts at 1 s and its steps end by 5 s.
    static void PlayTurn(SiteManager site, int order)
    {
        // Sets the order directly, so no wrap or round change happens here.
        site.preventPlayerOrderNum = order;
        site.StartCPU_Operation();
        Pump(5.5f);
    }

    // No game of one test plays on into the next.
    public void Dispose()
    {
        foreach(SiteManager site in tables)
        {
            // With the flag set, FinishCPU_Operation queues no further turn. 11 s outlasts a turn
            // start up to 5 s away, plus its 1 s before acting and up to 4 s of steps.
            site.OniWinFlg = 1;
        }
        Pump(11);
    }

    [Theory]
    [InlineData(4, 1, 4, 1)] // the oyabun's role is open: it is attacked
    [InlineData(2, 1, 4, 2)] // the oyabun is tagged: it is guessed
    [InlineData(1, 2, 4, 2)] // the oyabun is the only untagged site: it is guessed
    public void MomoTurn_GoesForTheOyabun(int oyabun, int others, int oyabunAfter, int oyabunHP)
    {
        // Mate B plays and E is the oyabun. If E is open, it is hit from HP 2 to 1 and stays at 4;
        // otherwise it is guessed right and opens with HP 2.
        SiteManager site = Table(others, others, others, others, oyabun, others, others, others);

        PlayTurn(site, 2);

        Assert.Equal(oyabunAfter, site.StatusSiteE);
        Assert.Equal(oyabunHP, site.SiteHP[5]);
    }

    [Fact]
    public void OyabunTurn_AttacksMomocchi_ElseTheOniTeamWins()
    {
        // Momotaro is open with HP 1 on the oyabun's turn, so the hit takes it to 0.
        SiteManager site = Table(4, 1, 1, 1, 1, 1, 1, 1);
        site.SiteHP[1] = 1;
        PlayTurn(site, 5);
        Assert.Equal(0, site.SiteHP[1]);

        // Every other site is open and the oyabun is untagged, so the oni team wins. The 6 s more
        // start no turn, so E stays active.
        SiteManager over = Table(3, 3, 3, 3, 1, 3, 3, 3);
        PlayTurn(over, 5);
        Pump(6);
        Assert.Equal(1, over.OniWinFlg);
        Assert.Equal(5, over.NowActiveSiteN);
    }

    [Fact]
    public void KooniTurn_GuessesASlippedMateInRound2_AttacksAnOpenMateInRound3()
    {
        // Round 2 on kooni F's turn: C has slipped and is tagged, so it is guessed and opened. B
        // is tagged without a slip and stays at 2.
        SiteManager site = Table(1, 2, 2, 1, 1, 1, 1, 1);
        site.UkkariFlg[3] = 1;
        site.preventTurnNum = 2;
        PlayTurn(site, 6);
        Assert.Equal((2, 4), (site.StatusSiteB, site.StatusSiteC));

        // Round 3 with mate C open: F attacks it, taking its HP from 2 to 1.
        SiteManager late = Table(1, 1, 4, 1, 1, 1, 1, 1);
        late.preventTurnNum = 3;
        PlayTurn(late, 6);
        Assert.Equal(1, late.SiteHP[3]);
    }

    [Fact]
    public void MomoMateYakuwariAte_WithConviction_OpensTheLastClosedMate()
    {
        // F is active and D is the only mate not yet open; 4.5 s runs past the judge at 4 s.
        SiteManager site = Table(4, 4, 4, 2, 4, 4, 4, 4);
        site.NowActiveSiteN = 6;
        site.NowActiveSiteStatus = 4;

        site.MomoMateYakuwariAte_WithConviction();
        Pump(4.5f);

        Assert.Equal(4, site.StatusSiteD);
    }

    [Fact]
    public void MomotaroYakuwariAte_WithConviction_OpensTheLastUntaggedMomotaro()
    {
        // A is the only untagged site, and the test expects it to open as Momotaro.
        SiteManager site = Table(1, 2, 2, 2, 2, 2, 2, 2);
        site.NowActiveSiteN = 6;
        site.NowActiveSiteStatus = 2;

        site.MomotaroYakuwariAte_WithConviction();
        Pump(4.5f);

        Assert.Equal(4, site.StatusSiteA);
    }

    [Fact]
    public void MaybeOyabun_Ate_TakesTheHighestUntaggedSiteAboveTwentyFive()
    {
        // A is active, and C, E and F score 35, but F is tagged. The test expects E, the highest
        // untagged site, to be guessed, opened and set to -1, while C keeps 35.
        SiteManager site = Table(1, 1, 1, 1, 1, 2, 1, 1);
        site.NowActiveSiteN = 1;
        site.Maybe_Oyabun[3] = site.Maybe_Oyabun[5] = site.Maybe_Oyabun[6] = 35;

        site.MaybeOyabun_Ate();
        Pump(4.5f);

        Assert.Equal(5, site.AimedSiteN);
        Assert.Equal(4, site.StatusSiteE);
        Assert.Equal(new[] { 35, -1, 35 }, new[] { site.Maybe_Oyabun[3], site.Maybe_Oyabun[5], site.Maybe_Oyabun[6] });
    }

    [Fact]
    public void Start_DealsTheCards_AndHandsTheTurnOnRoundAfterRound()
    {
        SiteManager site = Wired();
        // Seed 3 fixes the deal and the CPU's random picks for this run.
        Random.InitState(3);

        site.Start();
        // Whatever the shuffle, each of cards 1..8 appears exactly once.
        Assert.Equal(Enumerable.Range(1, 8), site.SiteRollCard.Skip(1).OrderBy(card => card));
        Assert.Equal(1, site.NowActiveSiteN);

        // The assertions fit turns 6 s apart: B's turn has begun by 6.5 s, and the ninth turn (A
        // in round 2) by 48.5 s in all.
        Pump(6.5f);
        Assert.Contains(Statuses(site), status => status != 1);
        Assert.Equal((1, 2), (site.preventTurnNum, site.NowActiveSiteN));

        Pump(42);
        Assert.Equal((2, 1), (site.preventTurnNum, site.NowActiveSiteN));
    }

    [Fact]
    public void RoleGuessJudgedWrong_ChangesNoStatus()
    {
        // A is active and C (card 3, a mate) is the only other untagged site. The oyabun guess
        // lands on C, is wrong and leaves every status as it was.
        SiteManager site = Table(1, 2, 1, 2, 2, 2, 2, 2);
        site.NowActiveSiteN = 1;

        site.AtezuppoOyabun_Ate();
        Pump(4.5f);

        Assert.Equal(3, site.AimedSiteN);
        Assert.Equal(new[] { 1, 2, 1, 2, 2, 2, 2, 2 }, Statuses(site));
    }

    [Fact]
    public void Question_TagsTheTarget_AndRaisesTheNamedMaybe_UntilNoOneIsLeft()
    {
        // Kooni F is the only untagged site besides the active A. Kooni favour the oyabun group,
        // whose one site E goes from 25 to 35. The second call finds no target and changes
        // nothing.
        SiteManager site = Table(2, 2, 2, 2, 2, 1, 2, 2);
        site.NowActiveSiteN = 1;

        site.WhatIsYourFavorite_Question();
        Assert.Equal(2, site.StatusSiteF);
        Assert.Equal(35, site.Maybe_Oyabun[5]);

        site.WhatIsYourFavorite_Question();
        Assert.All(Statuses(site), status => Assert.Equal(2, status));
        Assert.Equal(35, site.Maybe_Oyabun[5]);
    }

    [Fact]
    public void Counts_OnAMixedTable()
    {
        // Tagged or beyond: B, C, D, E, G, H = 6. Open: C, D, G = 3. Unopened mates: B = 1.
        // Unopened kooni: F, H = 2.
        SiteManager site = Table(1, 2, 3, 4, 2, 1, 4, 2);

        site.CheckKifudaProgressTotal();
        site.CheckKurunProgressTotal();
        site.Sum_InokoriMate();
        site.Sum_InokoriKooni();

        Assert.Equal((6, 3, 1, 2), (site.KifudaProgressTotal, site.KurunProgressTotal, site.InokoriMate, site.InokoriKooni));
    }

    [Fact]
    public void SearchMomoOniCommon_NeverPicksMomotaroTheOyabunOrTheActiveSite()
    {
        // F is active and the status is 2. A (card 1) and E (card 5) are excluded, leaving only C,
        // so every seed must pick card 3.
        SiteManager site = Table(2, 1, 2, 1, 2, 2, 1, 1);
        site.NowActiveSiteN = 6;

        for(int seed = 1; seed <= 20; seed++)
        {
            Random.InitState(seed);
            // Cleared on each pass so that a miss would show as 0.
            site.PushedBtnFlg = 0;
            site.SearchMomoOniCommon(2);
            Assert.Equal((1, 3), (site.PushedBtnFlg, site.RollFNum));
        }
    }

    [Fact]
    public void MaybeMomoMate_Ate_TakesATaggedSite_NotTheActiveOrAnOpenOne()
    {
        // Active H is skipped and F is open, so scanning down from H, D is the first site to
        // qualify. Card 4 is a mate, so the guess is right and D's score becomes -1.
        SiteManager site = Table(1, 1, 1, 2, 1, 3, 1, 1);
        site.NowActiveSiteN = 8;
        site.Maybe_MomoMate[4] = site.Maybe_MomoMate[6] = site.Maybe_MomoMate[8] = 35;

        site.MaybeMomoMate_Ate();
        Pump(4.5f);

        Assert.Equal(4, site.StatusSiteD);
        Assert.Equal(-1, site.Maybe_MomoMate[4]);
    }
}
