/*
 * Decides whether to press a role button or aim at a site, using counts and per-site scores held
 * in shared SiteManager fields. The two _WithConviction methods first refresh those counts through
 * the Check and Search calls. They then walk a decision tree over KurunProgressTotal,
 * KifudaProgressTotal, InokoriMate, InokoriKooni and NowActiveSiteStatus, and a match calls
 * PushYakuwariBtn_Common(RollFNum). PushedBtnFlg carries the outcome between steps, and later
 * checks in the same call test it to stop further picks. MaybeOyabun_Ate scans sites from 8 down
 * to 1 by their Maybe_Oyabun score and schedules the aiming and message steps for the first site
 * that fits on a DOTween sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class SiteManager : MonoBehaviour
{
    //お助け桃メイト に確証がある時 木札ON表ON,札無し目的再チェック
    public void MomoMateYakuwariAte_WithConviction()
    {	
        // KurunProgressTotal is refreshed before anything reads it, because the whole tree below
        // branches on its value; calling this later would let a stale count choose the branch.
        CheckKurunProgressTotal();

        // Both searches run before the flag test, and the decision tree below runs only if
        // PushedBtnFlg is 1 once they return.
        SearchMomoMateCommon(1);    
        SearchMomoMateCommon(2);  

        if(PushedBtnFlg==1)
        {
            // Clearing the flag means it ends at 1 only where a branch below sets it right before
            // PushYakuwariBtn_Common. Any case no branch matches returns with it at 0, and a
            // KurunProgressTotal outside 3 to 7 always does.
            PushedBtnFlg=0;

            // At 7 no further counts are read; the push is unconditional.
            if(KurunProgressTotal==7)
            {
                PushedBtnFlg=1;
                Debug.Log("他のキャラが全部カードオープンで 、その役割カード（いぬ・さる・きじ のいずれか1枚）だけ ステータスが2以下で残っている");
                PushYakuwariBtn_Common(RollFNum);
            }

            else if(KurunProgressTotal==6)
            {
                // A NowActiveSiteStatus of 2 or less pushes with no further checks. Above 2, the
                // Inokori counts decide.
                if(NowActiveSiteStatus<=2)
                {
                    PushedBtnFlg=1;
                    Debug.Log("自分がこおにで、ステータスが2以下 なのが自分と 桃メイト（他のキャラは全部オープン済み）");
                    PushYakuwariBtn_Common(RollFNum);
                }
                else
                {
                    // These two calls must come before InokoriMate and InokoriKooni are read just
                    // below.
                    Sum_InokoriMate();
                    Sum_InokoriKooni();

                    if(InokoriMate==2)
                    {
                        PushedBtnFlg=1;
                        Debug.Log("残りのサイト（ステータスが2以下）が、両方とも桃メイト（他のキャラは全部オープン済み）");
                        PushYakuwariBtn_Common(RollFNum);
                    }
                    else if(InokoriMate==1 && InokoriKooni==0)
                    {
                        // With one InokoriMate and no InokoriKooni, the push also needs
                        // KifudaProgressTotal of at least 7. For example, a value of 6 returns
                        // with PushedBtnFlg at 0, and so does any other mix of counts.
                        CheckKifudaProgressTotal();
                        
                        if(KifudaProgressTotal>=7)
                        {
                            PushedBtnFlg=1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、[ももたろう か おやぶん] と 桃メイト（他のキャラは全部オープン済み）");
                            PushYakuwariBtn_Common(RollFNum);
                        }
                    }
                }
            }

            else if(KurunProgressTotal==5)
            {
                // The counts are taken before the status split because both sides read them.
                Sum_InokoriMate();
                Sum_InokoriKooni();

                // NowActiveSiteStatus values of 0 or below also take this side, since the test is
                // only an upper bound.
                if(NowActiveSiteStatus<=2)
                {
                    if(InokoriMate==2)
                    {
                        PushedBtnFlg=1;
                        Debug.Log("自分がこおにで、ステータスが2以下 なのが自分（こおに）と 桃メイト×2（他のキャラは全部オープン済み）");
                        PushYakuwariBtn_Common(RollFNum);
                    }

                    else if(InokoriMate==1 && InokoriKooni==1)
                    {
                        // The KifudaProgressTotal bar depends on NowActiveSiteStatus: 6 when it is
                        // 1 and 7 when it is 2. For example, a KifudaProgressTotal of 6 pushes at
                        // status 1 but not at status 2. A status of 0 or less matches neither case
                        // and returns with the flag at 0.
                        CheckKifudaProgressTotal();

                        //自分こおにステ2以下、桃メイトが一人
                        
                        if(NowActiveSiteStatus==1)
                        {
                            if(KifudaProgressTotal>=6)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、自分（こおに） と [ももたろう か おやぶん] と 桃メイト （他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                        }
                        else if(NowActiveSiteStatus==2)
                        {
                            if( KifudaProgressTotal>=7 )
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、自分（こおに） と [ももたろう か おやぶん] と 桃メイト （他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                        }
                    }
                }
                else
                {
                    // Above status 2, three InokoriMate push outright. Two need InokoriKooni at 0
                    // and KifudaProgressTotal of at least 6. One needs InokoriKooni at 0 and the
                    // two-way check below.
                    if(InokoriMate==3)
                    {
                        PushedBtnFlg=1;
                        Debug.Log("残りのサイト（ステータスが2以下）が、3人とも桃メイト（他のキャラは全部オープン済み）");
                        PushYakuwariBtn_Common(RollFNum);
                    }
                    else if(InokoriMate==2)
                    {
                        if(InokoriKooni==0)
                        {
                            CheckKifudaProgressTotal();

                            if(KifudaProgressTotal>=6)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、[ももたろう か おやぶん] と 桃メイト×2（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                        }
                    }
                    else if(InokoriMate==1 && InokoriKooni==0)
                    {
                        CheckKifudaProgressTotal();
                        // NowMomotaroStatus is refreshed here because the fallback test below
                        // reads it together with NowOyabunStatus.
                        CheckNowMomotaroStatus();

                        // There are two ways through: KifudaProgressTotal of at least 7, or
                        // exactly 6 with NowMomotaroStatus and NowOyabunStatus both at 1. For
                        // example, 6 with NowOyabunStatus at 2 returns without a push.
                        if(KifudaProgressTotal>=7)
                        {
                            PushedBtnFlg=1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト（他のキャラは全部オープン済み）");
                            PushYakuwariBtn_Common(RollFNum);
                        }
                        else if(KifudaProgressTotal==6 && NowMomotaroStatus==1 && NowOyabunStatus==1)
                        {
                            PushedBtnFlg=1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト（他のキャラは全部オープン済み）");
                            PushYakuwariBtn_Common(RollFNum);
                        }
                    }
                }
            }

            else if(KurunProgressTotal==4)
            {
                // As at a count of 5, the Inokori sums are taken once here and shared by both
                // status sides.
                Sum_InokoriMate();
                Sum_InokoriKooni();

                if(NowActiveSiteStatus<=2)
                {
                    // Three InokoriMate push with no Kifuda check, as two did at a count of 5.
                    if(InokoriMate==3)
                    {
                        PushedBtnFlg=1;
                        Debug.Log("自分がこおにで、ステータスが2以下 なのが自分（こおに）と 桃メイト×3（他のキャラは全部オープン済み）");
                        PushYakuwariBtn_Common(RollFNum);
                    }
                    else if(InokoriMate==2)
                    {
                        // Two InokoriMate also need exactly one InokoriKooni. Any other
                        // InokoriKooni value returns without a push.
                        if(InokoriKooni==1)
                        {
                            CheckKifudaProgressTotal();

                            // The bar is 5 at status 1 and 6 at status 2. For example,
                            // KifudaProgressTotal 5 with status 2 does not push.
                            if(NowActiveSiteStatus==1)
                            {
                                if(KifudaProgressTotal>=5)
                                {
                                    PushedBtnFlg=1;
                                    Debug.Log("残りのサイト（ステータスが2以下）が、自分（こおに）と [ももたろう か おやぶん] と 桃メイト×2（他のキャラは全部オープン済み）");
                                    PushYakuwariBtn_Common(RollFNum);
                                }
                            }
                            else if(NowActiveSiteStatus==2)
                            {
                                if(KifudaProgressTotal>=6)
                                {
                                    PushedBtnFlg=1;
                                    Debug.Log("残りのサイト（ステータスが2以下）が、自分（こおに）と ももたろう と 桃メイト×2（他のキャラは全部オープン済み）");
                                    PushYakuwariBtn_Common(RollFNum);
                                }
                            }
                        }
                    }
                    else if(InokoriMate==1 && InokoriKooni==1)
                    {
                        // Both checks run here because the fallbacks below read
                        // KifudaProgressTotal and the two stored statuses.
                        CheckKifudaProgressTotal();
                        CheckNowMomotaroStatus();

                        // At status 1 the bar is 6, with a fallback at exactly 5 when both
                        // statuses are 1. At status 2 the bar is 7, with a fallback at exactly 6
                        // under the same status test.
                        if(NowActiveSiteStatus==1)
                        {
                            if(KifudaProgressTotal>=6)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                            else if(KifudaProgressTotal==5 && NowMomotaroStatus==1 && NowOyabunStatus==1)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                        }
                        else if(NowActiveSiteStatus==2)
                        {
                            if(KifudaProgressTotal>=7)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                            else if(KifudaProgressTotal==6 && NowMomotaroStatus==1 && NowOyabunStatus==1)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);
                            }
                        }
                    }
                }
                else if(InokoriKooni==0)
                {
                    // Reached only when NowActiveSiteStatus is above 2 and InokoriKooni is 0. With
                    // any InokoriKooni above 0 at this count, the method returns without a push.
                    CheckKifudaProgressTotal();
                    CheckNowMomotaroStatus();

                    // Three InokoriMate need KifudaProgressTotal of at least 5. Two need 6, or
                    // exactly 5 with both statuses at 1. One or none never push here.
                    if(InokoriMate==3)
                    {
                        if(KifudaProgressTotal>=5)
                        {
                            PushedBtnFlg=1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、[ももたろう か おやぶん] と 桃メイト×3（他のキャラは全部オープン済み）");
                            PushYakuwariBtn_Common(RollFNum);
                        }
                    }
                    else if(InokoriMate==2)
                    {
                        if(KifudaProgressTotal>=6)
                        {
                            PushedBtnFlg=1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト×2（他のキャラは全部オープン済み）");
                            PushYakuwariBtn_Common(RollFNum);
                        }
                        else if(KifudaProgressTotal==5 && NowMomotaroStatus==1 && NowOyabunStatus==1)
                        {
                            PushedBtnFlg=1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と おやぶん と 桃メイト×2（他のキャラは全部オープン済み）");
                            PushYakuwariBtn_Common(RollFNum);
                        }
                    }
                }
            }

            else if(KurunProgressTotal==3)
            {
                Sum_InokoriMate();
                Sum_InokoriKooni();
                // All three counts are taken up front at this count. CheckNowMomotaroStatus is not
                // called in this branch, so the fallback below reads NowMomotaroStatus and
                // NowOyabunStatus as last stored.
                CheckKifudaProgressTotal();

                if(NowActiveSiteStatus<=2)
                {                                   
                    // At status 2 or less, only three InokoriMate with one InokoriKooni can push:
                    // KifudaProgressTotal of at least 4 at status 1, or at least 5 at status 2.
                    if(InokoriMate==3 && InokoriKooni==1)
                    {
                        if(NowActiveSiteStatus==1)
                        {
                            if(KifudaProgressTotal>=4)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、自分（こおに）と [ももたろう か おやぶん] と 桃メイト×3（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);    
                            }
                        }
                        else if(NowActiveSiteStatus==2)
                        {
                            if(KifudaProgressTotal>=5)
                            {
                                PushedBtnFlg=1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、自分（こおに）と [ももたろう か おやぶん] と 桃メイト×3（他のキャラは全部オープン済み）");
                                PushYakuwariBtn_Common(RollFNum);    
                            }
                        }
                    }
                }
                else if(InokoriMate==3 && InokoriKooni==0)
                {
                    // Above status 2, three InokoriMate with no InokoriKooni push at
                    // KifudaProgressTotal 5 or more, or at exactly 4 when both stored statuses are
                    // 1.
                    if(KifudaProgressTotal>=5)
                    {
                        PushedBtnFlg=1;
                        Debug.Log("残りのサイト（ステータスが2以下）が、と ももたろう と おやぶん と 桃メイト×3（他のキャラは全部オープン済み）");
                        PushYakuwariBtn_Common(RollFNum);
                    }
                    else if(KifudaProgressTotal==4 && NowMomotaroStatus==1 && NowOyabunStatus==1)
                    {
                        PushedBtnFlg=1;
                        Debug.Log("残りのサイト（ステータスが2以下）が、と ももたろう と おやぶん と 桃メイト×3（他のキャラは全部オープン済み）");
                        PushYakuwariBtn_Common(RollFNum);
                    }
                }                               
            }
        }
    }

    //お助けももたろう に確証がある時 木札OFF表ON,札無し目的再チェック
    public void MomotaroYakuwariAte_WithConviction()
    {
        //木札ON・木札無し枚数を検査
        CheckKifudaProgressTotal();

        //自分がももたろうかどうかをみる
        CheckNowMomotaroStatus();
        
        // Runs only when NowMomotaroStatus is 1 after the check above; otherwise the method
        // returns without touching PushedBtnFlg. Any KifudaProgressTotal other than 6 or 7 also
        // returns without action.
        if(NowMomotaroStatus==1)
        {
            Debug.Log("【CPU】MomotaroYakuwariAte-1");

            if(KifudaProgressTotal==7)
            {
                Debug.Log("【CPU】MomotaroYakuwariAte-2");
                // PushedBtnFlg is not reset before this search, so the test below reads whatever
                // the search or earlier code left in it.
                SearchMomotaroCommon(1);

                if(PushedBtnFlg==1)
                {
                    Debug.Log("他のキャラが全部 木札ONで 、その役割カード（ももたろう）だけ 札無しで残っている");
                    PushYakuwariBtn_Common(RollFNum);
                }
            }
            else if(KifudaProgressTotal==6)
            {
                Debug.Log("【CPU】MomotaroYakuwariAte-3");

                // At KifudaProgressTotal 6, status 1 uses the same search-then-push path as the
                // case at 7. Any other status goes to the score checks.
                if(NowActiveSiteStatus==1)
                {
                    Debug.Log("【CPU】MomotaroYakuwariAte-4");

                    //木札無し　自分こおに[Maybe木札ON].ももたろう
                    SearchMomotaroCommon(1);

                    if(PushedBtnFlg==1)
                    {
                        Debug.Log("札無し が自分(こおに)と ももたろうう である（他のキャラは全部 木札ON）");
                        PushYakuwariBtn_Common(RollFNum);
                    }
                }
                else
                {
                    Debug.Log("【CPU】MomotaroYakuwariAte-5");
                    // Clearing the flag lets the three score checks below run in turn. Each runs
                    // only while the flag is still 0, so the first pass after which PushedBtnFlg
                    // is 1 stops the rest.
                    PushedBtnFlg=0;

                    if(PushedBtnFlg==0)
                    {
                        // This gate passes when any Maybe_Kooni entry from 1 to 8 is strictly
                        // above 25; index 0 is not checked, and 25 itself fails. For example,
                        // Maybe_Kooni[4] at 30 alone is enough.
                        if(Maybe_Kooni[1]>25 || Maybe_Kooni[2]>25 || Maybe_Kooni[3]>25 || Maybe_Kooni[4]>25
                        || Maybe_Kooni[5]>25 || Maybe_Kooni[6]>25 || Maybe_Kooni[7]>25 || Maybe_Kooni[8]>25)
                        {
                            MaybeMomotaro_Ate();

                            if(PushedBtnFlg==1)
                            {
                                // This only logs. Unlike the branches above, no
                                // PushYakuwariBtn_Common call follows MaybeMomotaro_Ate here.
                                Debug.Log("自分(こおに)は木札ON以上で 札無しが ももたろうう と もう一人である（他のキャラは全部 木札ON）");
                            }
                        }
                    }
                    if(PushedBtnFlg==0)
                    {
                        // Same call, gated by Maybe_Oyabun instead. It is reached only if the
                        // Maybe_Kooni pass left the flag at 0, either because no entry passed or
                        // because the flag was still 0 afterwards.
                        if(Maybe_Oyabun[1]>25 || Maybe_Oyabun[2]>25 || Maybe_Oyabun[3]>25 || Maybe_Oyabun[4]>25
                        || Maybe_Oyabun[5]>25 || Maybe_Oyabun[6]>25 || Maybe_Oyabun[7]>25 || Maybe_Oyabun[8]>25)
                        {
                            MaybeMomotaro_Ate();

                            if(PushedBtnFlg==1)
                            {
                                Debug.Log("自分(こおに)は木札ON以上で 札無しが ももたろうう と もう一人である（他のキャラは全部 木札ON）");
                            }
                        }
                    }
                    if(PushedBtnFlg==0)
                    {
                        // The last gate uses Maybe_MomoMate. If it also leaves the flag at 0, the
                        // method returns with no button pushed.
                        if(Maybe_MomoMate[1]>25 || Maybe_MomoMate[2]>25 || Maybe_MomoMate[3]>25 || Maybe_MomoMate[4]>25
                        || Maybe_MomoMate[5]>25 || Maybe_MomoMate[6]>25 || Maybe_MomoMate[7]>25 || Maybe_MomoMate[8]>25)
                        {
                            MaybeMomotaro_Ate();

                            if(PushedBtnFlg==1)
                            {
                                Debug.Log("自分(こおに)は木札ON以上で 札無しが ももたろうう と もう一人である（他のキャラは全部 木札ON）");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Aims at one site picked by its Maybe_Oyabun score. Sites are tried from 8 down to 1,
    /// skipping NowActiveSiteN, and the first whose entry is above 25 and whose matching StatusSite
    /// field is 1 is taken. If PushedBtnFlg is already 1 on entry, or no site fits, no site is
    /// aimed at and the sequence gets no callbacks.
    /// </summary>
    public void MaybeOyabun_Ate()
    {
        //Sequence利用可能化
        Sequence sequence = DOTween.Sequence();


        // This log runs on every call, whether or not a site is then aimed at.
        Debug.Log("おやぶんの位置は確定していない：おやぶん 木札無し");
    
        // Each block tests PushedBtnFlg first, so once one site is taken the later blocks skip,
        // and higher-numbered sites win. For example, with Maybe_Oyabun[6] at 30 and [3] at 40,
        // both statuses 1 and NowActiveSiteN 2, site 6 is taken and site 3 waits for a later call.
        if(PushedBtnFlg==0 && NowActiveSiteN!=8)
        {
            if(Maybe_Oyabun[8]>25)
            {
                if(StatusSiteH==1)
                {
                    // The flag is set before anything else so every later block of this call
                    // skips.
                    PushedBtnFlg=1;

                    // BranchOpenUnmask and CloseBrownBoxCommon run at once; only the aiming and
                    // message steps are deferred onto the sequence.
                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    // InsertCallback places each callback at an absolute time in the sequence, so
                    // the two calls at MessageOkuriTime*2 fire together. For example, a
                    // MessageOkuriTime of 0.5 puts the aiming at 1s, YouAreHoge2_Unmask(5) at 2s
                    // and YouAreHoge3_Unmask at 4s.
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteH_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteH_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    // The score is set to -1 right away, before the callbacks fire, so this site
                    // no longer passes the above-25 test on a later call.
                    Maybe_Oyabun[8]=-1;
                }
            }
        }
        // Site 7 uses the same steps with StatusSiteG, SiteG_Aimed and CharaMSC.ShowSiteG_Aimed,
        // and is tried only if site 8 was not taken.
        if(PushedBtnFlg==0 && NowActiveSiteN!=7)
        {
            if(Maybe_Oyabun[7]>25)
            {
                if(StatusSiteG==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteG_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteG_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    // Same reset as for site 8, applied to entry 7.
                    Maybe_Oyabun[7]=-1;
                }
            }
        }
        // Site 6 follows the same steps with StatusSiteF and the F aiming calls.
        if(PushedBtnFlg==0 && NowActiveSiteN!=6)
        {
            if(Maybe_Oyabun[6]>25)
            {
                if(StatusSiteF==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteF_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteF_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    Maybe_Oyabun[6]=-1;
                }
            }
        }
        // Site 5 follows the same steps with StatusSiteE and the E aiming calls.
        if(PushedBtnFlg==0 && NowActiveSiteN!=5)
        {
            if(Maybe_Oyabun[5]>25)
            {
                if(StatusSiteE==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteE_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteE_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    Maybe_Oyabun[5]=-1;
                }
            }
        }
        // Site 4 follows the same steps with StatusSiteD and the D aiming calls.
        if(PushedBtnFlg==0 && NowActiveSiteN!=4)
        {
            if(Maybe_Oyabun[4]>25)
            {
                if(StatusSiteD==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteD_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteD_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    Maybe_Oyabun[4]=-1;
                }
            }
        }
        // Site 3 follows the same steps with StatusSiteC and the C aiming calls.
        if(PushedBtnFlg==0 && NowActiveSiteN!=3)
        {
            if(Maybe_Oyabun[3]>25)
            {
                if(StatusSiteC==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteC_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteC_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    Maybe_Oyabun[3]=-1;
                }
            }
        }
        // Site 2 follows the same steps with StatusSiteB and the B aiming calls.
        if(PushedBtnFlg==0 && NowActiveSiteN!=2)
        {
            if(Maybe_Oyabun[2]>25)
            {
                if(StatusSiteB==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteB_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteB_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    Maybe_Oyabun[2]=-1;
                }
            }
        }
        // Site 1 is tried last, so it is aimed at only when no higher-numbered site passed and
        // NowActiveSiteN is not 1.
        if(PushedBtnFlg==0 && NowActiveSiteN!=1)
        {
            if(Maybe_Oyabun[1]>25)
            {
                if(StatusSiteA==1)
                {
                    PushedBtnFlg=1;

                    ButtonCscr.BranchOpenUnmask();

                    //茶箱Close
                    CloseBrownBoxCommon();

                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        SiteA_Aimed();
                    });
                    sequence.InsertCallback(MessageOkuriTime*2f, ()=>
                    {
                        CharaMSC.ShowSiteA_Aimed();
                    });

                    //あなたが[hoge]！
                    sequence.InsertCallback(MessageOkuriTime*4f, ()=>
                    {
                        YouAreHoge2_Unmask(5);
                    });
                    sequence.InsertCallback(MessageOkuriTime*8f, ()=>
                    {
                        YouAreHoge3_Unmask();
                    }); 
                    
                    // After this final reset the method returns. The sequence holds callbacks only
                    // if one of the blocks matched.
                    Maybe_Oyabun[1]=-1;
                }
            }
        }
    }
}
