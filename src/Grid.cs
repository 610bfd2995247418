/*
 * A battlefield cell that holds at most one Entity, shows its HUD (HP and fury sliders and a class
 * icon), and tints its underpainting according to bit flags. Parse must run first, because it
 * takes the index from the GameObject name and finds the child transforms that most methods use.
 * Assigning Entity links the entity back to this grid and reassigns its HUD-related properties to
 * themselves, which runs their setters again after the link. GradualChange and Update step the HP
 * slider toward a target and invoke a callback when it arrives. All grids share a static cache
 * that holds one material per tint colour.
 */
#define DEBUG

using System.Collections.Generic;
using UnityEngine;

public class Grid : MonoBehaviour
{
    /// <summary>
    /// Bits are combined in flag; SetFlag chooses a single tint from them by priority.
    /// </summary>
    public enum Flag
    {
        Normal = 0,
        Boss = 0x01,
        RangeRed = 0x02,
        RangeGreen = 0x04,
        Select = 0x08,
    }

    /// <summary>
    /// Shared by all grids, with one material per distinct colour; each is created on first request
    /// and kept.
    /// </summary>
    private static readonly Dictionary<Color, Material> GridMaterials = new Dictionary<Color, Material>(5);

    public HeroEraProto.CampType Camp;
    private Entity entity;
    public Transform Underpainting;
    public Transform HudRoot;
    public UISprite Occup;
    public UISlider HP;
    public UISlider Fury;

    public Vector3 Size
    {
        // The BoxCollider size is read once and then cached; a collider whose size is exactly zero
        // is read again on every access.
        get
        {
            if (size == Vector3.zero)
            {
                var box = GetComponent<BoxCollider>();
                #pragma warning disable 162
                size = box.size;
                #pragma warning restore
            }
            return size;
        }
    }
    private Vector3 size = Vector3.zero;

    /// <summary>
    /// Indexed directly by the value passed to SetOccup, where 0 maps to an empty sprite name.
    /// </summary>
    private static readonly string[] kHeroClassIconNames = {
        string.Empty,
        "ui_hud_guardian",
        "ui_hud_warrior",
        "ui_hud_hunter",
        "ui_hud_mage",
        "ui_hud_paladin",
        "ui_hud_rogue",
        "ui_hud_priest",
        "ui_hud_shaman",
        "ui_hud_warlock",
    };

    /// <summary>
    /// Relinks the entity to this grid without pushing any HUD values; an empty grid hides its HUD.
    /// </summary>
    public void RefreshPos()
    {
        if (Entity)
        {
            Entity.Grid = this;
        }
        else
        {
            ShowHud(false);
        }
    }

    public void Refresh()
    {
        if (Entity)
        {

            Entity.Grid = this;

            Grid grid = Entity.Grid;
            // The HUD offset is reset only for non-boss entities whose grid has an HP slider.
            if (grid && grid.HP && !(Entity is EntityBoss))
            {
                grid.ResetHudPos();
            }

            if (!Entity.IsDead)
            {
                // Self-assignment runs the setters again so the values are pushed after the link
                // to this grid.
                Entity.Occup = Entity.Occup;
                Entity.CurHp = Entity.CurHp;
                ShowHud(true);
                // A living entity's header follows the battle's OpenEyes setting; a dead entity's
                // header is updated with true.
                global::Entity.UpdateEntityHeader(Entity, Battle.Instance.OpenEyes);
            }
            else
            {
                ShowHud(false);
                global::Entity.UpdateEntityHeader(Entity, true);
            }
        }
        else
        {
            ShowHud(false);
        }

    }

    public Entity Entity
    {
        get { return entity; }
        set
        {
            // Assigning the same entity does nothing. Any pending HP-animation callback is dropped
            // without being run. The entity's previous grid has its HUD offset reset before the
            // entity is relinked here.
            if (entity != value)
            {
                gradualChangeCallback = null;

                if (value)
                {
                    if (value.Grid)
                    {
                        value.Grid.ResetHudPos();
                    }

                    value.Grid = this;
                    value.Occup = value.Occup;
                    value.CurHp = value.CurHp;
                    value.FuryValue = value.FuryValue;
                    ShowHud(!value.IsDead);
                }
                else
                {
                    ShowHud(false);
                }

                // The field is set last, after the entity's setters have run against this grid.
                entity = value;
            }
        }

    }

    public void Despawn()
    {
        // A destroyed Unity object compares equal to null, so this returns early for a destroyed
        // grid.
        if (this == null || gameObject == null)
        {
            return;
        }

        ShowHud(false);
        ResetHudPos();
        if (entity != null)
        {
            entity.RemoveBuffs();
            entity.Despawn();
			// Strips buffs, despawns and destroys the entity component, then leaves the grid
			// empty.
			Destroy(entity);
        }
        entity = null;
    }

    public void SetFury(float cur, float max = 1f)
    {
        // The fill is cur/max clamped to 0..1; for example cur 30 and max 120 give 0.25, and the
        // same rule applies in SetHP.
        Fury.sliderValue = Mathf.Clamp((cur / max), 0, 1);
    }

    public void SetFuryActive(bool active)
    {
        Fury.gameObject.SetActive(active);
    }

    public void SetHP(float cur, float max)
    {
        HP.sliderValue = Mathf.Clamp((cur / max), 0, 1);
    }

    public void SetOccup(int type)
    {
        Occup.spriteName = kHeroClassIconNames[type];
    }

    public void SetHudPos(Vector3 hudPos)
    {
        HudRoot.localPosition = hudPos;
    }

    public void ResetHudPos()
    {
        HudRoot.localPosition = Vector3.zero;
        HudRoot.localEulerAngles = Vector3.zero;
        HP.transform.localScale = new Vector3(1, 1);
    }

    public void ShowHud(bool show)
    {
        HudRoot.gameObject.SetActive(show);
    }

    public void Show(bool show, bool showEffect = false, VoidCallback cb = null)
    {
        // cb runs even when there is no living entity, in which case visibility is left unchanged.
        if (entity && !entity.IsDead)
        {
            // With the effect, the entity and HUD become visible only in the effect's completion
            // delegate, and cb runs from there; the early return stops cb from running twice.
            if (showEffect && show)
            {
                // The effect is chosen by camp, then replaced for plot-character NPCs or for
                // assist entities, each with its own pool type.
                string effect = (entity.Camp == HeroEraProto.CampType.camp_type_My_Army) ? "Hero_appear" : "heroappear";
                GamePoolType pool = GamePoolType.Unreuseable;
                EntityNPC npc = entity as EntityNPC;
                if(npc != null && npc.PlotCharacter)
                {
                    effect = "ef_com_debuff_qiulao";
                    pool = GamePoolType.Temp;
                }
                else if (entity.IsAssist)
                {
                    effect = "assistantappear";
                    pool = GamePoolType.Battle;
                }

                Magic.PlayMagic(effect,
                        "@", entity.transform.position,
                        pool, 0f,
                        delegate(int i)
                        {
                            if (entity != null)
                            {
                                entity.SetActive(true);
                                ShowHud(true);

                                if (!entity.IsPlaying(EAnimationClip.idle1))
                                {
                                    entity.Idle();
                                }
                            }
                            else
                            {
                                Main.LogError("Entity has destroyed");
                            }

                            if (cb != null)
                            {
                                cb();
                            }
                        }, null);
                return;
            }
            else
            {
                entity.SetActive(show);
                ShowHud(show);

                if (!entity.IsPlaying(EAnimationClip.idle1))
                {
                    entity.Idle();
                }

            }
        }

        if (cb != null)
        {
            cb();
        }
    }
    #region Gradual change

    /// <summary>
    /// Slider step per Update frame; a full sweep from 1 to 0 takes about 17 frames.
    /// </summary>
    public const float interval = 0.06f;

    private float to = 0f;
    private VoidCallback gradualChangeCallback = null;

    public void GradualChange(float to, VoidCallback cb)
    {
        // A running animation is finished first: the slider snaps to the old target and the old
        // callback runs.
        AbortCallback();

        // Without an entity nothing starts and cb is not stored.
        if (!Entity)
        {
            Main.Log("Entity is Dead.");
            return;
        }

        // A target of zero or below sets DeadScheduler before the target is clamped.
        Entity.DeadScheduler = (to <= 0f);

        to = Mathf.Clamp(to, 0f, 1f);

        gradualChangeCallback = cb;
        this.to = to;
        // The enlarged slider marks an animation in progress; AbortCallback restores scale 1.
        HP.transform.localScale = new Vector3(1.2f, 1.2f);
    }

    /// <summary>
    /// Snapshot of the target and pending callback that SetGradualStatus can restore later.
    /// </summary>
    public GridStatus GetGradualStatus()
    {
        return new GridStatus
        {
            to = to,
            gradualChangeCallback = gradualChangeCallback,
        };
    }

    public void SetGradualStatus(GridStatus status)
    {
        // The state is restored only while an entity is present, and the slider is enlarged again
        // when a callback is pending.
        if (Entity != null)
        {
            to = status.to;
            gradualChangeCallback = status.gradualChangeCallback;
            if(gradualChangeCallback != null)
            {
                HP.transform.localScale = new Vector3(1.2f, 1.2f);
            }
        }
    }

    private void AbortCallback()
    {
        // The scale is always reset, but only a pending callback snaps the slider to the target
        // and is invoked.
        HP.transform.localScale = new Vector3(1, 1);
        if (gradualChangeCallback != null)
        {
            HP.sliderValue = to;
            VoidCallback callback = gradualChangeCallback;
            // Cleared before the call, so a callback that starts a new GradualChange keeps the new
            // callback.
            gradualChangeCallback = null;
            callback();
        }
    }

    public void Update()
    {
        if (gradualChangeCallback != null)
        {
            // An overshoot is snapped back by AbortCallback. For example, from 1.0 toward 0.5 the
            // value reaches 0.46 on frame 9 and is then set to 0.5. A value already equal to the
            // target takes the else branch and finishes in one frame.
            if (HP.sliderValue > to)
            {
                HP.sliderValue -= interval;
                if (HP.sliderValue <= to)
                {
                    AbortCallback();
                }
            }
            else
            {
                HP.sliderValue += interval;
                if (HP.sliderValue >= to)
                {
                    AbortCallback();
                }
            }
        }
    }

    #endregion

    public void ShowPlane(bool active)
    {
        Underpainting.gameObject.SetActive(active);
    }

    #region Parse, Flag & DustMagic

    public int index;
    public int Index { get { return index; } }

    private int flag = 0;

    public void Parse()
    {
        // int.Parse throws if the GameObject name is not an integer; the children "Underpainting"
        // and "HUD" are required.
        index = int.Parse(name);
        Underpainting = transform.Find("Underpainting");

        Underpainting.gameObject.layer = Utils.LayerGrid;

        HudRoot = transform.Find("HUD");
        HP = HudRoot.Find("HP").GetComponent<UISlider>();
        Fury = HudRoot.Find("Fury").GetComponent<UISlider>();
        Occup = HudRoot.Find("Occup").GetComponent<UISprite>();
    }

    public bool IsFlag(Flag eFlag)
    {
        return (flag & (int)eFlag) != 0;
    }

    private static Material GetGridMaterial(Color color)
    {
        Material mat;
        if (!GridMaterials.TryGetValue(color, out mat))
        {
            mat = new Material(Shader.Find("Unlit/TransparentWithColorSet"));
            mat.color = color;
            mat.mainTexture = Resources.Load<Texture>("Material/Icon/Grid");
            GridMaterials[color] = mat;
        }

        return mat;
    }

    public void SetFlag(Flag flag_, bool set)
    {
        // Tint priority is Select (yellow), then RangeGreen, RangeRed, Boss (magenta), and
        // otherwise white; for example Boss together with RangeRed gives red.
        if (set) { flag |= (int)flag_; }
        else { flag &= ~(int)flag_; }
        {
            Color color = Color.white;
            if ((flag & (int)Flag.Select) != 0)
            {
                color = Color.yellow;
            }
            else if ((flag & (int)Flag.RangeGreen) != 0)
            {
                color = Color.green;
            }
            else if ((flag & (int)Flag.RangeRed) != 0)
            {
                color = Color.red;
            }
            else if ((flag & (int)Flag.Boss) != 0)
            {
                color = Color.magenta;
            }

            Underpainting.renderer.material = GetGridMaterial(color);
        }
    }

    private GameObject dustMagic;
    public void PlayDust()
    {
        // A recorded effect blocks a second start; the reference is stored only when the spawn
        // delegate runs.
        if (dustMagic != null)
        {
            return;
        }

        Magic.PlayMagic("RUNyancheng", "@", HudRoot.transform, GamePoolType.Battle, -1f, null,
            magic => { dustMagic = magic; });
    }

    public void StopDust()
    {
        if (dustMagic == null)
        {
            return;
        }

        // The effect is returned to the battle pool and the reference cleared so PlayDust can
        // start again.
        ResourceMgr.Instance.DespawnByPool(dustMagic, GamePoolType.Battle, 0f);
        dustMagic = null;
    }
    #endregion
}
