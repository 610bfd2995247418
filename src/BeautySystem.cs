/*
 * Drives the goddess viewing screen around a ModelView. It cycles through the model IDs that
 * BeautyDataManager reports as unlocked, keeps the shown one's position in current, and supplies
 * the view's next, previous and tap callbacks. Tapping a named body part of the deployed goddess
 * plays a random sequencer clip and sends a flirt request, and an iTween loop can spin the model,
 * which is reset before interactions. Cost labels refresh whenever a goddess info push arrives.
 * Playback and flirting do nothing until Open stores a scene with a model, because ExistSeqBeauty
 * reports a sequence in that case.
 */
using System;
using UnityEngine;

public class BeautySystem
{
    /// <summary>
    /// Tapped transform names are parsed into this enum. Max is the result for any other name, and
    /// the part's name becomes part of the sequence asset path.
    /// </summary>
    public enum BodyPart
    {
        Hair = 0,
        Head,
        Face,
        Eye,
        Ear,
        Mouth,
        Nose,
        Neck,
        Teeth,
        Arm,
        Leg,
        Thigh,
        Shake,
        Private,
        Hand,
        Foot,
        Chest,
        Navel,
        Abdomen,
        Shoulder,
        Back,
        Pit,
        Waist,
        Hip,
        Buttock,
        Collarbone,
        Max
    }

    private const int kMaxSeqNum = 4;

    private ModelView scene;

    private UILabel lblFlowerCost;

    private UILabel lblDiamondCost;

    private UILabel lblGoldCost;

    /// <summary>
    /// While false, Flirt does nothing.
    /// </summary>
    public bool Interactable;

    /// <summary>
    /// StartRotate does not start a second spin while this tween exists.
    /// </summary>
    private iTween itRot;

    /// <summary>
    /// Set when a sequence starts and cleared only by that sequence's finish callback.
    /// </summary>
    private bool beautyPlaying;

    private static Action<Hero> awu;

    /// <summary>
    /// The index into OpenedModeIDs, or -1 before the first open.
    /// </summary>
    private int current = -1;

    /// <summary>
    /// A static instance that outlives each BeautyDataManager, which calls Init on it.
    /// </summary>
    public static readonly BeautySystem Instance = new BeautySystem();

    public int Current
    {
        get
        {
            return current;
        }
    }

    /// <summary>
    /// On first open, the method tries to start on the deployed goddess and returns her model
    /// without advancing; otherwise it steps forward with wraparound. For example, with opened
    /// models [101,102,103] and the deployed model 102, current becomes 1 and 102 is returned. Any
    /// playing sequence is destroyed before a switch.
    /// </summary>
    private object NextBeauty(bool firstTime = false)
    {
        System.Collections.Generic.List<int> openedModeIDs = MonoSingleton<BeautyDataManager>.Instance().OpenedModeIDs;
        if (openedModeIDs.Count == 0)
        {
            return null;
        }
        if (firstTime)
        {
            int templateID = MonoSingleton<BeautyDataManager>.Instance().TemplateID;
            if (templateID != 0)
            {
                int modelID = Config.instance.GetColumn<int>(Config.Table.Beauty, templateID, PID.Resource, 0);
                // When the model is absent, FindIndex leaves -1, which the increment below turns
                // into 0, the first unlocked model.
                current = openedModeIDs.FindIndex((int id) => id == modelID);
                if (current != -1)
                {
                    CSystemEventManager.Invoke(ESystemEventType.OnGoddessInfoRefsh, null);
                    return modelID;
                }
                Main.LogWarning("出战美女不在开启美女列表中, 如果是绕过新手引导直接去领取的话无视这句话吧");
            }
        }
        // With one unlocked model there is nothing to switch to after the first open.
        if (openedModeIDs.Count == 1 && !firstTime)
        {
            return null;
        }
        // Wraps around; for example, stepping from 2 of 3 returns to 0.
        if (++current >= openedModeIDs.Count)
        {
            current = 0;
        }
        // On first open this is skipped, because Open calls InitInteracts after showing the model.
        if (!firstTime)
        {
            InitInteracts();
        }
        CSystemEventManager.Invoke(ESystemEventType.OnGoddessInfoRefsh, null);
        DestroySeq();
        return openedModeIDs[current];
    }

    /// <summary>
    /// Steps back with wraparound; for example, from 0 of 3 to 2. It stops playback and resets
    /// interactions before raising the refresh event.
    /// </summary>
    private object PreBeauty()
    {
        System.Collections.Generic.List<int> openedModeIDs = MonoSingleton<BeautyDataManager>.Instance().OpenedModeIDs;
        if (openedModeIDs.Count == 1)
        {
            return null;
        }
        if (--current < 0)
        {
            current = openedModeIDs.Count - 1;
        }
        DestroySeq();
        InitInteracts();
        CSystemEventManager.Invoke(ESystemEventType.OnGoddessInfoRefsh, null);
        return openedModeIDs[current];
    }

    /// <summary>
    /// Besides the listeners, a scene-change callback disposes any running spin tween.
    /// </summary>
    public void Init()
    {
        InitListeners();
        MonoSingleton<SceneManager>.instance.RegistCallback(delegate(bool _)
        {
            if (itRot)
            {
                itRot.Dispose();
            }
            return false;
        });
    }

    /// <summary>
    /// If nothing is unlocked, the method returns with the callbacks wired but no model set. The
    /// guide advances once the model is shown.
    /// </summary>
    public void Open(ModelView scene)
    {
        this.scene = scene;
        scene.OnNext = NextBeauty;
        scene.OnPrev = PreBeauty;
        scene.OnModelTab = OnTabModel;
        object firstModel = NextBeauty(true);
        if (firstModel == null)
        {
            return;
        }
        scene.SetModel(ModelViewType.Beauty, (int)firstModel, null);
        scene.ShowModel(ModelViewType.Beauty, delegate(Hero hero)
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        });
        InitInteracts();
    }

    /// <summary>
    /// Write-only. It shows the value, colored red when Cost.Flower rejects it, and does nothing
    /// while the label is unset. The two setters below work the same way.
    /// </summary>
    private int FlowerCost
    {
        set
        {
            if (lblFlowerCost)
            {
                lblFlowerCost.text = value.ToString();
                lblFlowerCost.color = (Cost.Flower(value, false, false) ? Color.white : Color.red);
            }
        }
    }

    private int DiamondCost
    {
        set
        {
            if (lblDiamondCost)
            {
                lblDiamondCost.text = value.ToString();
                lblDiamondCost.color = (Cost.Diamond(value, false, false) ? Color.white : Color.red);
            }
        }
    }

    private int GoldCost
    {
        set
        {
            if (lblGoldCost)
            {
                lblGoldCost.text = value.ToString();
                lblGoldCost.color = (Cost.Gold(value, false, false) ? Color.white : Color.red);
            }
        }
    }

    /// <summary>
    /// Treats position current+1 in the unlocked list as the template ID, the same test OnTabModel
    /// uses to accept taps, so the two must stay in step.
    /// </summary>
    public bool CurrentInBattle
    {
        get
        {
            return current + 1 == MonoSingleton<BeautyDataManager>.instance.TemplateID;
        }
    }

    /// <summary>
    /// Exceptions are logged instead of thrown, so NextBeauty, PreBeauty and Open continue after a
    /// failure here.
    /// </summary>
    public void InitInteracts()
    {
        try
        {
            StopRotate();
            UpdatePatronize(null);
        }
        catch (Exception exception)
        {
            Debug.LogException(exception);
        }
    }

    /// <summary>
    /// Removing before adding keeps each listener registered only once across repeated Init calls.
    /// </summary>
    private void InitListeners()
    {
        // Init runs again for each new BeautyDataManager (a relogin) on this one instance.
        OnDestroy();
        CSystemEventManager.AddListener(ESystemEventType.OnGoddessInfoPush, UpdatePatronize);
        CSystemEventManager.AddListener(ESystemEventType.OnGoddessArrowsOnClick, SwitchGoddess);
    }

    /// <summary>
    /// The obj argument must be a bool, where true steps forward. The returned model ID is
    /// discarded; only the index, the sequence cleanup and the refresh event take effect.
    /// </summary>
    private void SwitchGoddess(object obj)
    {
        if ((bool)obj)
        {
            NextBeauty();
        }
        else
        {
            PreBeauty();
        }
    }

    /// <summary>
    /// Not a MonoBehaviour, so Unity never calls this; InitListeners does, so that the listeners
    /// stay registered once for the lifetime of the singleton.
    /// </summary>
    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.OnGoddessInfoPush, UpdatePatronize);
        CSystemEventManager.RemoveListener(ESystemEventType.OnGoddessArrowsOnClick, SwitchGoddess);
    }

    /// <summary>
    /// The unused object parameter matches the event listener signature. The labels show the
    /// current harem level's NeedFlower and NeedGold.
    /// </summary>
    private void UpdatePatronize(object o = null)
    {
        FlowerCost = MonoSingleton<BeautyDataManager>.Instance().NeedFlower;
        GoldCost = MonoSingleton<BeautyDataManager>.Instance().NeedGold;
    }

    /// <summary>
    /// Taps are ignored unless the shown goddess passes the deployed test. A body-part name starts
    /// a clip and a dialog, and every accepted tap, part or not, then tries to flirt.
    /// </summary>
    private void OnTabModel(Transform bodyPart, int tapCount = 0)
    {
        if (!bodyPart)
        {
            return;
        }
        if (current + 1 != MonoSingleton<BeautyDataManager>.Instance().TemplateID)
        {
            return;
        }
        BodyPart part = Utils.ToEnum(bodyPart.name, BodyPart.Max);
        if (part != BodyPart.Max)
        {
            StopRotate();
            PlaySeqBeauty(ModelView.Current.CurModel.ID, part);
            UIBeauty uIBeauty = UIManager.GetUI(WinID.UIBeauty) as UIBeauty;
            if (uIBeauty)
            {
                uIBeauty.PlayDialog();
            }
        }
        Flirt();
    }

    /// <summary>
    /// Checked in this order: Interactable, then no active sequence, then remaining flirts. The
    /// spin is stopped even when no flirt is sent.
    /// </summary>
    private void Flirt()
    {
        if (!Interactable)
        {
            return;
        }
        StopRotate();
        if (ExistSeqBeauty())
        {
            return;
        }
        if (MonoSingleton<BeautyDataManager>.instance.CanFlirt)
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            MonoSingleton<BeautyDataManager>.Instance().SendRequestFlirt();
        }
    }

    public void Rotate()
    {
        StartRotate();
    }

    public bool IsRotating()
    {
        return itRot != null;
    }

    /// <summary>
    /// The model is captured once. Each update maps the 0 to 360 tween value onto a yaw of -180 to
    /// 180, so 270 becomes -90, and the loop repeats every 5 s.
    /// </summary>
    private void StartRotate()
    {
        if (itRot)
        {
            return;
        }
        Model beauty = ModelView.Current.GetModel(ModelViewType.Beauty);
        if (itRot)
        {
            itRot.Dispose();
        }
        Action<iTween, object> action = delegate(iTween it, object val)
        {
            float yaw = (float)val;
            if (yaw > 180f)
            {
                yaw -= 360f;
            }
            beauty.transform.localEulerAngles = new Vector3(beauty.transform.localEulerAngles.x, yaw, beauty.transform.localEulerAngles.z);
        };
        itRot = iTween.ValueTo(beauty.gameObject, iTween.Hash(new object[]
        {
            "from",
            0,
            "to",
            360,
            "time",
            5,
            "onupdate",
            action,
            "looptype",
            iTween.LoopType.loop
        }));
    }

    /// <summary>
    /// Disposes the spin, then eases the model back to zero rotation over 0.5 s. It returns early
    /// when there is no view or no beauty model.
    /// </summary>
    public void StopRotate()
    {
        if (itRot)
        {
            itRot.Dispose();
        }
        if (ModelView.Current == null)
        {
            return;
        }
        Model model = ModelView.Current.GetModel(ModelViewType.Beauty);
        if (model == null)
        {
            return;
        }
        iTween.RotateTo(model.gameObject, iTween.Hash(new object[]
        {
            "rotation",
            new Vector3(0f, 0f, 0f),
            "time",
            0.5f
        }));
    }

    /// <summary>
    /// The path is "Seq", the model ID, "_", the part name, and a variant from 1 to 3, since the
    /// int form of Random.Range excludes 4. For example, model 2001 tapped on Hair with variant 2
    /// gives "Seq2001_Hair2". The clip is parented under the scene's current model.
    /// </summary>
    public void PlaySeqBeauty(int ModelID, BodyPart part)
    {
        // The flag is cleared only by the sequence's finish callback, so it is set only when a
        // sequence is started.
        if (beautyPlaying)
        {
            return;
        }
        if (ExistSeqBeauty())
        {
            return;
        }
        beautyPlaying = true;
        string kPath = string.Format("{0}{1}_{2}{3}", new object[]
        {
            "Seq",
            ModelID,
            part,
            UnityEngine.Random.Range(1, 4)
        });
        SequencerPlay.PlaySeq(kPath, "@", scene.CurModel.transform, GamePoolType.Temp, null, delegate
        {
            beautyPlaying = false;
        }, null, false, null);
    }

    /// <summary>
    /// Also returns true when there is no scene or model, which blocks both playback and flirting.
    /// Otherwise it reports whether a USSequencer exists anywhere under the model.
    /// </summary>
    public bool ExistSeqBeauty()
    {
        if (scene == null || scene.CurModel == null)
        {
            return true;
        }
        USSequencer componentInChildren = scene.CurModel.transform.GetComponentInChildren<USSequencer>();
        return componentInChildren;
    }

    /// <summary>
    /// Stops the first USSequencer found under the model and returns its object to the Temp pool.
    /// </summary>
    public void DestroySeq()
    {
        if (scene == null || scene.CurModel == null)
        {
            return;
        }
        USSequencer componentInChildren = scene.CurModel.transform.GetComponentInChildren<USSequencer>();
        if (componentInChildren != null)
        {
            componentInChildren.Stop();
            ResourceMgr.Instance.DespawnByPool(componentInChildren.gameObject, GamePoolType.Temp, 0f);
        }
    }
}
