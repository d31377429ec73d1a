/*
 * Chooses and starts one action for a computer-controlled seat on its turn, branching on
 * ActiveSiteRoll: 1 and 2 for the Momotaro side, 5 for the oni boss and 6 for the small oni. Each
 * branch clears RollFNum and the shared PushedBtnFlg, then tries helper steps in a fixed priority
 * order. After each step it reads PushedBtnFlg and runs later steps only while the flag is still
 * 0, so the first step that sets it wins. Counting helpers such as CheckKifudaProgressTotal,
 * CheckKurunProgressTotal, Sum_InokoriMate and Sum_InokoriKooni must run before the fields they
 * fill are read. Question and unmask actions are staged on DOTween sequences, which fire their
 * follow-up calls after multiples of MessageOkuriTime. When the flag ends at 1,
 * FinishCPU_Operation closes the CPU turn.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class SiteManager : MonoBehaviour
{

    /// <summary>
    /// Runs through in one pass and returns at once; only the follow-ups scheduled on DOTween
    /// sequences happen later. Within a branch, priority is simply the order of the if(PushedBtnFlg
    /// == 0) blocks, so moving a block changes which action the CPU prefers.
    /// </summary>
    public void PushActButton_byCPU()//CPUが行動を決定する処理
    {

        // Shared by the question steps in all three branches. InsertCallback places a call at a
        // time offset on this sequence, and under DOTween's default auto-play setting the sequence
        // plays without a further call. It is created even on turns where no callback is added.
        Sequence sequence = DOTween.Sequence();

        //桃太郎陣営のCPU処理
        if(ActiveSiteRoll == 1 || ActiveSiteRoll == 2)
        {//1:ももたろうのサイト 2:桃メイトのサイト
            // RollFNum is cleared so that a target left from an earlier turn cannot carry into
            // this one. PushedBtnFlg = 0 marks that no action has been chosen yet.
            RollFNum=0;
            PushedBtnFlg = 0;

            Debug.Log("アクティブサイトが 桃チーム");

            // The boss's status decides the first move. Status 4 (role open) leads straight to an
            // attack, status 2 (wooden tag on) to a role guess, and status 1 (no tag) to the
            // longer chain below. Any other status matches none of these and leaves the flag at 0.
            if(NowOyabunStatus == 4)//roleOpen
            {
                Debug.Log("おやぶんが 役割オープン（ステータス：4）なら → 攻撃");
                AttackToHogeCommon(5);

            }else
            if(NowOyabunStatus == 2)
            {
                Debug.Log("おやぶんが 木札ON（ステータス：2）なら → 役割当て");
                PushYakuwariBtn_Common(5);

            }else
            if(NowOyabunStatus == 1)
            {

                PushedBtnFlg = 0;

                // Refreshes KifudaProgressTotal before it is compared. Without this call, the
                // comparisons below would use whatever count an earlier call left behind.
                CheckKifudaProgressTotal();
                Debug.Log("KifudaProgressTotal(木札ONの進捗状況) "+KifudaProgressTotal);
                

                Debug.Log("おやぶんが 木札無し（ステータス：1）なら → 役割当て or しつもん");
                // The two shortcuts set PushedBtnFlg themselves before calling
                // PushYakuwariBtn_Common, so none of the Momo-1 to Momo-3 blocks runs after them.
                // Per the logs, 7 means every other character carries a tag and only the oni is
                // left. A count of 6 with NowActiveSiteStatus 1 means only the boss and this seat
                // are still untagged.
                if(KifudaProgressTotal == 7)
                {
                    PushedBtnFlg = 1;
                    Debug.Log("他のキャラが全部札付きで「おに」だけ残っている");

                    PushYakuwariBtn_Common(5); 

                }else
                if(KifudaProgressTotal == 6 && NowActiveSiteStatus == 1)
                {
                    PushedBtnFlg = 1;
                    Debug.Log("自分が桃チームで、残りの木札がおやぶんと自分のみ 残っている");

                    PushYakuwariBtn_Common(5); 

                }

                


                // From here on, each block runs only if every earlier block left PushedBtnFlg at
                // 0. The check after each helper call reads the flag to learn whether that helper
                // acted.
                if(PushedBtnFlg == 0)
                {
                    
                    Debug.Log("【CPU】Momo-1");

                    MaybeOyabun_Ate();

                    if(PushedBtnFlg == 1)
                    {
                        Debug.Log("*メイビーパラメータを元に、おやぶん と思われるキャラ（木札無し：ステータス1）を1人選ぶ(役割当て)");
                    }

                }


                if(PushedBtnFlg == 0)
                {
                    // Late-game gate for the blind boss guess. Turn 3 qualifies at any player
                    // order; turn 2 qualifies only from player order 6 upward. For example, turn 2
                    // with order 5 skips this block, while turn 2 with order 6 tries
                    // AtezuppoOyabun_Ate.
                    if(preventTurnNum == 3 || (preventTurnNum == 2 && preventPlayerOrderNum >= 6))
                    {
                        Debug.Log("(試合終盤のみ)【CPU】Momo-1.5");

                        AtezuppoOyabun_Ate();

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("*おやぶん と思われるキャラを 当てずっぽうで 1人選ぶ(役割当て) ");
                        }
                    }

                }


                if(PushedBtnFlg == 0)
                {
                    
                    Debug.Log("【CPU】Momo-2");

                    // The Momotaro side passes 6 to UkkariAte, while both oni seats pass 2.
                    UkkariAte(6);

                    if(PushedBtnFlg == 1)
                    {
                        Debug.Log("うっかりフラグが1 & ステータス2 のものがあれば、それを当てる（役割当て）");
                    }

                }


                if(PushedBtnFlg == 0)
                {
                    
                    Debug.Log("【CPU】Momo-2.5");

                    // Unity's integer Random.Range excludes the upper bound, so RndAct is 1 to 6.
                    // Values 1–3 give the 50% chance named in the comment; values 4–6 skip
                    // MaybeKooni_Ate and fall through to the question.
                    int RndAct = Random.Range(1,7);
                    Debug.Log("RndAct ： "+RndAct);

                    if(RndAct <= 3) //50% 確率でこおにの役割を当てに行く
                    {

                        MaybeKooni_Ate();
                        
                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("*メイビーパラメータを元に、こおに と思われるキャラを1人選ぶ(役割当て)");

                        }

                    }

                }



                // Unconditional fallback for the untagged-boss case. The flag is set before
                // anything else, so the question always counts as the chosen action when this
                // block is reached.
                if(PushedBtnFlg == 0)
                {
                    
                    Debug.Log("【CPU】Momo-3");

                    PushedBtnFlg = 1;

                    // Opens the question branch and drops the box that hides the buttons. The
                    // question itself is asked later, so the UI changes first and the question
                    // follows.
                    ButtonCscr.BranchOpenQuestion();
                    
                    CloseBrownBoxCommon();
                    
                    // The delay is two message steps; with MessageOkuriTime at 0.5,
                    // WhatIsYourFavorite_Question would fire 1 second after this call.
                    sequence.InsertCallback(MessageOkuriTime*2,()=>
                    {
                        WhatIsYourFavorite_Question();
                    });
                    
                }
                
            }
        }else
        if(ActiveSiteRoll == 5)//おにのおやぶんのサイト
        {
            // Same reset as in the Momotaro branch. Every block below is guarded by the flag, and
            // the first guard is always true right after this line.
            RollFNum=0;
            PushedBtnFlg = 0;

            Debug.Log("アクティブサイトが おにのおやぶん");

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-1");

                // The boss tries finishing moves first: a Momotaro down to 1 HP, then a Momo-mate
                // whose role is open, then a Momotaro with role open at 2 HP.
                CheckAttackToMomocchi();

                if(PushedBtnFlg == 1)
                {
                Debug.Log("桃太郎が 残りHP1(ももっち) なら → 攻撃");
                }

            }

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-2");

                // SearchMomoMateCommon works as a probe here. Argument 4 looks for a Momo-mate
                // whose role is open, per the log, and reports a hit through PushedBtnFlg. The hit
                // stays as the action flag, so the attack that follows counts as the chosen move.
                SearchMomoMateCommon(4);

                if(PushedBtnFlg == 1)
                {
                    AttackToMomoMate();
                Debug.Log("桃メイトが 役割オープンなら → 攻撃");
                }

            }

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-3");

                // Only reached when neither the 1-HP check nor the open Momo-mate probe set the
                // flag.
                CheckAttackToMomoji();

                if(PushedBtnFlg == 1)
                {
                Debug.Log("桃太郎が   役割オープン（HP2：ももじ）なら → 攻撃");
                }

            }
            
            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-4");

                // Per the log, this targets a character whose slip flag is 1 and whose status is
                // 2.
                UkkariAte(2);

                if(PushedBtnFlg == 1)
                {
                    Debug.Log("うっかりフラグが1 & ステータス2 のものがあれば、それを当てる（役割当て）");
                }

            }

            if(PushedBtnFlg == 0)
            {
                Debug.Log("【CPU】Oya-6");

                // KurunProgressTotal must be refreshed before the ladder below reads it. The two
                // SearchMomoMateCommon probes then check whether any Momo-mate is still at status
                // 1 or 2.
                CheckKurunProgressTotal();

                SearchMomoMateCommon(1);
                SearchMomoMateCommon(2);//桃メイトの残りサイトのステータスの確認

                if(PushedBtnFlg == 1)
                {
                    // The probe's hit is only a precondition, not an action, so the flag is
                    // cleared again. Each case below sets it back to 1 only when it commits to
                    // PushYakuwariBtn_Common with whatever RollFNum holds after the probes. If no
                    // case commits, the flag stays 0 and Oya-5 runs next.
                    PushedBtnFlg = 0;

                    // KurunProgressTotal counts the others whose cards are open; the fewer that
                    // remain hidden, the surer the deduction. At 7, only one card (a dog, monkey
                    // or pheasant, per the log) remains at status 2 or below, so the guess needs
                    // no further test.
                    if(KurunProgressTotal == 7)
                    {
                        PushedBtnFlg = 1;
                        Debug.Log("他のキャラが全部カードオープンで 、その役割カード（いぬ・さる・きじ のいずれか1枚）だけ ステータスが2以下で残っている");

                        PushYakuwariBtn_Common(RollFNum); 
                        //役割当てボタン
                    }else
                    if(KurunProgressTotal == 6)
                    {

                        // Status 2 or below also covers the case where the card is open, per the
                        // inline note. With 6 cards open and the boss itself among the hidden
                        // seats, the only other hidden seat must be the Momo-mate the probe found.
                        if(NowOyabunStatus <= 2)//カードオープンの状態も含む
                        {
                            
                            PushedBtnFlg = 1;
                            Debug.Log("自分がおやぶんで、ステータスが2以下 なのが自分と 桃メイト（他のキャラは全部オープン済み）");

                            PushYakuwariBtn_Common(RollFNum);
                            //役割当てボタン

                            

                        }else
                        {
                            // InokoriMate and InokoriKooni are valid only after these two sums,
                            // and both are read in the nested checks that follow.
                            Sum_InokoriMate();
                            Sum_InokoriKooni();

                            if(InokoriMate == 2)
                            {
                                PushedBtnFlg = 1;
                                Debug.Log("残りのサイト（ステータスが2以下）が、両方とも桃メイト（他のキャラは全部オープン済み）");

                                PushYakuwariBtn_Common(RollFNum); 
                                //役割当てボタン
                            }else
                            if(InokoriMate == 1)
                            {
                                // With one Momo-mate and no small oni left hidden, the other
                                // hidden seat can only be Momotaro. The guess therefore also needs
                                // a fresh KifudaProgressTotal of at least 7.
                                if(InokoriKooni == 0)
                                {
                                    CheckKifudaProgressTotal();
                                        
                                    if(KifudaProgressTotal >= 7)
                                    {
                                        PushedBtnFlg = 1;
                                        Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と 桃メイト（他のキャラは全部オープン済み）");

                                        PushYakuwariBtn_Common(RollFNum); 
                                        //役割当てボタン

                                    }
                                }
                            }
                            
                            
                        }

                    }else
                    if(KurunProgressTotal == 5)
                    {
                        // The sums are refreshed again here because the branch above may not have
                        // run them on this turn.
                        Sum_InokoriMate();
                        Sum_InokoriKooni();

                        // The thresholds in this ladder follow a pattern. When the boss is
                        // untagged (status 1), the tag count it needs is one lower than when it is
                        // tagged (status 2). Each step down in KurunProgressTotal lowers both
                        // thresholds by one: at 5 the boss needs 6 or 7 tags, at 4 it needs 5 or
                        // 6, and at 3 it needs 4 or 5.
                        if(NowOyabunStatus <= 2)//カードオープンの状態も含む
                        {
                            if(InokoriMate == 2)
                            {
                                
                                PushedBtnFlg = 1;
                                Debug.Log("自分がおやぶんで、ステータスが2以下 なのが自分（おやぶん）と 桃メイト×2（他のキャラは全部オープン済み）");

                                PushYakuwariBtn_Common(RollFNum);
                                //役割当てボタン

                                

                            }else
                            if(InokoriMate == 1)
                            {
                                if(InokoriKooni == 0)
                                {
                                    CheckKifudaProgressTotal();

                                    if(NowOyabunStatus == 1)
                                    {

                                        if(KifudaProgressTotal >= 6)
                                        {
                                            PushedBtnFlg = 1;
                                            Debug.Log("残りのサイト（ステータスが2以下）が、自分（おやぶん） と ももたろう と 桃メイト （他のキャラは全部オープン済み）");

                                            PushYakuwariBtn_Common(RollFNum); 
                                            //役割当てボタン
                                        }

                                    }else
                                    if(NowOyabunStatus == 2)
                                    {
                                        if(KifudaProgressTotal >= 7)
                                        {
                                            PushedBtnFlg = 1;
                                            Debug.Log("残りのサイト（ステータスが2以下）が、自分（おやぶん） と ももたろう と 桃メイト （他のキャラは全部オープン済み）");

                                            PushYakuwariBtn_Common(RollFNum); 
                                            //役割当てボタン
                                        }
                                    }


                                }


                            }

                        }else
                        if(InokoriMate == 3)
                        {
                            // With the boss already open (status above 2), three hidden seats that
                            // are all Momo-mates leave nothing to rule out. The guess is made
                            // without any tag count.
                            PushedBtnFlg = 1;
                            Debug.Log("残りのサイト（ステータスが2以下）が、3人とも桃メイト（他のキャラは全部オープン済み）");

                            PushYakuwariBtn_Common(RollFNum); 
                            //役割当てボタン
                        }else
                        if(InokoriMate == 2)
                        {
                            if(InokoriKooni == 0)
                            {
                                CheckKifudaProgressTotal();

                                // Here the threshold depends on Momotaro's own status instead of
                                // the boss's. Status 2 (tagged) needs at least 6 tags and status 1
                                // (untagged) needs at least 7. Any other Momotaro status takes
                                // neither branch and leaves the flag at 0.
                                if(NowMomotaroStatus == 2)
                                {
                                    if(KifudaProgressTotal >= 6)
                                    {
                                        PushedBtnFlg = 1;
                                        Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と 桃メイト×2（他のキャラは全部オープン済み）");

                                        PushYakuwariBtn_Common(RollFNum); 
                                        //役割当てボタン
                                    }
                                }else
                                if(NowMomotaroStatus == 1)
                                {
                                    if(KifudaProgressTotal >= 7)
                                    {
                                        PushedBtnFlg = 1;
                                        Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と 桃メイト×2（他のキャラは全部オープン済み）");

                                        PushYakuwariBtn_Common(RollFNum); 
                                        //役割当てボタン

                                    }
                                }


                            }

                        }

                    }else
                    if(KurunProgressTotal == 4)
                    {
                        

                        

                            // With four cards open, the same split applies. A hidden boss with
                            // three Momo-mates guesses at once. A hidden boss with two Momo-mates
                            // and no small oni needs a tag count. An open boss with three
                            // Momo-mates and no small oni needs at least 5 tags.
                            Sum_InokoriMate();
                            Sum_InokoriKooni();

                            if(NowOyabunStatus <= 2)
                            {
                                if(InokoriMate == 3)
                                {
                                    PushedBtnFlg = 1;
                                    Debug.Log("自分がおやぶんで、ステータスが2以下 なのが自分（おやぶん）と 桃メイト×3（他のキャラは全部オープン済み）");

                                    PushYakuwariBtn_Common(RollFNum);
                                    //役割当てボタン

                                    

                                }else
                                if(InokoriMate == 2)
                                {

                                    if(InokoriKooni == 0)
                                    {
                                        CheckKifudaProgressTotal();


                                        if(NowOyabunStatus == 1)
                                        {
                                            if(KifudaProgressTotal >= 5)
                                            {
                                                PushedBtnFlg = 1;
                                                Debug.Log("残りのサイト（ステータスが2以下）が、自分（おやぶん）と ももたろう と 桃メイト×2（他のキャラは全部オープン済み）");

                                                PushYakuwariBtn_Common(RollFNum); 
                                                //役割当てボタン
                                            }

                                        }else
                                        if(NowOyabunStatus == 2)
                                        {
                                            
                                            if(KifudaProgressTotal >= 6)
                                            {
                                                PushedBtnFlg = 1;
                                                Debug.Log("残りのサイト（ステータスが2以下）が、自分（おやぶん）と ももたろう と 桃メイト×2（他のキャラは全部オープン済み）");

                                                PushYakuwariBtn_Common(RollFNum); 
                                                //役割当てボタン
                                            }
                                        }

                                    }

                                }


                            }else
                            
                            if(InokoriMate == 3)
                            {
                                

                                if(InokoriKooni == 0)
                                {
                                    CheckKifudaProgressTotal();

                                                
                                        if(KifudaProgressTotal >= 5)
                                        {
                                            PushedBtnFlg = 1;
                                            Debug.Log("残りのサイト（ステータスが2以下）が、ももたろう と 桃メイト×3（他のキャラは全部オープン済み）");

                                            PushYakuwariBtn_Common(RollFNum); 
                                            //役割当てボタン
                                        }
                                    
                                    

                                }

                            }

                        

                    }else
                    if(KurunProgressTotal == 3)
                    {
                        


                            // At three open cards, only one case is handled: a hidden boss, three
                            // Momo-mates and no small oni. KurunProgressTotal values outside 3 to
                            // 7 match no case in this ladder.
                            Sum_InokoriMate();
                            Sum_InokoriKooni();

                            if(NowOyabunStatus <= 2)
                            {
                                if(InokoriMate == 3 && InokoriKooni == 0)
                                {
                                    CheckKifudaProgressTotal();


                                    if(NowOyabunStatus == 1)
                                    {
                                        if(KifudaProgressTotal >= 4)
                                        {
                                            PushedBtnFlg = 1;
                                            Debug.Log("残りのサイト（ステータスが2以下）が、自分（おやぶん）と ももたろう と 桃メイト×3（他のキャラは全部オープン済み）");

                                            PushYakuwariBtn_Common(RollFNum); 
                                            //役割当てボタン
                                        }

                                    }else
                                    if(NowOyabunStatus == 2)
                                    {
                                        
                                        if(KifudaProgressTotal >= 5)
                                        {
                                            PushedBtnFlg = 1;
                                            Debug.Log("残りのサイト（ステータスが2以下）が、自分（おやぶん）と ももたろう と 桃メイト×3（他のキャラは全部オープン済み）");

                                            PushYakuwariBtn_Common(RollFNum); 
                                            //役割当てボタン
                                        }
                                    }

                                }

                            }


                        

                    }
                    

                }

            }

            // Reached when the ladder committed nothing. That includes turns where the probes
            // found no Momo-mate at status 1 or 2, because the ladder is then skipped entirely.
            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-5");

                //桃太郎が木札ONの場合

                
                KifudaOnMomojiAte();

                if(PushedBtnFlg == 1)
                {
                    Debug.Log("ももたろうが 木札ONなら → 役割当て");
                }

            }

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-7");

                // Both counters are refreshed here because KifudaProgressTotal and
                // NowMomotaroStatus are compared right after.
                CheckKifudaProgressTotal();//木札ONの進捗度管理
                CheckNowMomotaroStatus();//ももたろうの木札状況・ステータス


                // The guess is made only when Momotaro is untagged and one of two cases holds:
                // every other character is tagged (7), or only the boss and Momotaro are untagged
                // (6 with boss status 1). SearchMomotaroCommon(1) must report a hit before the
                // guess on RollFNum is made.
                if(NowMomotaroStatus == 1)
                {
                    Debug.Log("【CPU】Oya-7-1");

                    if(KifudaProgressTotal == 7)
                    {
                        Debug.Log("【CPU】Oya-7-2");

                        SearchMomotaroCommon(1);

                        if(PushedBtnFlg == 1)
                        {
                            PushedBtnFlg = 1;
                            Debug.Log("他のキャラが全部 木札ONで 、その役割カード（ももたろう）だけ 札無しで残っている");

                            PushYakuwariBtn_Common(RollFNum); 
                            
                        }

                    }else
                    if(KifudaProgressTotal == 6)
                    {
                        Debug.Log("【CPU】Oya-7-3");

                        if(NowOyabunStatus == 1)
                        {
                            Debug.Log("【CPU】Oya-7-4");

                            SearchMomotaroCommon(1);

                            if(PushedBtnFlg == 1)
                            {
                                PushedBtnFlg = 1;
                                Debug.Log("自分がおやぶんで、札無し が自分(おやぶん)と ももたろうう である（他のキャラは全部 木札ON）");

                                PushYakuwariBtn_Common(RollFNum); 
                                
                            }

                        }

                    }

                }




            }


            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-8");

                // Guesses based on the maybe-parameters come only after all deductions, and the
                // Momo-mate guess is tried before the Momotaro guess.
                MaybeMomoMate_Ate();

                if(PushedBtnFlg == 1)
                {
                    Debug.Log("*メイビーパラメータを元に、桃メイト と思われるキャラを1人選ぶ(役割当て)");
                }

            }

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-9");

                MaybeMomotaro_Ate();

                if(PushedBtnFlg == 1)
                {
                    Debug.Log("*メイビーパラメータを元に、桃太郎 と思われるキャラを1人選ぶ(役割当て)");
                }

            }

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-10");

                // The question is offered only while fewer than 8 seats are tagged.
                // CheckCanPushQuestion must run before CanPush_Question is read, because that call
                // is what sets it.
                CheckKifudaProgressTotal();//木札ONの進捗度合いを把握

                //木札ON以外に（自分以外で）残っているサイトがある場合に限って成立させる
                if (KifudaProgressTotal < 8)
                {
                    CheckCanPushQuestion();//しつもんができる状態ならば、CanPush_Question = true になる

                    if (CanPush_Question)
                    {
                    
                        PushedBtnFlg = 1;

                        Debug.Log("◆*桃チームに 対して しつもん (自分以外で一人は札無しがいる) ");

                        // Same staging as the Momotaro side: open the question branch, drop the
                        // box, then ask after MessageOkuriTime*2.
                        ButtonCscr.BranchOpenQuestion();
                    
                        CloseBrownBoxCommon();//ボタンを閉じるブラウン管ボックスを落とす
                    
                        sequence.InsertCallback(MessageOkuriTime*2,()=>
                        {
                            WhatIsYourFavorite_Question();
                        });
                    
                    }
                }

            }


            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-11");

                // InokoriMate must be at least 1 for the unmask attempt; with no Momo-mate left,
                // the block does nothing and the blind guess follows.
                Sum_InokoriMate();//桃チームメイトのの残り人数を確認 



                if(InokoriMate >= 1)
                {

                    // Per the log, SearchMomoOniCommon(2) picks at random a tagged character other
                    // than the boss and Momotaro. The unmask sequence then runs against RollFNum.
                    SearchMomoOniCommon(2);

                    if(PushedBtnFlg == 1)
                    {
                        Debug.Log("おやぶん・ももたろう以外で木札ONのキャラから ランダムで一人選ぶ(役割当て)");

                        // A separate sequence holds the unmask steps, so their timing starts from
                        // this point. YouAreHoge fires at MessageOkuriTime*2, YouAreHoge2_Unmask
                        // at *4 and YouAreHoge3_Unmask at *8; with MessageOkuriTime at 0.5, that
                        // is 1, 2 and 4 seconds.
                        Sequence sequence2 = DOTween.Sequence();

                ButtonCscr.BranchOpenUnmask();//マスクボタンを開く

                CloseBrownBoxCommon();


                            
                // RollFNum is a field read inside the lambda, so the callback uses its value at
                // the moment it fires, not when it was scheduled. Anything that changes RollFNum
                // in between also changes the target.
                sequence2.InsertCallback(MessageOkuriTime*2,()=>
                {
                    YouAreHoge(RollFNum);

                });

                sequence2.InsertCallback(MessageOkuriTime*4,()=>
                {
                    YouAreHoge2_Unmask(2);

                });

                sequence2.InsertCallback(MessageOkuriTime*8,()=>
                {
                    YouAreHoge3_Unmask();
                });

                    }

                }

            }


            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-11.5");

                // No log checks the result of AtezuppoMomotaro_Ate; the next block's flag test
                // decides whether the boss falls through to WinOniTeam.
                AtezuppoMomotaro_Ate();
            }

            if(PushedBtnFlg == 0)
            {
                    
                Debug.Log("【CPU】Oya-12");

                // Final fallback for the boss. The flag is set first, so FinishCPU_Operation runs
                // after WinOniTeam, and this branch never leaves the flag at 0.
                PushedBtnFlg = 1;

                WinOniTeam();//勝利チーム宣言

            }
            
        }else
        if(ActiveSiteRoll == 6)//こおに
        {
            // Small-oni seat. Exactly one of the two preventTurnNum paths below runs, because <= 2
            // and >= 3 together cover every integer.
            RollFNum=0;
            PushedBtnFlg = 0;

            Debug.Log("アクティブサイトが こおに");



            // Early path (turns up to 2) runs deductions and guesses first, then attacks, the
            // question, the unmask and a blind guess. The late path puts attacks first and ends
            // with WinOniTeam.
            if(preventTurnNum <= 2)//まだ深く考えない場合の処理
            {

                Debug.Log("【CPU】kooni：桃チームがすべてオープン済みかチェックする");

                        // The two probes run before NowMomotaroStatus is tested. If either finds a
                        // Momo-mate at status 1 or 2, the flag is 1 and the else branch is taken,
                        // where the flag is cleared again.
                        SearchMomoMateCommon(1);
                        SearchMomoMateCommon(2);//桃メイトの残りサイトのステータスの確認
                        

                        // With Momotaro at status 3 or higher and no Momo-mate found by the
                        // probes, the whole Momo team is open. Every deduction step is skipped,
                        // and control goes straight to the attack checks from kooni-8.
                        if(NowMomotaroStatus >= 3 && PushedBtnFlg == 0)
                        {

                            
                            PushedBtnFlg = 0;

                            Debug.Log("【CPU】kooni：桃チームがすべてオープン済みである → ので、残る選択肢は攻撃のみ");

                        }else
                        {
                            Debug.Log("桃チームの少なくとも1人オープン前");

                            // Clears the hit left by the probes so the deduction chain can start
                            // from 0.
                            PushedBtnFlg = 0;

                                Debug.Log("【CPU】kooni-1");


                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-2");

                                    UkkariAte(2);

                                    if(PushedBtnFlg == 1)
                                    {
                                        Debug.Log("うっかりフラグが1 & ステータス2 のものがあれば、それを当てる（役割当て）");
                                    }

                                }

                            

                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-4");

                                    // The conviction steps come before any maybe-parameter guess.
                                    // A certain deduction on a Momo-mate or on Momotaro is
                                    // therefore always tried before a probable one.
                                    MomoMateYakuwariAte_WithConviction();

                                    if(PushedBtnFlg == 1)
                                    {
                                        Debug.Log("ステータスが2以下である 桃メイト → 条件を満たせば 役割当て :その役割だと確定し、迷いなく処理する");
                                    }

                                }

                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-3");

                                    //桃太郎が木札ONの場合

                                    KifudaOnMomojiAte();

                                    if(PushedBtnFlg == 1)
                                    {
                                        Debug.Log("ももたろうが 木札ONなら → 役割当て");
                                    }

                                }

                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-5");

                                    MomotaroYakuwariAte_WithConviction();

                                    if(PushedBtnFlg == 1)
                                    {
                                        Debug.Log("桃太郎が 木札無し → 条件を満たせば 役割当て :その役割だと確定し、迷いなく処理する");
                                    }

                                }

                            

                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-6");

                                    // The maybe-parameter guesses try a Momo-mate first, then
                                    // Momotaro, the same order the boss uses.
                                    MaybeMomoMate_Ate();

                                    if(PushedBtnFlg == 1)
                                    {
                                        Debug.Log("*メイビーパラメータを元に、桃メイト と思われるキャラを1人選ぶ(役割当て)");
                                    }

                                }

                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-6.5");

                                    MaybeMomotaro_Ate();

                                    if(PushedBtnFlg == 1)
                                    {
                                        Debug.Log("*メイビーパラメータを元に、桃太郎 と思われるキャラを1人選ぶ(役割当て)");
                                    }

                                }




                                if(PushedBtnFlg == 0)
                                {
                                    
                                    Debug.Log("【CPU】kooni-7");

                                    // RndAct runs from 1 to 10 because the upper bound is
                                    // excluded. Values 1–4 (40%) try a question first and fall
                                    // into the unmask attempt if no question is possible. Values
                                    // 5–7 go straight to the unmask attempt. Values 8–10 (30%)
                                    // skip this gamble entirely.
                                    int RndAct = Random.Range(1,11);
                                    Debug.Log("RndAct ： "+RndAct);

                                    if(RndAct <= 7) // 70% 確率
                                    {
                                        Debug.Log("【CPU】kooni-7-0");
                                        if(RndAct <= 4 && PushedBtnFlg == 0) //40% 確率
                                        {
                                            Debug.Log("【CPU】kooni-7-1");

                                            CheckKifudaProgressTotal();//木札ONの進捗度合いを把握

                                            //木札ON以外に（自分以外で）残っているサイトがある場合に限って成立させる
                                            if (KifudaProgressTotal < 8)
                                            {
                                                Debug.Log("【CPU】kooni-7-2");

                                                CheckCanPushQuestion();//しつもんができる状態ならば、CanPush_Question = true になる

                                                if (CanPush_Question)
                                                {
                                                    Debug.Log("【CPU】kooni-7-3");

                                                    PushedBtnFlg = 1;

                                                    ButtonCscr.BranchOpenQuestion();
                                
                                                    CloseBrownBoxCommon();//ボタンを閉じるブラウン管ボックスを落とす
                                
                                                    sequence.InsertCallback(MessageOkuriTime*2,()=>
                                                    {
                                                        WhatIsYourFavorite_Question();
                                                    });
                                                
                                                }
                                            }
                                        
                                        }

                                        if(PushedBtnFlg == 0)
                                        {
                                            Debug.Log("【CPU】kooni-7-4");


                                            // Uses the same probe-and-unmask staging as the boss
                                            // branch, and also needs at least one Momo-mate
                                            // remaining.
                                            Sum_InokoriMate();//桃チームメイトのの残り人数を確認 

                                            if(InokoriMate >= 1)
                                            {

                                                SearchMomoOniCommon(2);

                                                if(PushedBtnFlg == 1)
                                                {
                                                    Debug.Log("チャレンジアクション：おやぶん・ももたろう以外で木札ONのキャラから ランダムで一人選ぶ(役割当て)");

                                                    Sequence sequence2 = DOTween.Sequence();
                                                    
                                                    ButtonCscr.BranchOpenUnmask();//マスクボタンを開く

                                                    CloseBrownBoxCommon();


                                                    
                                                    sequence2.InsertCallback(MessageOkuriTime*2,()=>
                                                    {
                                                        YouAreHoge(RollFNum);

                                                    });

                                                    sequence2.InsertCallback(MessageOkuriTime*4,()=>
                                                    {
                                                        YouAreHoge2_Unmask(2);

                                                    });

                                                    sequence2.InsertCallback(MessageOkuriTime*8,()=>
                                                    {
                                                        YouAreHoge3_Unmask();
                                                    });

                                                }

                                            }

                                        }

                                    

                                        if(PushedBtnFlg == 0)
                                        {
                                            Debug.Log("【CPU】kooni-7-4.5");

                                            Sum_InokoriMate();//桃チームメイトのの残り人数を確認 

                                            // A blind Momotaro guess is taken here only when no
                                            // Momo-mate is left. If Momo-mates remain, the flag
                                            // stays 0 and control continues to the attack checks.
                                            if(InokoriMate == 0)
                                            {
                                                AtezuppoMomotaro_Ate();
                                            }


                                        }



                                    }

                                }
                        }

                    
                    // These attack checks run after a skipped deduction chain and after a chain
                    // that chose nothing alike.
                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-8");

                        CheckAttackToMomocchi();
                        
                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("桃太郎が 残りHP1(ももっち) なら → 攻撃");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-9");

                        SearchMomoMateCommon(4);
                        if(PushedBtnFlg == 1)
                        {
                            AttackToMomoMate();
                        Debug.Log("桃メイトが 役割オープンなら → 攻撃");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-10");

                        CheckAttackToMomoji();
                        
                        
                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("桃太郎が   役割オープン（HP2：ももじ）なら → 攻撃");
                        }

                    }

                    //↑↑↑ CheckAttack ↑↑↑

                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-11");

                                    // The same gated question as in the boss branch. If the 40%
                                    // roll above already asked, the flag is 1 and this block is
                                    // skipped.
                                    CheckKifudaProgressTotal();//木札ONの進捗度合いを把握

                                    //木札ON以外に（自分以外で）残っているサイトがある場合に限って成立させる
                                    if (KifudaProgressTotal < 8)
                                    {
                                        CheckCanPushQuestion();//しつもんができる状態ならば、CanPush_Question = true になる

                                        if (CanPush_Question)
                                        {
                                            PushedBtnFlg = 1;

                                            ButtonCscr.BranchOpenQuestion();
                        
                                            CloseBrownBoxCommon();//ボタンを閉じるブラウン管ボックスを落とす
                        
                                            sequence.InsertCallback(MessageOkuriTime*2,()=>
                                            {
                                                WhatIsYourFavorite_Question();
                                            });
                                        
                                        }
                                    }
                                }


                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-12");

                                    // Unmask attempt without a random roll; it needs at least one
                                    // remaining Momo-mate and a hit from SearchMomoOniCommon(2).
                                    Sum_InokoriMate();//桃チームメイトのの残り人数を確認 



                                    if(InokoriMate >= 1)
                                    {

                                        SearchMomoOniCommon(2);

                                        if(PushedBtnFlg == 1)
                                        {
                                            Debug.Log("おやぶん・ももたろう以外で木札ONのキャラから ランダムで一人選ぶ(役割当て)");

                                            Sequence sequence2 = DOTween.Sequence();
                                            
                                            ButtonCscr.BranchOpenUnmask();//マスクボタンを開く

                                                    CloseBrownBoxCommon();


                                            
                                            sequence2.InsertCallback(MessageOkuriTime*2,()=>
                                            {
                                                YouAreHoge(RollFNum);

                                            });

                                            sequence2.InsertCallback(MessageOkuriTime*4,()=>
                                            {
                                                YouAreHoge2_Unmask(2);

                                            });

                                            sequence2.InsertCallback(MessageOkuriTime*8,()=>
                                            {
                                                YouAreHoge3_Unmask();
                                            });

                                            
                                        }

                                    }

                                }


                                // The early path ends here. If AtezuppoMomotaro_Ate also leaves
                                // the flag at 0, no WinOniTeam fallback follows, and
                                // FinishCPU_Operation is not reached.
                                if(PushedBtnFlg == 0)
                                {
                                    Debug.Log("【CPU】kooni-12.5");

                                    AtezuppoMomotaro_Ate();

                                }
            }else
            if(preventTurnNum >= 3)//もう考える必要ない状態とする
            {

                    // Late path: finishing attacks come first, then the same deduction, guess,
                    // question and unmask steps as the early path, with no random roll and no
                    // MaybeMomotaro_Ate step.
                    Debug.Log("【CPU】kooni-13");

                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-14");

                        CheckAttackToMomocchi();

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("桃太郎が 残りHP1(ももっち) なら → 攻撃");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-15");

                        SearchMomoMateCommon(4);

                        if(PushedBtnFlg == 1)
                        {
                            AttackToMomoMate();
                            Debug.Log("桃メイトが 役割オープンなら → 攻撃");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-16");

                        CheckAttackToMomoji();

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("桃太郎が   役割オープン（HP2：ももじ）なら → 攻撃");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                                    
                        Debug.Log("【CPU】kooni-17");

                        UkkariAte(2);

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("うっかりフラグが1 & ステータス2 のものがあれば、それを当てる（役割当て）");
                        }

                    }

                    // Despite the labels, the Momo-mate conviction step (19) runs before the
                    // tagged-Momotaro step (18), the same order as the early path.
                    if(PushedBtnFlg == 0)
                    {
                        Debug.Log("【CPU】kooni-19");

                        MomoMateYakuwariAte_WithConviction();

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("ステータスが2以下である 桃メイト → 条件を満たせば 役割当て :その役割だと確定し、迷いなく処理する");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        Debug.Log("【CPU】kooni-18");

                        //桃太郎が木札ONの場合

                        KifudaOnMomojiAte();

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("ももたろうが 木札ONなら → 役割当て");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        Debug.Log("【CPU】kooni-20");

                        MomotaroYakuwariAte_WithConviction();

                        if(PushedBtnFlg == 1)
                        {
                            Debug.Log("桃太郎が 木札無し → 条件を満たせば 役割当て :その役割だと確定し、迷いなく処理する");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-21");

                        MaybeMomoMate_Ate();

                        if(PushedBtnFlg == 1)
                        {
                            
                            Debug.Log("*メイビーパラメータを元に、桃メイト と思われるキャラを1人選ぶ(役割当て)");
                        }

                    }

                    if(PushedBtnFlg == 0)
                    {
                        Debug.Log("【CPU】kooni-22");

                        CheckKifudaProgressTotal();//木札ONの進捗度合いを把握

                        //木札ON以外に（自分以外で）残っているサイトがある場合に限って成立させる
                        if (KifudaProgressTotal < 8)
                        {
                            CheckCanPushQuestion();//しつもんができる状態ならば、CanPush_Question = true になる

                            if (CanPush_Question)
                            {
                                PushedBtnFlg = 1;

                                ButtonCscr.BranchOpenQuestion();
                                    
                                CloseBrownBoxCommon();//ボタンを閉じるブラウン管ボックスを落とす
                                    
                                sequence.InsertCallback(MessageOkuriTime*2,()=>
                                {
                                    WhatIsYourFavorite_Question();
                                });
                                    
                            }
                        }
                    }

                    if(PushedBtnFlg == 0)
                    {
                        Debug.Log("【CPU】kooni-23");

                        Sum_InokoriMate();//桃チームメイトのの残り人数を確認 



                        if(InokoriMate >= 1)
                        {

                            SearchMomoOniCommon(2);

                            if(PushedBtnFlg == 1)
                            {
                                Debug.Log("おやぶん・ももたろう以外で木札ONのキャラから ランダムで一人選ぶ(役割当て)");

                                Sequence sequence2 = DOTween.Sequence();
                                            
                                ButtonCscr.BranchOpenUnmask();//マスクボタンを開く

                                                    CloseBrownBoxCommon();


                                            
                                sequence2.InsertCallback(MessageOkuriTime*2,()=>
                                {
                                    YouAreHoge(RollFNum);

                                });

                                sequence2.InsertCallback(MessageOkuriTime*4,()=>
                                {
                                    YouAreHoge2_Unmask(2);

                                });

                                sequence2.InsertCallback(MessageOkuriTime*8,()=>
                                {
                                    YouAreHoge3_Unmask();
                                });
                            }

                        }

                    }


                    if(PushedBtnFlg == 0)
                    {
                        Debug.Log("【CPU】kooni-23.5");

                        AtezuppoMomotaro_Ate();

                    }



                    // Last resort for the late path. If every earlier step declined, the flag is
                    // set and WinOniTeam is called, so the late path never ends with the flag at
                    // 0.
                    if(PushedBtnFlg == 0)
                    {
                        
                        Debug.Log("【CPU】kooni-24");

                        PushedBtnFlg = 1;

                        WinOniTeam();//勝利チーム宣言

                    }

                    
            }

            
        }

        // Only a flag of 1 ends the CPU turn. Any branch that finishes with the flag at 0, or an
        // ActiveSiteRoll that matches no branch, returns without calling FinishCPU_Operation.
        if(PushedBtnFlg == 1)
        {

            
Debug.Log("CPU操作終了");
            FinishCPU_Operation();

        }

    }


}
