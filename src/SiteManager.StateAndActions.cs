/*
 * Runs an eight-site hidden-role table game that the CPU plays turn by turn. Start deals cards
 * 1..8 at random, resets every site and starts turn one. Each turn records the active site's state
 * and, one second later, hands off to PushActButton_byCPU. FinishCPU_Operation waits five seconds
 * and then passes the turn to the next site, wrapping from H to A into a new round. Guesses and
 * attacks are DOTween sequences of callbacks at multiples of MessageOkuriTime: aim, then declare
 * or damage, then judge. Sites are numbered 1..8 throughout, index 0 of the per-site arrays is
 * unused, and a search that returns 0 found no site.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class SiteManager : MonoBehaviour
{
    //シーンでつながるUIスクリプト
    public ButtonController ButtonCscr;
    /// <summary>
    /// Both scripts must be set before any action runs: UnmaskCommon calls ButtonCscr and
    /// YouAreHoge calls CharaMSC.
    /// </summary>
    public CharaManager CharaMSC;

    //メッセージ送りの時間（秒）：行動の各ステップはこの倍数で進む
    public float MessageOkuriTime = 0.5f;

    //サイトのステータス 1:札無し 2:木札ON 3:カードオープン 4:役割オープン
    public int StatusSiteA, StatusSiteB, StatusSiteC, StatusSiteD, StatusSiteE, StatusSiteF, StatusSiteG, StatusSiteH;

    //サイトごとの値 [1]..[8] = サイトA..H（[0]は使わない）
    public int[] SiteRollCard = new int[9];//役割カード 1:ももたろう 2,3,4:いぬ・さる・きじ 5:おにのおやぶん 6,7,8:こおに
    /// <summary>
    /// Starts at 2 for every site; each attack lowers it by one, never below 0.
    /// </summary>
    public int[] SiteHP = new int[9];
    /// <summary>
    /// Set to 1 when a questioned site lets its role slip; UkkariAte looks for it.
    /// </summary>
    public int[] UkkariFlg = new int[9];
    /// <summary>
    /// Suspicion scores start at 25. A question adds 10 to one site in the group it names, and
    /// MaybeAteCommon acts only above 25. It then sets the score to -1, so the same array never
    /// picks that site again.
    /// </summary>
    public int[] Maybe_Momotaro = new int[9];
    public int[] Maybe_MomoMate = new int[9];
    public int[] Maybe_Kooni = new int[9];
    public int[] Maybe_Oyabun = new int[9];

    //アクティブサイトの役割グループ 1:ももたろう 2:桃メイト 5:おにのおやぶん 6:こおに
    public int ActiveSiteRoll;
    /// <summary>
    /// Snapshot of the active site and of the oyabun's and Momotaro's statuses, taken at each turn
    /// start.
    /// </summary>
    public int NowActiveSiteN, NowActiveSiteStatus, NowOyabunStatus, NowMomotaroStatus;
    public int RollFNum;//選んだキャラの役割カード
    /// <summary>
    /// Set to 1 once an action or a search hit is chosen; nothing here resets it to 0, and
    /// MaybeAteCommon acts only while it is 0.
    /// </summary>
    public int PushedBtnFlg;//1:このターンの行動が決まった
    public int KifudaProgressTotal, KurunProgressTotal, InokoriMate, InokoriKooni;
    public bool CanPush_Question;
    /// <summary>
    /// Round counter and the site whose turn it is (1..8); FinishCPU_Operation advances both.
    /// </summary>
    public int preventTurnNum, preventPlayerOrderNum;

    public int AimedSiteN;//ねらわれているサイト
    public int DeclaredRoll;//「あなたが [hoge]！」で言った役割グループ
    public int BrownBoxCloseFlg;//1:行動ボタンのブラウン管ボックスが閉じている
    public int OniWinFlg;//1:おにチームの勝利（もう次のターンは始まらない）

    //役割グループの名前と、そのグループがいちばん好きな役割グループ
    string[] RollName = {"", "ももたろう", "桃メイト", "", "", "おにのおやぶん", "こおに"};
    /// <summary>
    /// Indexed by role group like RollName: Momotaro and the mates name each other, and the oyabun
    /// and the kooni name each other; 3 and 4 are unused gaps.
    /// </summary>
    int[] SukiRoll = {0, 2, 1, 0, 0, 6, 5};


    public void Start()
    {
        //役割カードを1サイトに1枚ずつ配る
        for(int n=1; n<=8; n++)
        {
            // Card n goes to site n first; the loop below shuffles them.
            SiteRollCard[n] = n;
        }
        // Fisher-Yates shuffle. k comes from 1..n inclusive because Range excludes its max, so any
        // of the 8! deals can result and each card stays on exactly one site.
        for(int n=8; n>=2; n--)
        {
            int k = Random.Range(1, n+1);
            int card = SiteRollCard[n];
            SiteRollCard[n] = SiteRollCard[k];
            SiteRollCard[k] = card;
        }

        for(int n=1; n<=8; n++)
        {
            SetSiteStatus(n, 1);
            SiteHP[n] = 2;
            UkkariFlg[n] = 0;
            // 25 is the neutral score; only scores above it count as a lead.
            Maybe_Momotaro[n] = Maybe_MomoMate[n] = Maybe_Kooni[n] = Maybe_Oyabun[n] = 25;
            Debug.Log(SiteName(n)+" の役割カード："+SiteRollCard[n]+"（"+RollName[SiteRoll(n)]+"）");
        }

        preventTurnNum = 1;
        preventPlayerOrderNum = 1;
        OniWinFlg = 0;

        // Starts round 1 at site A; from here the DOTween callbacks drive the game.
        StartCPU_Operation();
    }

    //ターン開始：アクティブサイトを決め、CPUの行動を予約する
    public void StartCPU_Operation()
    {
        NowActiveSiteN = preventPlayerOrderNum;
        NowActiveSiteStatus = GetSiteStatus(NowActiveSiteN);
        ActiveSiteRoll = SiteRoll(NowActiveSiteN);
        // SiteOfCard(5) finds the oyabun's site wherever the deal put it.
        NowOyabunStatus = GetSiteStatus(SiteOfCard(5));
        CheckNowMomotaroStatus();
        BrownBoxCloseFlg = 0;

        Debug.Log("第"+preventTurnNum+"ラウンド："+SiteName(NowActiveSiteN)+"（"+RollName[ActiveSiteRoll]+"）の番");

        // The CPU acts after 2 × MessageOkuriTime (1 s at 0.5). Nothing happens unless DOTween
        // keeps being updated.
        Sequence sequence = DOTween.Sequence();
        sequence.InsertCallback(MessageOkuriTime*2,()=>
        {
            PushActButton_byCPU();
        });
    }

    //行動のメッセージが流れ終わってから、次のサイトのターンにする
    public void FinishCPU_Operation()
    {
        // After the oni team's win, no next turn is queued.
        if(OniWinFlg == 1)
        {
            return;
        }

        Sequence sequence = DOTween.Sequence();
        // 10 × MessageOkuriTime (5 s) gives an action's steps time to play out, since they end by
        // 4 s.
        sequence.InsertCallback(MessageOkuriTime*10,()=>
        {
            preventPlayerOrderNum++;
            // After H (8) the order wraps to A and the round rises; for example, order 8 in round
            // 1 becomes order 1 in round 2.
            if(preventPlayerOrderNum > 8)
            {
                preventPlayerOrderNum = 1;
                preventTurnNum++;
            }
            StartCPU_Operation();
        });
    }


    public void CheckKifudaProgressTotal()
    {
        // Counts sites that are tagged or further on (status 2..4).
        KifudaProgressTotal = FindSites(n => GetSiteStatus(n) >= 2).Count;
    }

    public void CheckKurunProgressTotal()
    {
        // Counts sites whose card or role is open (status 3..4).
        KurunProgressTotal = FindSites(n => GetSiteStatus(n) >= 3).Count;
    }

    public void Sum_InokoriMate()
    {
        InokoriMate = FindSites(n => SiteRoll(n) == 2 && GetSiteStatus(n) <= 2).Count;
    }

    public void Sum_InokoriKooni()
    {
        InokoriKooni = FindSites(n => SiteRoll(n) == 6 && GetSiteStatus(n) <= 2).Count;
    }

    public void CheckNowMomotaroStatus()
    {
        NowMomotaroStatus = GetSiteStatus(SiteOfCard(1));
    }

    public void CheckCanPushQuestion()
    {
        // True while any site other than the active one is still untagged, which means a question
        // has a target.
        CanPush_Question = FindSites(n => n != NowActiveSiteN && GetSiteStatus(n) == 1).Count > 0;
    }

    //ステータスが status の 桃メイトを A から順に探す（見つからなければ何も変えない）
    public void SearchMomoMateCommon(int status)
    {
        // Scans from A, so the lowest matching site wins. On no match, RollFNum and PushedBtnFlg
        // keep their old values.
        for(int n=1; n<=8; n++)
        {
            if(SiteRoll(n) == 2 && GetSiteStatus(n) == status)
            {
                RollFNum = SiteRollCard[n];
                PushedBtnFlg = 1;
                return;
            }
        }
    }

    public void SearchMomotaroCommon(int status)
    {
        // Momotaro holds exactly one card, so no scan is needed; on a status mismatch nothing
        // changes.
        if(GetSiteStatus(SiteOfCard(1)) == status)
        {
            RollFNum = 1;
            PushedBtnFlg = 1;
        }
    }

    //自分・ももたろう・おやぶん 以外で ステータスが status のキャラを ランダムで一人選ぶ
    public void SearchMomoOniCommon(int status)
    {
        // Excludes the active site, card 1 and card 5, so only mates or kooni can come back. A
        // result of 0 leaves the fields as they were.
        int n = RandomSite(m => m != NowActiveSiteN && GetSiteStatus(m) == status && SiteRollCard[m] != 1 && SiteRollCard[m] != 5);
        if(n != 0)
        {
            RollFNum = SiteRollCard[n];
            PushedBtnFlg = 1;
        }
    }


    //役割当て：そのカードのキャラに、そのカードの役割で
    public void PushYakuwariBtn_Common(int card)
    {
        // Declares the card's own group, so the judge finds the guess right.
        UnmaskCommon(card, RollGroup(card));
    }

    //役割当て：ねらう(2x) → あなたが[hoge]！(4x) → 判定(8x)
    void UnmaskCommon(int card, int roll)
    {
        // Set before any delay, so later checks in the same turn already see the action as chosen.
        PushedBtnFlg = 1;

        ButtonCscr.BranchOpenUnmask();
        CloseBrownBoxCommon();

        Sequence sequence2 = DOTween.Sequence();
        // The steps run at 1, 2 and 4 s. The judge reads AimedSiteN and DeclaredRoll, which the
        // first two steps set, so this order must hold.
        sequence2.InsertCallback(MessageOkuriTime*2,()=>
        {
            YouAreHoge(card);
        });
        sequence2.InsertCallback(MessageOkuriTime*4,()=>
        {
            YouAreHoge2_Unmask(roll);
        });
        sequence2.InsertCallback(MessageOkuriTime*8,()=>
        {
            YouAreHoge3_Unmask();
        });
    }

    //そのカードを持つサイトをねらう
    public void YouAreHoge(int card)
    {
        // A card that no site holds gives 0, matches no case and leaves the previous aim in place.
        switch(SiteOfCard(card))
        {
            case 1: SiteA_Aimed(); CharaMSC.ShowSiteA_Aimed(); break;
            case 2: SiteB_Aimed(); CharaMSC.ShowSiteB_Aimed(); break;
            case 3: SiteC_Aimed(); CharaMSC.ShowSiteC_Aimed(); break;
            case 4: SiteD_Aimed(); CharaMSC.ShowSiteD_Aimed(); break;
            case 5: SiteE_Aimed(); CharaMSC.ShowSiteE_Aimed(); break;
            case 6: SiteF_Aimed(); CharaMSC.ShowSiteF_Aimed(); break;
            case 7: SiteG_Aimed(); CharaMSC.ShowSiteG_Aimed(); break;
            case 8: SiteH_Aimed(); CharaMSC.ShowSiteH_Aimed(); break;
        }
    }

    public void SiteA_Aimed() { SiteAimedCommon(1); }
    public void SiteB_Aimed() { SiteAimedCommon(2); }
    public void SiteC_Aimed() { SiteAimedCommon(3); }
    public void SiteD_Aimed() { SiteAimedCommon(4); }
    public void SiteE_Aimed() { SiteAimedCommon(5); }
    public void SiteF_Aimed() { SiteAimedCommon(6); }
    public void SiteG_Aimed() { SiteAimedCommon(7); }
    public void SiteH_Aimed() { SiteAimedCommon(8); }

    void SiteAimedCommon(int n)
    {
        AimedSiteN = n;
        Debug.Log(SiteName(n)+" をねらう");
    }

    public void YouAreHoge2_Unmask(int roll)
    {
        DeclaredRoll = roll;
        Debug.Log("あなたが "+RollName[roll]+"！");
    }

    //判定：言った役割が当たっていれば 役割オープン（ステータス4）
    public void YouAreHoge3_Unmask()
    {
        // Compares role groups, not cards. For example, declaring group 2 on site C (card 3) is
        // right, because cards 2..4 are all mates.
        if(SiteRoll(AimedSiteN) == DeclaredRoll)
        {
            SetSiteStatus(AimedSiteN, 4);
            Debug.Log("せいかい！ "+SiteName(AimedSiteN)+" は "+RollName[DeclaredRoll]+"（役割オープン）");
        }
        else
        {
            Debug.Log("はずれ！ "+SiteName(AimedSiteN)+" は "+RollName[DeclaredRoll]+" ではない");
        }
    }

    //攻撃：ねらう(2x) → HPを1へらす(4x)
    public void AttackToHogeCommon(int card)
    {
        PushedBtnFlg = 1;

        CloseBrownBoxCommon();

        Sequence sequence3 = DOTween.Sequence();
        sequence3.InsertCallback(MessageOkuriTime*2,()=>
        {
            YouAreHoge(card);
        });
        sequence3.InsertCallback(MessageOkuriTime*4,()=>
        {
            // HP stops at 0: the first hit takes 2 to 1, and a site already at 0 stays at 0.
            if(SiteHP[AimedSiteN] > 0)
            {
                SiteHP[AimedSiteN]--;
            }
            Debug.Log("こうげき！ "+SiteName(AimedSiteN)+" の のこりHP："+SiteHP[AimedSiteN]);
        });
    }

    public void AttackToMomoMate()
    {
        // RollFNum must already hold the target card, as the Search...Common methods leave it.
        AttackToHogeCommon(RollFNum);
    }

    //ももっち（HP1の桃太郎）なら攻撃
    public void CheckAttackToMomocchi()
    {
        // HP is checked now, but the hit lands 2 s later in the attack sequence.
        if(SiteHP[SiteOfCard(1)] == 1)
        {
            AttackToHogeCommon(1);
        }
    }

    //ももじ（役割オープンでHP2の桃太郎）なら攻撃
    public void CheckAttackToMomoji()
    {
        int n = SiteOfCard(1);
        if(GetSiteStatus(n) == 4 && SiteHP[n] == 2)
        {
            AttackToHogeCommon(1);
        }
    }

    public void KifudaOnMomojiAte()
    {
        // Status 2 means Momotaro is tagged but not open. Declaring card 1 as group 1 is judged
        // right and opens the role.
        if(GetSiteStatus(SiteOfCard(1)) == 2)
        {
            PushYakuwariBtn_Common(1);
        }
    }

    //しつもん：札無しのキャラに「いちばん好きなのは？」
    public void WhatIsYourFavorite_Question()
    {
        // Needs an untagged site other than the active one. If none is left, it returns without
        // setting PushedBtnFlg.
        int n = RandomSite(m => m != NowActiveSiteN && GetSiteStatus(m) == 1);
        if(n == 0)
        {
            Debug.Log("しつもんできる 札無しのキャラがいない");
            return;
        }

        PushedBtnFlg = 1;
        // Aims immediately rather than through a sequence, then tags the site.
        YouAreHoge(SiteRollCard[n]);
        SetSiteStatus(n, 2);

        // Example: questioning F (card 6, a kooni) gives favourite group 5, and the one oyabun
        // site goes from 25 to 35. With all eight cards dealt, groups 1 and 5 each have one
        // holder; for groups 2 and 6 a random holder gets the raise.
        int suki = SukiRoll[SiteRoll(n)];
        int s = RandomSite(m => SiteRoll(m) == suki);
        MaybeOf(suki)[s] += 10;
        Debug.Log(SiteName(n)+"（木札ON）「いちばん好きなのは "+SiteName(s)+"」");

        // Range(1, 6) yields 1..5, so a slip happens one time in five.
        if(Random.Range(1, 6) == 1)
        {
            UkkariFlg[n] = 1;
            Debug.Log(SiteName(n)+" は うっかり 役割をもらしてしまった");
        }
    }

    public void WinOniTeam()
    {
        PushedBtnFlg = 1;
        // Blocks FinishCPU_Operation from queuing another turn.
        OniWinFlg = 1;
        Debug.Log("おにチームの勝利！");
    }

    public void CloseBrownBoxCommon()
    {
        BrownBoxCloseFlg = 1;
        Debug.Log("ブラウン管ボックスを閉じる（このターンの行動は決まった）");
    }


    //うっかりフラグが1 & ステータス2 の、その役割グループのキャラを当てる
    public void UkkariAte(int roll)
    {
        // Takes only the first match from A. It declares the site's true group through its own
        // card, so the guess is right.
        for(int n=1; n<=8; n++)
        {
            if(n != NowActiveSiteN && UkkariFlg[n] == 1 && GetSiteStatus(n) == 2 && SiteRoll(n) == roll)
            {
                PushYakuwariBtn_Common(SiteRollCard[n]);
                return;
            }
        }
    }

    public void MaybeKooni_Ate()
    {
        MaybeAteCommon(Maybe_Kooni, 6);
    }

    public void MaybeMomoMate_Ate()
    {
        MaybeAteCommon(Maybe_MomoMate, 2);
    }

    public void MaybeMomotaro_Ate()
    {
        MaybeAteCommon(Maybe_Momotaro, 1);
    }

    //MaybeOyabun_Ate と同じく サイト8から順に：自分以外・メイビー値が25より上・ステータス2以下
    void MaybeAteCommon(int[] maybe, int roll)
    {
        for(int n=8; n>=1; n--)
        {
            // UnmaskCommon sets PushedBtnFlg, so at most one site is guessed per call: the
            // highest-numbered site that qualifies.
            if(PushedBtnFlg == 0 && n != NowActiveSiteN && maybe[n] > 25 && GetSiteStatus(n) <= 2)
            {
                UnmaskCommon(SiteRollCard[n], roll);
                // -1 takes effect whether the guess turns out right or wrong.
                maybe[n] = -1;
            }
        }
    }

    //当てずっぽう：自分以外の札無しから一人を おやぶん と言う
    public void AtezuppoOyabun_Ate()
    {
        // Any untagged site other than the active one may be picked. A wrong pick is judged false
        // and changes no status.
        int n = RandomSite(m => m != NowActiveSiteN && GetSiteStatus(m) == 1);
        if(n != 0)
        {
            UnmaskCommon(SiteRollCard[n], 5);
        }
    }

    //当てずっぽう：自分以外のステータス2以下から一人を ももたろう と言う
    public void AtezuppoMomotaro_Ate()
    {
        // Tagged sites can be picked too; open ones (status 3 or 4) cannot.
        int n = RandomSite(m => m != NowActiveSiteN && GetSiteStatus(m) <= 2);
        if(n != 0)
        {
            UnmaskCommon(SiteRollCard[n], 1);
        }
    }


    //役割カード → 役割グループ
    int RollGroup(int card)
    {
        // Card 1 maps to 1, cards 2..4 to 2, card 5 to 5 and cards 6..8 to 6; card 0 maps to 0.
        return card <= 1 ? card : card <= 4 ? 2 : card == 5 ? 5 : 6;
    }

    int SiteRoll(int n)
    {
        return RollGroup(SiteRollCard[n]);
    }

    //そのカードを持つサイト（いなければ0）
    int SiteOfCard(int card)
    {
        // Cards are unique after the deal, so the first hit is the only one.
        for(int n=1; n<=8; n++)
        {
            if(SiteRollCard[n] == card)
            {
                return n;
            }
        }
        return 0;
    }

    string SiteName(int n)
    {
        // n must be 1..8.
        return "サイト"+"ABCDEFGH"[n-1];
    }

    int GetSiteStatus(int n)
    {
        // Builds the lookup on each call. n must be 0..8, and 0 reads as status 0.
        return new[] {0, StatusSiteA, StatusSiteB, StatusSiteC, StatusSiteD, StatusSiteE, StatusSiteF, StatusSiteG, StatusSiteH}[n];
    }

    void SetSiteStatus(int n, int status)
    {
        // Any n outside 1..8 is ignored.
        switch(n)
        {
            case 1: StatusSiteA = status; break;
            case 2: StatusSiteB = status; break;
            case 3: StatusSiteC = status; break;
            case 4: StatusSiteD = status; break;
            case 5: StatusSiteE = status; break;
            case 6: StatusSiteF = status; break;
            case 7: StatusSiteG = status; break;
            case 8: StatusSiteH = status; break;
        }
    }

    int[] MaybeOf(int roll)
    {
        // Any group other than 1, 2 and 5 (so 6 or 0) uses the kooni scores.
        switch(roll)
        {
            case 1: return Maybe_Momotaro;
            case 2: return Maybe_MomoMate;
            case 5: return Maybe_Oyabun;
            default: return Maybe_Kooni;
        }
    }

    //条件に合うサイト
    List<int> FindSites(System.Func<int, bool> match)
    {
        // Matches come back in ascending site order; an empty list means none.
        List<int> sites = new List<int>();
        for(int n=1; n<=8; n++)
        {
            if(match(n))
            {
                sites.Add(n);
            }
        }
        return sites;
    }

    //条件に合うサイトから ランダムで一つ（なければ0）
    int RandomSite(System.Func<int, bool> match)
    {
        List<int> sites = FindSites(match);
        // Range(0, Count) excludes Count, so every match is equally likely; 0 can signal no match
        // because sites start at 1.
        return sites.Count == 0 ? 0 : sites[Random.Range(0, sites.Count)];
    }
}
