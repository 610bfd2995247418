/*
 * Drives the goddess screen: it finds its widgets by child path, wires their click handlers, and
 * redraws labels, hearts and effects when system events arrive. OnInit resolves every widget
 * before it subscribes to events, because the handlers write into those widgets. The screen has
 * one main layout and two bottom menus, flirt and offer. Opening a menu hides the side panels and
 * the flowers and hearts. Closing a menu, or switching goddess through UpdateCurrent, shows them
 * again. Config rows are read with Beauty.Current + 1, so current index 0 reads Beauty row 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBeauty : UIWin
{
    /// <summary>
    /// Number of offer options wired in InitOfferMenu. It must match the length of offerFlowers and
    /// the option children named "0" to "2".
    /// </summary>
    private const int kOfferMenuOpCount = 3;

    // Center
    private GameObject btnBattle; //出征
    private GameObject btnPray;   //为神女祈福
    private Transform magicRoot;

    // TopLeft
    private GameObject btnInfo; // 性格   
    private UISprite btnInfoBg;

    // TopRight
    private GameObject detail; // 详情
    private UILabel favor;     // 好感
    private UILabel name;      // 名字
    private UILabel flower;    // 鲜花
    private GameObject btnTalent;// 天赋

    // Top
    private Transform dialogRoot; // 对白框

    // Bottom
    private Transform flowers;   //鲜花
    private Transform offerMenu; //送花菜单

    private UILabel lblOmOption0, lblOmOption1;

    private Transform flirtMenu; //挑逗菜单
    private Transform btnBuy;
    private UILabel lblDesc, lblCount;
    private GameObject btnToy;
    private UISlider usFeelingValue;
    private UILabel lblFeeling;
    private GameObject btnHelper;
    private GameObject helper;

    // 多角色模式下，界面四周翻转按钮
    private GameObject Center;
    private GameObject Bottom;
    private GameObject Top;
    private GameObject TopLeft;
    private GameObject TopRight;
    private GameObject Left;
    private GameObject Right;

    private UILabel countDownLabel;// 神女时间倒计时

    private Pray pray;
    private Transform cultivate;
    private GameObject Hearts;
    /// <summary>
    /// Both arrays hold four sprites, found by child names "0" to "3" in InitCultivateMenu.
    /// SetCharm shows the first n of spHearts.
    /// </summary>
    private readonly UISprite[] spFeelingValHearts = new UISprite[4];
    private readonly UISprite[] spHearts = new UISprite[4];
    /// <summary>
    /// Backing field for IsPrayOpen. The pray button's handler flips this field directly, because
    /// the property has only a setter.
    /// </summary>
    private bool isPrayOpen;
    private Prop curToy;

    /// <summary>
    /// Flower amounts for the three offer options. They are delegates so they are evaluated at
    /// click time, which lets the third option read the flower count at that moment.
    /// </summary>
    private static readonly RetCallback<int>[] offerFlowers = new RetCallback<int>[]
    {
		() => 1,
		() => 10,
		() => Prop.flowerCount,
	};

    /// <summary>
    /// Goods IDs that GetToys accepts as toys. Their order does not affect which toy is picked; bag
    /// order does.
    /// </summary>
    private static readonly int[] toyIDs = new int[] { 103004 };

    /// <summary>
    /// Widgets must be resolved before listeners are added, since event handlers such as
    /// OnFeelingChange write straight into labels found in InitComs.
    /// </summary>
    protected override void OnInit()
    {
        InitComs();
        InitListeners();
    }

    /// <summary>
    /// Toggles the five edge panels that surround the model. Center is never touched, so the helper
    /// and the model area stay as they are.
    /// </summary>
    private void SetActive(bool t, bool tl, bool tr, bool b, bool l, bool r)
    {
        Top.SetActive(t);
        TopLeft.SetActive(tl);
        TopRight.SetActive(tr);
        Bottom.SetActive(b);
        Left.SetActive(l);
        Right.SetActive(r);
    }

    void InitComs()
    {
        Top = transform.Find("Top").gameObject;
        TopLeft = transform.Find("TopLeft").gameObject;
        TopRight = transform.Find("TopRight").gameObject;
        Bottom = transform.Find("Bottom").gameObject;
        Left = transform.Find("Left").gameObject;
        Right = transform.Find("Right").gameObject;
        Center = transform.Find("Center").gameObject;
        // The countdown label lives under TopRight, so it is hidden whenever a menu hides that
        // panel.
        countDownLabel = TopRight.transform.Find("GameObject/goddessCountDown").GetComponent<UILabel>();

        // With a model view, the left arrow swipes Right, so the arrow mimics dragging the model
        // rightwards. Without one, the arrow direction goes out as an event, false for left and
        // true for right.
        UIEventListener.Get(Left.transform.Find("Jiantou").gameObject).onClick = (go) =>
        {
            if ((ModelView.Current))
            {
                ModelView.Current.SwipeDirectionAction(FingerGestures.SwipeDirection.Right);
            }
            else
            {
                CSystemEventManager.Invoke(ESystemEventType.OnGoddessArrowsOnClick, false);
            }
        };

        UIEventListener.Get(Right.transform.Find("Jiantou").gameObject).onClick = (go) =>
        {
            if ((ModelView.Current))
            {
                ModelView.Current.SwipeDirectionAction(FingerGestures.SwipeDirection.Left);
            }
            else
            {
                CSystemEventManager.Invoke(ESystemEventType.OnGoddessArrowsOnClick, true);
            }
        };

        helper = Center.transform.Find("GameObject/Helper").gameObject;
        UIEventListener.Get(helper.transform.Find("Close").gameObject).onClick = go =>
        {
            helper.SetActive(false);
        };

        // Pray is initialised once here and kept hidden. IsPrayOpen later shows it and calls Open
        // each time it turns on.
        pray = transform.FindChild("TopRight/GameObject/Pray").GetComponent<Pray>();
        pray.Init();
        pray.gameObject.SetActive(false);

        btnBattle = transform.FindChild("Bottom/GameObject/BtnBattle").gameObject;
        btnPray = transform.FindChild("TopRight/GameObject/BtnPray").gameObject;
        magicRoot = btnPray.transform.FindChild("Magic");
        dialogRoot = transform.FindChild("Top/GameObject/DialogRoot");

        btnInfo = transform.FindChild("TopLeft/GameObject/BtnInfo").gameObject;

        var btnRotate = transform.FindChild("TopLeft/GameObject/Rotate").gameObject;
        // The rotate button toggles: a tap while rotating stops the rotation, and any other tap
        // starts it.
        UIEventListener.Get(btnRotate).onClick = (go) =>
        {
            if (Beauty.IsRotating())
            {
                Beauty.StopRotate();
            }
            else
            {
                Beauty.Rotate();
            }
        };
        btnInfoBg = transform.FindChild("TopLeft/GameObject/BtnInfo/BG").GetComponent<UISprite>();



        // The battle button has three outcomes: a tip when no template is set, a fight request for
        // a valid goddess, and a condition tip for one that is not yet valid.
        UIEventListener.Get(btnBattle).onClick = (go) =>
        {
            //if templateID is not positive show tip
            if (BeautyDataManager.instance.TemplateID <= 0)
            {
                UITipManager.Instance().ShowTip(37160, null, null, null, null, 3f, DunData.instance.GetDunWholeName(20102));
            }
            else
            {
                if (BeautyDataManager.instance.IsGoddessValid(Beauty.Current + 1))
                {
                    // The cooldown check comes after the validity check, so taps on an invalid
                    // goddess still show the condition tip without waiting out the cooldown.
                    if (!Utils.CheckCDWithGray(go, 2))
                    {
                        return;
                    }

                    BeautyDataManager.Instance().SendRequestToFight(Beauty.Current + 1);
                }
                else
                {
                    // For an unavailable goddess, the harem-level and VIP conditions are read from
                    // her Beauty row. Both default to 0 when the property is missing.
                    var row = Config.instance.GetRow(Config.Table.Beauty, Beauty.Current + 1);
                    var haremlvcondition = row.GetProperty<int>(PID.HaremLVCondition, 0);
                    var vipLevel = row.GetProperty<int>(PID.VIPCondition, 0);

                    // A VIP condition of exactly 999 shows a fixed tip. Any other value fills tip
                    // 13005 with the harem level and the VIP level.
                    if(vipLevel == 999)
                    {
                        UITipManager.Instance().ShowTip(37113, null, null, null, null, 3f);
                    }
                    else
                    {
                        UITipManager.Instance().ShowDefinedTip(13005, null, haremlvcondition, vipLevel);
                    }
                    
                }
            }
        };
        // Toggles the pray panel from the field's current value. The setter ignores a value equal
        // to the current state.
        UIEventListener.Get(btnPray).onClick = go => IsPrayOpen = !isPrayOpen;
        UIEventListener.Get(btnInfo).onClick = OnPress;
        btnTalent = transform.FindChild("TopRight/GameObject/Talent").gameObject;
        UIEventListener.Get(btnTalent).onClick = go => UIManager.Instance().OpenWindow(WinID.UIGoddessTalent);
        btnTalent.SetActive(false);

        detail = transform.FindChild("Top/GameObject/Detail").gameObject;
        name = detail.transform.FindChild("Name").GetComponent<UILabel>();
        favor = detail.transform.FindChild("Favor").GetComponent<UILabel>();
        flower = transform.FindChild("Top/GameObject/Flower/Label").GetComponent<UILabel>();

        InitOfferMenu();
        InitCultivateMenu();
    }

    void SetCharm(int charm)
    {
        // Clamps to 0..4, then shows the first charm hearts and hides the rest. For example, charm
        // 2 shows hearts 0 and 1 and hides 2 and 3; charm 7 shows all four; a negative charm hides
        // all.
        charm = Mathf.Clamp(charm, 0, 4);
        for (int i = 0; i < charm; i++)
        {
            spHearts[i].gameObject.SetActive(true);
        }
        for (int i = charm; i < 4; i++)
        {
            spHearts[i].gameObject.SetActive(false);
        }
    }
    void InitCultivateMenu()
    {
        cultivate = transform.Find("Bottom/GameObject/Cultivate");

        // Hearts
        var trHearts = cultivate.Find("Hearts");
        Hearts = trHearts.gameObject;
        // Heart sprites are looked up by child name "0" to "3". A missing child makes the
        // GetComponent call fail during init.
        for (int i = 0; i < 4; i++)
        {
            spHearts[i] = trHearts.Find(i.ToString()).GetComponent<UISprite>();
        }
        UIEventListener.Get(trHearts.gameObject).onClick = (go) =>
        {
            OpenFlirtMenu();
            GuideMgr.instance.Next(GuideMgr.Evt.TapModel);
        };



        // FlirtMenu
        flirtMenu = cultivate.Find("FlirtMenu");

        // Header
        var trHeader = flirtMenu.Find("Header");

        btnHelper = trHeader.Find("btnHelper").gameObject;
        UIEventListener.Get(btnHelper.gameObject).onClick = go => helper.SetActive(true);


        btnBuy = trHeader.Find("btnBuy");
        // Buying extra flirts first applies a 2-second cooldown, then checks the cost, then asks
        // for confirmation. The request is sent only when the confirm callback reports true.
        UIEventListener.Get(btnBuy.gameObject).onClick = go =>
        {
            if (!Utils.CheckCDWithGray(btnBuy.gameObject, 2))
            {
                return;
            }

            // Price and currency type both come from the Price table row 136, column 0. The type
            // falls back to 600002 when absent. The same price p is shown in the confirmation tip.
            var p = Config.Instance.GetColumn<int>(Config.Table.Price, 136, 0, PID.Price);
            var k = Config.Instance.GetColumn<int>(Config.Table.Price, 136, 0, PID.Type, 600002);
            if (!Cost.IsEnought(k, p))
            {
                return;
            }

            UITipManager.Instance().ShowTip(37076, (isLeft) =>
            {
                if (isLeft)
                {
                    BeautyDataManager.Instance().SendBuyFlirtCount();
                }
            }, null, null, null, 3f, p);
        };

        lblCount = trHeader.Find("lblCount").GetComponent<UILabel>();

        UIEventListener.Get(trHeader.Find("btnClose").gameObject).onClick = o =>
        {
            CloseFlirtMenu();
            GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
        };




        // Content
        var trContent = flirtMenu.Find("Content");


        btnToy = trContent.Find("btnToy").gameObject;
        UIDetail.AddListener(btnToy.gameObject, () =>
        {
            if (Toy != null)
            {
                return Toy.GetInfo();
            }
            else
            {
                return new string[] { string.Empty };
            }
        });

        // Added to the detail listener, which sets onClick, so a tap shows the toy and gives it.
        UIEventListener.Get(btnToy).onClick += go =>
        {
            // Does nothing while no toy is held. This keeps the cooldown from greying the button
            // when there is nothing to use.
            if (Toy == null)
            {
                return;
            }

            if (!Utils.CheckCDWithGray(btnToy, 3))
            {
                return;
            }

            // A toy is used only when its hasEff equals 1. Otherwise the tap still spends the
            // 3-second cooldown.
            if (Toy.hasEff == 1)
            {
                MonoSingleton<BagDataManager>.instance.SendUseBagGoodsToServer(Toy.onlyID);
                // The toy button is refreshed 2.5 seconds after use, which gives the bag time to
                // change. The refresh is skipped if the flirt menu has been closed by then.
                Utils.Instance.DelayCall(2.5f, () =>
                {
                    if (flirtMenu.gameObject.activeInHierarchy)
                    {
                        UpdateToy();
                    }
                });

            }
        };

        // Feeling
        var trFeeling = trContent.Find("Feeling");

        usFeelingValue = trFeeling.Find("Value").GetComponent<UISlider>();
        usFeelingValue.sliderValue = 0f;

        // Each threshold marker is placed along the slider by its value out of 100, scaled by the
        // foreground's width. For example, a threshold of 50 with a width of 200 shifts the marker
        // 100 units right of the slider start.
        var startPoint = usFeelingValue.transform.localPosition;
        var worldCoeff = Vector2.one;
        var sp = usFeelingValue.foreground.GetComponent<UISprite>();
        worldCoeff.x = sp.relativeSize.x * sp.transform.localScale.x;
        var FeelingToCult = BeautyDataManager.FeelingToCult;
        for (int i = 0; i < 4; i++)
        {
            var tr = trFeeling.Find(i.ToString());

            // ratio.y is 0, so the y part of worldCoeff has no effect and every marker keeps the
            // slider's height.
            var ratio = new Vector2(FeelingToCult[i] / 100f, 0);
            var coeff = Vector2.Scale(ratio, worldCoeff);
            tr.localPosition = startPoint + new Vector3(coeff.x, coeff.y);

            spFeelingValHearts[i] = tr.GetComponentInChildren<UISprite>();

            var lbl = tr.GetComponentInChildren<UILabel>();
            lbl.text = FeelingToCult[i].ToString();
        }
        lblFeeling = trFeeling.Find("lblFeeling").GetComponent<UILabel>();
    }

    private void CloseMenus()
    {
        // Hides both menus and restores all edge panels. It leaves flowers and hearts to the
        // caller; UpdateCurrent sets them right afterwards.
        flirtMenu.gameObject.SetActive(false);
        offerMenu.gameObject.SetActive(false);
        SetActive(true, true, true, true, true, true);
    }

    void CloseFlirtMenu()
    {
        flirtMenu.gameObject.SetActive(false);
        flowers.gameObject.SetActive(true);
        Hearts.gameObject.SetActive(true);
        SetActive(true, true, true, true, true, true);
    }

    void OpenFlirtMenu()
    {
        BeautySystem.Instance.StopRotate();
        // Only Top and Bottom stay visible while the flirt menu is open. Flowers, hearts and the
        // offer menu are hidden, so only one bottom menu shows at a time.
        SetActive(true, false, false, true, false, false);
        flirtMenu.gameObject.SetActive(true);
        UpdateToy();
        flowers.gameObject.SetActive(false);
        Hearts.gameObject.SetActive(false);
        offerMenu.gameObject.SetActive(false);
        // The heart display is refreshed from the manager on every open, since charm may have
        // changed while the menu was closed.
        SetCharm(BeautyDataManager.Instance().Charm);
    }

    void OpenOfferMenu(object o = null)
    {
        // Nothing changes when offering is not allowed. A tip is shown and the guide step is not
        // advanced.
        if (!BeautyDataManager.instance.CanOfferBouquet)
        {
            UITipManager.Instance().ShowTip(1411, null, null, null, null, 3f);
            return;
        }

        BeautySystem.Instance.StopRotate();
        // The layout is switched and the gold prices refreshed only when the menu was hidden.
        // Tapping again while it is open only advances the guide.
        if (!offerMenu.gameObject.activeSelf)
        {
            SetActive(true, false, false, true, false, false);
            flowers.gameObject.SetActive(false);
            Hearts.gameObject.SetActive(false);
            offerMenu.gameObject.SetActive(true);
            flirtMenu.gameObject.SetActive(false);
            RefreshOfferMenu();
        }
        GuideMgr.instance.Next(GuideMgr.Evt.ClickIcon);
    }

    void CloseOfferMenu()
    {
        SetActive(true, true, true, true, true, true);
        offerMenu.gameObject.SetActive(false);
        flowers.gameObject.SetActive(true);
        Hearts.gameObject.SetActive(true);
    }

    void InitOfferMenu()
    {
        flowers = transform.Find("Bottom/GameObject/Flowers");
        UIEventListener.Get(flowers.gameObject).onClick = (go) =>
        {
            OpenOfferMenu();
        };

        offerMenu = transform.Find("Bottom/GameObject/OfferMenu");

        var trOptions = offerMenu.Find("Options");
        lblOmOption0 = trOptions.Find("0/lblGold").GetComponent<UILabel>();
        lblOmOption1 = trOptions.Find("1/lblGold").GetComponent<UILabel>();

        // index is copied per iteration so that each closure keeps its own option number instead
        // of sharing the loop variable.
        for (int i = 0; i < kOfferMenuOpCount; i++)
        {
            int index = i;
            UIEventListener.Get(trOptions.Find(string.Format("{0}/spFlower", index)).gameObject).onClick = go =>
            {
                // A count of 0, which only the third option can give when the player holds no
                // flowers, is raised to 1. For example, option 2 with 0 flowers checks the flower
                // and gold cost of 1.
                int flowerCount = offerFlowers[index]();
                if (flowerCount == 0)
                {
                    flowerCount = 1;
                }

                if (!Cost.Flower(flowerCount))
                {
                    return;
                }

                // The gold check runs only after the flower check passes, and it uses the same
                // adjusted count.
                var priceGold = BeautyDataManager.Instance().GetGoldRequired(flowerCount);
               
                if (!Cost.Gold(priceGold))
                {
                    return;
                }

                // The third option sends 0 as the bouquet count, while the two checks above use
                // the flower count read at click time.
                if (index == 2)
                {
                    BeautyDataManager.Instance().SendOfferBouquet(0);
                }
                else
                {
                    BeautyDataManager.Instance().SendOfferBouquet(flowerCount);
                }
            };
        }

        UIEventListener.Get(offerMenu.Find("Header/btnClose").gameObject).onClick = o =>
        {
            CloseOfferMenu();
        };
    }

    /// <summary>
    /// Each subscription here is paired with a removal in OnDestroy using the same handler. A new
    /// event needs an entry in both places.
    /// </summary>
    void InitListeners()
    {
        // faire push response
        CSystemEventManager.AddListener(ESystemEventType.OnGoddessInfoPush, OnGoddessInfoPush);
        CSystemEventManager.AddListener(ESystemEventType.OnRequestToFight, OnRequestToFight);
        CSystemEventManager.AddListener(ESystemEventType.OnGoddessInfoRefsh, UpdateCurrent);

        // Client event 
        CSystemEventManager.AddListener(ESystemEventType.OnOfferBouquet, OnOfferBouquet);
        CSystemEventManager.AddListener(ESystemEventType.OnFlirt, OnFlirt);
        CSystemEventManager.AddListener(ESystemEventType.EN_PRAY_DATA_UPDAET, OnParyDataUpdate);
        CSystemEventManager.AddListener(ESystemEventType.GODDESS_UPGRADE, TryOpenTalent);
        CSystemEventManager.AddListener(ESystemEventType.OnModelViewChanged, OnModelViewChanged);

        CSystemEventManager.AddListener(ESystemEventType.FlirtCountPush, OnFlirtCountPush);
        CSystemEventManager.AddListener(ESystemEventType.OnFeelingChange, OnFeelingChange);
        CSystemEventManager.AddListener(ESystemEventType.OnCharmChange, OnCharmChange);
        CSystemEventManager.AddListener(ESystemEventType.UpdateProp, OnUpdateProp);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.OnGoddessInfoPush, OnGoddessInfoPush);
        CSystemEventManager.RemoveListener(ESystemEventType.OnRequestToFight, OnRequestToFight);
        CSystemEventManager.RemoveListener(ESystemEventType.OnGoddessInfoRefsh, UpdateCurrent);

        CSystemEventManager.RemoveListener(ESystemEventType.OnOfferBouquet, OnOfferBouquet);
        CSystemEventManager.RemoveListener(ESystemEventType.OnFlirt, OnFlirt);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_PRAY_DATA_UPDAET, OnParyDataUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.GODDESS_UPGRADE, TryOpenTalent);
        CSystemEventManager.RemoveListener(ESystemEventType.OnModelViewChanged, OnModelViewChanged);

        CSystemEventManager.RemoveListener(ESystemEventType.FlirtCountPush, OnFlirtCountPush);
        CSystemEventManager.RemoveListener(ESystemEventType.OnFeelingChange, OnFeelingChange);
        CSystemEventManager.RemoveListener(ESystemEventType.OnCharmChange, OnCharmChange);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateProp, OnUpdateProp);
    }



    /// <summary>
    /// UpdateTop and UpdateBtnInfo run here and again inside UpdateCurrent, so a push redraws the
    /// top area twice.
    /// </summary>
    void OnGoddessInfoPush(object o)
    {
        UpdateTop();
        UpdateBtnInfo();
        UpdateCurrent();
    }

    void OnUpdateProp(object o)
    {
        // Prop updates redraw the flower count only while this window is open.
        if (IsOpen())
        {
            UpdateTop();
        }
    }

    void OnCharmChange(object up)
    {
        // The payload is cast to bool. The tip, showing the current charm, appears only when it is
        // true.
        if ((bool)up)
        {
            UITipManager.Instance().ShowTip(37095, null, null, null, null, 3f, BeautyDataManager.Instance().Charm);
        }
    }

    void OnFeelingChange(object i)
    {
        // The label shows the raw value, while the slider takes value / 100 clamped to 0..1. For
        // example, 150 fills the slider and -5 empties it.
        var v = (int)i;
        lblFeeling.text = i.ToString();
        usFeelingValue.sliderValue = Mathf.Clamp(v / 100f, 0f, 1f);
        SetCharm(BeautyDataManager.Instance().Charm);
    }

    void OnFlirtCountPush(object flirtCount)
    {
        var v = (int)flirtCount;
        lblCount.text = Config.GetLanguageWithArgs(36995, flirtCount);
        // The buy button is shown only while the pushed count is below 100. OnOpen applies the
        // same rule to the stored count.
        btnBuy.gameObject.SetActive(v < 100);
    }

    void OnFlirt(object distance)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        ModelView mv = ModelView.Current;
        // Effects and sounds need both a current view and a loaded model. The top labels are still
        // redrawn without them.
        if ((mv) && (mv.CurModel))
        {
            Beauty.PlaySeqBeauty(mv.CurModel.ID, BeautySystem.BodyPart.Chest);
            Magic.PlayMagic("tiaodou", "@", mv.CurModel.transform, GamePoolType.UIMagic);

            Utils.PlayEffectSound(Main.audio, "SoundEffect1",
                BeautyDataManager.GetSoundName(BeautyDataManager.Instance().TemplateID, PID.FlirtSound), 1f);
            // The distance payload is cast to int and shown as a rising number with text 16013.
            Utils.PlayNumAddEffect(Config.instance.GetTextById(16013), (int)distance);
        }
        UpdateTop();
    }

    void OnOfferBouquet(object o = null)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        ModelView mv = ModelView.Current;

        // The guide is sent its End event on every offer while the window is active, even when no
        // model is loaded.
        GuideMgr.instance.Next(GuideMgr.Evt.End);
        if ((mv) && (mv.CurModel))
        {
            Beauty.PlaySeqBeauty(mv.CurModel.ID, BeautySystem.BodyPart.Thigh);
            Magic.PlayMagic("chongxing", "@", ModelView.Current.CurModel.gameObject.transform, GamePoolType.UIMagic);
            Utils.PlayEffectSound(Main.audio, "SoundEffect1",
                BeautyDataManager.GetSoundName(BeautyDataManager.Instance().TemplateID, PID.LoveSound), 1f);

            Utils.PlayEffectSound(Main.audio, "SoundEffect1",
                BeautyDataManager.GetSoundName(BeautyDataManager.Instance().TemplateID, PID.PatronizeSound), 1f);
        }
        UpdateTop();
        RefreshOfferMenu();
    }

    void OnRequestToFight(object o)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Interactions are reset before UpdateCurrent, so the refreshed buttons and Interactable
        // reflect the goddess now in battle.
        Beauty.InitInteracts();
        UpdateCurrent();
        ModelView mv = ModelView.Current;
        if ((mv) && (mv.CurModel))
        {
            mv.CurModel.CrossFade(EAnimationClip.patronize1, EAnimationClip.idle1, 3f);
            Utils.PlayEffectSound(Main.audio, "SoundEffect1",
                BeautyDataManager.GetSoundName(BeautyDataManager.Instance().TemplateID, PID.FightSound), 1f);

            Utils.PlayEffectSound(Main.audio, "SoundEffect1",
                BeautyDataManager.GetSoundName(BeautyDataManager.Instance().TemplateID, PID.LingeringSound), 1f);
        }
    }

    void OnParyDataUpdate(object obj)
    {
        // Window times are offsets in seconds from today's zero time. Both bounds are exclusive:
        // with first-window offsets 100 and 200, the effect can start only when the time is
        // strictly between todayZero + 100 and todayZero + 200.
        double curSec = TimeMgr.Instance.CurrentSecond;
        double todayZero = CGameTimer.instance.gameCurDayZeroTime;

        if (BeautyDataManager.instance.TemplateID <= 0)
        {
            return;
        }
        if (obj != null)
        {
            ActPray info = (ActPray)obj;

            // The second window is checked only if the time is outside the first. The effect is
            // added only when that window's prayer is not yet done and no "activity" child already
            // exists under magicRoot.
            if (curSec > todayZero + (double)ActDataManager.instance.prayFirstTime &&
                curSec < todayZero + (double)ActDataManager.instance.prayFirstTimeEnd)
            {
                if (!info.one)
                {
                    var activity = Utils.GetChildObj(magicRoot, "activity");
                    if (!activity)
                    {
                        Magic.PlayMagic("activity", "@", magicRoot, GamePoolType.Temp);
                    }
                }
            }
            else if (curSec > todayZero + (double)ActDataManager.instance.praySecondTime && curSec < todayZero + (double)ActDataManager.instance.praySecondTimeEnd)
            {
                if (!info.second)
                {
                    var activity = Utils.GetChildObj(magicRoot, "activity");
                    if (!activity)
                    {
                        Magic.PlayMagic("activity", "@", magicRoot, GamePoolType.Temp);
                    }
                }
            }
        }

        // A null payload, while the window is active, removes the activity effect. A non-null
        // payload outside both windows leaves any existing effect in place.
        if ((gameObject.activeInHierarchy) && (obj == null))
        {
            var activity = Utils.GetChildObj(magicRoot, "activity");
            if (activity)
            {
                NGUITools.SetActive(activity, false);
                GameObject.Destroy(activity);
                activity = null;
            }
        }
    }

    void OnModelViewChanged(object o)
    {
        if (Beauty != null)
        {
            Beauty.StopRotate();
        }
    }

    /// <summary>
    /// Always returns the shared BeautySystem instance. The null check in OnModelViewChanged guards
    /// against that instance being absent.
    /// </summary>
    public BeautySystem Beauty
    {
        get { return BeautySystem.Instance; }
    }

    public static UIBeauty Instance
    {
        get { return UIManager.SafeGetUI<UIBeauty>(); }
    }

    /// <summary>
    /// All edge panels are shown and a pray info request is sent before the model scene is entered.
    /// The counts, feeling and charm are filled from the manager straight away, without waiting for
    /// the scene.
    /// </summary>
    protected override void OnOpen(object[] args)
    {
        SetActive(true, true, true, true, true, true);

        ActDataManager.Instance().SendPrayInfo();

        BeautyDataManager mgr = BeautyDataManager.Instance();
        // Runs when the model scene is ready. If the scene is missing, the model is left unopened
        // and the goddess UI is not refreshed. Afterwards it applies the pray info already stored
        // in ActDataManager.
        ModelView.Enter(mvScene =>
        {
            if (!mvScene)
            {
                return;
            }
            Beauty.Open(mvScene);
            UpdateCurrent();

            mvScene.SwipeEnabled = true;
            Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
            mvScene.OnCurModelChanged = null;
            Beauty.DestroySeq();

            OnParyDataUpdate(ActDataManager.instance.prayInfo);
        });

        var flirtCount = mgr.FlirtCount;
        lblCount.text = Config.GetLanguageWithArgs(36995, flirtCount);
        btnBuy.gameObject.SetActive(flirtCount < 100);
        offerMenu.gameObject.SetActive(false);
        flirtMenu.gameObject.SetActive(false);

        lblFeeling.text = mgr.Feeling.ToString();
        usFeelingValue.sliderValue = Mathf.Clamp(mgr.Feeling / 100f, 0f, 1f);
        SetCharm(mgr.Charm);

        TryOpenTalent();
        helper.SetActive(false);
        CalculateGoddessCountDown();
    }

    /// <summary>
    /// A countdown of 0 starts no timer. The label keeps its current text and is shown or hidden
    /// only by UpdateCurrent.
    /// </summary>
    void CalculateGoddessCountDown()
    {
        int countdown = BeautyDataManager.instance.ExperienceGoddessCountDown();

        if(countdown != 0)
        {
            // The timer ticks every 1 second on this GameObject. The label is rewritten only while
            // time is above 0, so it keeps the last positive text when the countdown ends.
            Utils.Instance.CutdownTime(this.gameObject, countdown, 1, (System.Int32 time, System.String strTime) =>
            {
                if (time > 0)
                {
                    countDownLabel.text = Config.GetLanguageWithArgs(37049, strTime);

                }
            });
        }
    }

    void OnGoddessUpdate()
    {
    }

    void RefreshOfferMenu()
    {
        // Only options 0 and 1 get gold labels, and only while the menu is active. OnOfferBouquet
        // relies on this to skip the refresh when the menu is closed.
        if (offerMenu.gameObject.activeSelf)
        {
            lblOmOption0.text = BeautyDataManager.Instance().GetGoldRequired(offerFlowers[0]()).ToString();
            lblOmOption1.text = BeautyDataManager.Instance().GetGoldRequired(offerFlowers[1]()).ToString();
        }
    }
 
    void TryOpenTalent(object o = null)
    {
        // This only shows the talent button, at harem level 10 or more. UpdateCurrent is what
        // hides it for a goddess that is not in battle or not valid.
        if (BeautyDataManager.Instance().HaremLevel >= 10)
        {
            btnTalent.SetActive(true);
            GoddessTalent.Instance.OnGoddessUpgraded();
        }
    }

    void UpdateCurrent(object o = null)
    {
        // Being in battle controls the battle button, favor, flowers and hearts. Praying,
        // interaction and talent need both in-battle and valid.
        bool isValid = BeautyDataManager.instance.IsGoddessValid((Int32)Beauty.Current + 1);
        bool isBattle = Beauty.CurrentInBattle;

        detail.SetActive(true);
        btnBattle.SetActive(!isBattle);


        if(BeautyDataManager.instance.isExperienceGoddess(Beauty.Current + 1))
        {
            countDownLabel.gameObject.SetActive(true);
        }
        else
        {
            countDownLabel.gameObject.SetActive(false);
        }

        btnInfo.SetActive(true);
        UpdateBtnInfo();
        btnPray.SetActive(isBattle && isValid);
        Beauty.Interactable = (isBattle && isValid);
        favor.gameObject.SetActive(isBattle);

        // The pray panel is forced shut whenever the goddess changes, so its contents never belong
        // to the previous goddess.
        IsPrayOpen = false; // force set as close;

        if (BeautyDataManager.Instance().HaremLevel >= 10 && isBattle && isValid)
        {
            btnTalent.SetActive(true);
        }
        else
        {
            btnTalent.SetActive(false);
        }

        // CloseMenus shows every panel, and the two lines after it then hide flowers and hearts
        // again for a goddess not in battle.
        CloseMenus();
        flowers.gameObject.SetActive(isBattle);
        Hearts.gameObject.SetActive(isBattle);
        UpdateTop();
    }

    void UpdateTop()
    {
        var schema = Config.Instance.GetTable(Config.Table.Beauty);

        var n = Property.Get(schema, Beauty.Current + 1, PID.Name, 0);
        name.text = Config.instance.GetTextById(n);

        var haremLv = BeautyDataManager.Instance().HaremLevel;
        var curFavor = BeautyDataManager.Instance().FriendlyValue;
        // The favor limit comes from the BeautyHarem row of the current harem level and falls back
        // to -1. For example, a favor of 30 with no row shows "…:30/-1".
        var limitFavor = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, haremLv, PID.LimitFavor, -1);
        favor.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(16008), curFavor, limitFavor);
        flower.text = Prop.flowerCount.ToString();
    }

    void UpdateBtnInfo()
    {
        var schema = Config.Instance.GetTable(Config.Table.Beauty);
        // Returns without touching the icon if the Beauty table is not loaded. A skill without an
        // icon gets an empty sprite name.
        if (schema == null)
        {
            return;
        }
        var sk = Property.Get(schema, Beauty.Current + 1, PID.SkillID, 0);
        btnInfoBg.spriteName = Config.instance.GetColumn<string>(Config.Table.Skill, sk, PID.Icon, string.Empty);
    }

    public bool IsPrayOpen
    {
        set
        {
            // Acts only on a real change, so setting false while already closed does nothing, and
            // pray.Open runs once per opening.
            if (isPrayOpen != value)
            {
                isPrayOpen = value;
                if (value)
                {
                    pray.gameObject.SetActive(true);
                    pray.Open(this);
                }
                else
                {
                    pray.gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnPress(GameObject go)
    {
        var schema = Config.Instance.GetTable(Config.Table.Beauty);
        var desc = Property.Get(schema, Beauty.Current + 1, PID.Descript, 0);
        var hlv = BeautyDataManager.Instance().HaremLevel;
        var sk = Property.Get(schema, Beauty.Current + 1, PID.SkillID, 0);
        var smallSK = Property.Get(schema, Beauty.Current + 1, PID.SmallSkillID, 0);

        // The four values are passed by position in one int array, so changing their order changes
        // what each index holds for the opened window.
        UIManager.Instance().OpenWindow(WinID.UIBeautyInfo, null,
            new int[] { hlv, desc, sk, smallSK });
    }

    public void PlayDialog()
    {
        // Dialog shows only while the Top panel is visible, so nothing appears while a bottom menu
        // has hidden it.
        if (dialogRoot.gameObject.activeInHierarchy)
        {
            Tip.instance.Show("SeqDialog", dialogRoot, BeautyDataManager.RandomWords());
        }
    }

    public Prop Toy
    {
        get
        {
            return curToy;
        }
        set
        {
            curToy = value;
            // A null toy hides the button. Otherwise the first label and sprite found under the
            // button take the toy's name and icon.
            if (curToy == null)
            {
                btnToy.SetActive(false);
            }
            else
            {
                btnToy.SetActive(true);
                btnToy.GetComponentInChildren<UILabel>().text = curToy.name;
                btnToy.GetComponentInChildren<UISprite>().spriteName = curToy.icon;
            }
        }
    }

    private void UpdateToy()
    {
        List<Prop> toys = GetToys();

        // Picks the first matching toy in bag order. An empty bag, or one with no listed toy,
        // clears the button.
        if (toys.Count >= 1)
        {
            Toy = toys[0];
        }
        else
        {
            Toy = null;
        }
    }

    private List<Prop> GetToys()
    {
        // Only bag props whose goods ID is in toyIDs are returned, in bag order, each at most
        // once.
        var list = new List<Prop>(toyIDs.Length);
        // The bag's prop list is scanned from the start on each call. The inner loop stops at the
        // first matching ID.
        var goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Prop);
        for (int i = 0; i < goods.Count; ++i)
        {
            var templeteId = goods[i].ID;
            for (int j = 0; j < toyIDs.Length; ++j)
            {
                if (templeteId == toyIDs[j])
                {
                    list.Add(goods[i] as Prop);
                    break;
                }
            }
        }
        return list;
    }
}
