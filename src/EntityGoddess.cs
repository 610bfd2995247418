/*
 * A camp's goddess unit that casts its skill through a UI cutscene before attacking. CreateGoddess
 * builds a fresh GameObject under the battle pool and attaches the requested subtype.
 * OnLaunchSkill shows the cutscene with the portrait set by SetGoddessHUD. When the cutscene ends,
 * it plays the skill's prepare effect and sound, then restores OpenEyes and calls Attack.
 * OnAttackCompleted counts targets down and calls FinishCallback when the count reaches zero. Run,
 * Idle and WinAction do nothing here.
 */
using UnityEngine;

public class EntityGoddess : Entity
{
    public static T CreateGoddess<T>(HeroEraProto.CampType camp) where T : EntityGoddess
    {
        GameObject container = new GameObject("Goddess");
        GamePool pool = GamePoolManager.Instance().GetPool(GamePoolType.Battle);
        // When no battle pool is found, the container stays at the scene root.
        if (pool != null)
        {
            container.transform.parent = pool.transform;
        }
        T beauty = container.AddComponent<T>();
        beauty.Camp = camp;
        return beauty;
    }

    /// <summary>
    /// Both camps' goddesses report the same fixed index, 99.
    /// </summary>
    public override int Index { get { return 99; } }

    protected virtual int GoddessTemplateID 
    {
        get
        {
            return (Camp == HeroEraProto.CampType.camp_type_Enemy ? VPVP.EnemyBeautyID : (MonoSingleton<BeautyDataManager>.Instance()).TemplateID);
        }
    }

    protected virtual int GoddessModelID
    {
        get
        {
            // On the own side the model comes from the battle's Goddess, or 0 when there is none.
            // A value of 0 sends OnLaunchSkill to the branch that logs an error and attacks
            // without a cutscene.
            return (Camp == HeroEraProto.CampType.camp_type_Enemy ? BeautyDataManager.GetModelIDByTemplate(VPVP.EnemyBeautyID) : (Battle.Instance.Goddess != null ? Battle.Instance.Goddess.ModelID : 0));
        }
    }

    public static void SetGoddessHUD(UISprite header, int goddessTemplateID)
    {
        if (header == null)
        {
            return;
        }

        // Windows are looked up in this order: the battle interface, then the PVP rank window,
        // then SafeGetUI. The sprite name comes from the Beauty table's BattleResource column,
        // with an empty string as the default.
        UIWin win = UIManager.GetUI(WinID.UIBattleInterface);
        if (win == null)
        {
            win = UIManager.GetUI(WinID.UIPVPRank);
        }
        if(win == null)
        {
            win = UIManager.SafeGetUI<UIBattleInterface>();
        }

        if (win.DAtlas == null)
        {
            return;
        }

        win.DAtlas.SetSprite(header, Config.instance.GetColumn<string>(Config.Table.Beauty, goddessTemplateID, PID.BattleResource, string.Empty));
    }

    protected override void OnLaunchSkill()
    {
        AttackContext context = GetContextRef();

        int goddessModelID = GoddessModelID;
        if (goddessModelID > 0)
        {
            // OpenEyes is saved and switched off for the cutscene. It is set back only in the
            // prepare effect's completion callback.
            bool openEyes = Battle.Instance.OpenEyes;
            Battle.Instance.OpenEyes = false;

            GameObject cutscene = ResourceMgr.Instance.GetSysResource<GameObject>("Seq/SeqBtSkill");
            if (cutscene == null)
            {
                return;
            }

            Transform trans = ((GameObject.Instantiate(cutscene)) as GameObject).transform;
            USSequencer seq = trans.GetComponent<USSequencer>();
            if (seq == null)
            {
                GameObject.Destroy(trans.gameObject);
                return;
            }

            // The cutscene is parented to the current UI camera with its local transform reset, so
            // it sits at the camera's origin.
            trans.parent = UICamera.currentCamera.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;

            // The portrait sprite is on the cutscene child named "Hero".
            Transform beauty = seq.transform.Find("Hero");
            if (beauty != null)
            {
                UISprite header = beauty.GetComponent<UISprite>();
                SetGoddessHUD(header, this.GoddessTemplateID);
            }

            // The chain runs in this order: the cutscene finishes and is destroyed, then the
            // prepare effect plays. Its setup callback raises it 100 units and plays the prepare
            // sound. Its completion callback restores OpenEyes and then attacks.
            seq.PlaybackFinished = () =>
            {
                seq.Stop();
                GameObject.Destroy(seq.gameObject);

                // 播放施法技能
                SequencerPlay.PlaySeq(context.prepareEffect, "@", GamePoolType.Unreuseable, null, () =>
                {
                    Battle.Instance.OpenEyes = openEyes;

                    Attack();
                }, (sequencer) =>
                {
                    if (sequencer != null)
                    {
                        sequencer.transform.localPosition = new Vector3(0, 100, 0);
                    }

                    // 播放音效
                    Utils.PlayEffectSound(Main.audio, context.onPrepareMusic, "@");
                });
            };

            seq.gameObject.SetActive(true);
            // Calling Stop before Play makes the sequence start from the beginning.
            seq.Stop();
            seq.Play();
        }
        else
        {
            Main.LogError("Can't not get the beauty : {0}", this.Camp);
            Attack();
        }
    }

    public override void OnAttackCompleted()
    {
        // The count is decremented before the comparison. For example, with targetTotalCounts at
        // 3, the third call reaches 0 and fires FinishCallback; any later calls go negative and
        // never fire it again.
        if ((targetTotalCounts -= 1) == 0)
        {
            FinishCallback();
        }
    }

    /// <summary>
    /// 跑动
    /// </summary>
    public override void Run()
    {

    }

    /// <summary>
    /// 待机
    /// </summary>
    public override void Idle()
    {

    }

    /// <summary>
    /// 胜利动作
    /// </summary>
    public override void WinAction()
    {

    }
}
