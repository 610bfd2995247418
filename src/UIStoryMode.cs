/*
 * Plays a scripted dialogue sequence over a battle. PlayPlot loads the rows for one plot from the
 * Fragment config table, opens this window and starts stepping through them with Next. Each row's
 * Role value picks a friendly or enemy team member, whose battle model is spawned into that side's
 * dialog panel beside the row's text. Play then schedules Next by name every GotoNextInterval
 * seconds until the rows run out. Skip, running out of rows or having no battle all lead to
 * CloseWindow, which despawns models, reverses the intro tweens and closes the window a second
 * later; OnClose then fires the caller's callback once.
 */
using System;
using System.Collections.Generic;

public class UIStoryMode : UIWin
{
    /// <summary>
    /// Child node names looked up in OnInit. kNext is also the method name passed to Invoke and
    /// CancelInvoke, so it must stay equal to the name of the Next method.
    /// </summary>
    const string kHeader = "Header";
    const string kContent = "Content";
    const string kOptional = "Optional";
    const string kMovieMode = "MovieMode";
    const string kTop = "Top";
    const string kBottom = "Bottom";
    const string kRival = "Rival";
    const string kPlayer = "Player";
    const string kModel = "Model";
    const string kDialog = "Dialog";
    const string kText = "Text";
    const string kNext = "Next";
    const string kSkip = "Skip";

    /// <summary>
    /// Tweens found under Optional/MovieMode. They play forward on open, play in reverse in
    /// CloseWindow and are reset in OnClose.
    /// </summary>
    UITweener[] tweens;

    UnityEngine.GameObject skip;
    UnityEngine.GameObject next;

    /// <summary>
    /// Cursor into the plot rows; each Next call advances it until a row resolves to a model.
    /// </summary>
    IEnumerator<Property> iterator;
    /// <summary>
    /// Caller's completion callback. OnFinished clears it before running it, so it fires at most
    /// once per PlayPlot.
    /// </summary>
    VoidCallback onFinish;

    /// <summary>
    /// UI pieces for one speaking side: the panel root that is shown or hidden, the parent the
    /// model is spawned under, and the text label.
    /// </summary>
    class ModelDialog
    {
        public UnityEngine.Transform transform;
        public UnityEngine.Transform ModelParent;
        public UILabel Text;
    }

    /// <summary>
    /// Indexes dialogs and models; Count is used as the loop bound, so it must match the size-2
    /// arrays below.
    /// </summary>
    enum DialogType
    {
        Rivel = 0,
        Player = 1,
        Count = 2,
    }

    struct Plot
    {
        public int ModelID;
        public string Text;
        public string Sound;
        public DialogType Type;
    }

    /// <summary>
    /// Both arrays are indexed by DialogType. models keeps each side's spawned model so a following
    /// line with the same model ID can reuse it.
    /// </summary>
    ModelDialog[] dialogs = new ModelDialog[2];
	Model[] models = new Model[2];
    List<Property> plotText = new List<Property>();
    /// <summary>
    /// Seconds before Next runs automatically after a line is shown.
    /// </summary>
    public int GotoNextInterval = 7;

    protected override void OnInit()
    {
        UnityEngine.Transform content = transform.Find(kContent);

        UnityEngine.Transform[] nodes = new UnityEngine.Transform[2];
        nodes[(int)DialogType.Rivel] = content.Find(kRival);
        nodes[(int)DialogType.Player] = content.Find(kPlayer);

        // Each side node must have Model and Text children, found by name.
        for (int i = 0; i < (int)DialogType.Count; ++i)
        {
            dialogs[i] = new ModelDialog();
            dialogs[i].transform = nodes[i];
            dialogs[i].ModelParent = nodes[i].Find(kModel);
            dialogs[i].Text = nodes[i].Find(kText).GetComponent<UILabel>();
        }

        skip = content.Find(kSkip).gameObject;
        // Skip ends the whole sequence, not just the current line.
        UIEventListener.Get(skip).onClick = (UnityEngine.GameObject go) =>
        {
            CloseWindow();
        };

        next = content.Find(kNext).gameObject;
        UIEventListener.Get(next).onClick = (UnityEngine.GameObject go) =>
        {
            Next();
        };

        UnityEngine.Transform movieMode = transform.Find(string.Format("{0}/{1}", kOptional, kMovieMode));
        tweens = movieMode.GetComponentsInChildren<UITweener>();
    }

    public override bool IsPlayingAnim
    {
        get
        {
            return base.IsPlayingAnim;
        }
        // Assignments are ignored, so the value always comes from the base class.
        set
        {

        }
    }

    protected override void OnOpen(object[] args)
    {
        // The Next collider is a trigger while no line is shown; Play clears this and CloseWindow
        // sets it again.
        next.collider.isTrigger = true;
        skip.SetActive(false);
        foreach (UITweener tween in tweens)
        {
            tween.Play(true);
        }
    }

    void InitPlot(List<Property> plotText)
    {
        this.plotText.Clear();
        this.plotText.AddRange(plotText);

        iterator = plotText.GetEnumerator();
        iterator.Reset();
    }
	
    /// <summary>
    /// 剧情情节播放
    /// </summary>
    /// <param name="plot">Fragement-PlotID</param>
    public static void PlayPlot(int plot, VoidCallback onFinish)
    {
        // Collects every Fragment row whose Plot value equals plot. With no rows the window never
        // opens and onFinish runs at once.
        var plotText = new List<Property>();
        Config.Instance.Select(Config.Table.Fragment, PID.Plot, (int)plot, plotText);
        if(plotText.Count == 0) 
        { 
            // plot is null!
            onFinish();

            return; 
        }

        var ui = UIManager.Instance().OpenWindow(WinID.UIStoryMode) as UIStoryMode;
        // onFinish and the rows must be set before Next, because Next can close the window
        // straight away when no row yields a model.
        ui.onFinish = onFinish;
        ui.InitPlot(plotText);
        ui.Next();
    }

    /// <summary>
    /// 强制关闭剧情播放
    /// </summary>
    public static void ForceClose()
    {
        // Destroys the window through UIManager directly; CloseWindow's despawn and reverse tweens
        // are not run from here.
        UIManager.Instance().Destroy(WinID.UIStoryMode);        
    }

    void Next()
    {
        // Drops any pending timed Next, so a click and the timer do not both advance.
        CancelNext();

        // Models come from Battle.Instance, so without a battle there is nothing to show.
        if (!Battle.IsInstance)
        {
            CloseWindow();

            return;
        }

        // Skips rows that yield no model (null rows, Role 0, unparsable or unresolved positions).
        // It stops after the first line shown or when the rows run out.
        int modelId = -1;
        while (modelId <= 0)
        {
            if (!iterator.MoveNext())
            {
                CloseWindow();

                break;
            }

            Property pp = iterator.Current;
            if (pp == null) 
            {
                Main.LogError("Missing plot config.");

                continue;
            }

            // A Role of "2" means player-side team position 2, and "-2" means enemy position 2. A
            // missing Role defaults to "0", which GetBattleModel rejects.
            string teamPos = pp.GetProperty<string>(PID.Role, "0");
            DialogType dType;
            modelId = GetBattleModel(teamPos, out dType);
            if (modelId > 0)
            {
                Plot plot = new Plot();
                plot.Text = pp.GetProperty<string>(PID.Content, string.Empty);
                plot.Sound = pp.GetProperty<string>(PID.Sound, string.Empty);
                plot.ModelID = modelId;
                plot.Type = dType;
                Play(plot);
            }
            else
            {
                Main.LogError("Can't get the model from battle");
            }
        }
    }

    void Play(Plot p)
    {
        InvokeNext();

        skip.SetActive(true);
        next.collider.isTrigger = false;
        dialogs[(int)p.Type].Text.text = p.Text;

        // Both panels are hidden here; AttachModel shows only the speaking side once its model is
        // ready.
        for (int i = 0; i < (int)DialogType.Count; ++i)
        {
            dialogs[i].transform.gameObject.SetActive(false);
        }

        AttachModel(p.ModelID, p.Type);
    }

    void AttachModel(int modelID, DialogType camp)
    {
        var node = dialogs[(int)camp].transform;

        // The same model ID reuses the model already shown. Otherwise the old model's scale,
        // rotation and layer are restored before despawning, undoing the spawn settings.
        var campModels = models[(int)camp];
        if (campModels != null)
        {
            if (campModels.ID == modelID)
            {
                node.gameObject.SetActive(true);

                return;
            }

            campModels.RevertLayer();
            campModels.transform.localEulerAngles = new UnityEngine.Vector3(0, 180, 0);
            campModels.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
            campModels.Despawn();
            models[(int)camp] = null;
        }

        // Passing true includes inactive children, so leftover Model objects under the panel are
        // destroyed too.
        Model[] childModels = dialogs[(int)camp].transform.GetComponentsInChildren<Model>(true);
        if (childModels != null)
        {
            for (int i = 0; i < childModels.Length; ++i)
            {
                if (childModels[i] != null)
                {
                    UnityEngine.Object.Destroy(childModels[i].gameObject);

                    childModels[i] = null;
                }
            }
        }

		Buff.RemoveVfx(modelID, GamePoolType.Battle);
        // Spawning finishes in the callback, and the panel is shown only then; camp and node are
        // captured for it.
        Model.Spawn(modelID, dialogs[(int)camp].ModelParent, GamePoolType.Battle, (Model model) =>
        {
            models[(int)camp] = model;
            model.transform.localEulerAngles = new UnityEngine.Vector3(0, 180, 0);
            // Scale 180 and the UI layer are the display settings. AttachModel and CloseWindow
            // revert them to scale 1 and the original layer before despawning.
            model.transform.localScale = new UnityEngine.Vector3(180, 180, 180);
            model.SetLayer(Utils.LayerUI);

            node.gameObject.SetActive(true);
        });
    }

    static int GetBattleModel(string teamPos, out DialogType dtype)
    {
		// dtype stays Player whenever -1 is returned.
		dtype = DialogType.Player;
        if (string.IsNullOrEmpty(teamPos)) { return -1; }

        int pos;
        // A positive position selects the player's army; a negative one selects the enemy with the
        // sign removed, so -3 looks up enemy position 3.
        if (int.TryParse(teamPos, out pos))
        {
			HeroEraProto.CampType camp = HeroEraProto.CampType.camp_type_My_Army;
            if (pos == 0)
            {
                Main.LogError("TODO Support : Story-Narrator.");
                return -1;
            }
            else if (pos < 0)
            {
                dtype = DialogType.Rivel;
                pos = -pos;
				camp = HeroEraProto.CampType.camp_type_Enemy;
            }

			return Battle.Instance.GetTeamMemberModelID(pos, camp);			
        }
        else
        {
            Main.LogError("TODO Support : {0}", teamPos);
        }

        return -1;
    }

    void CloseWindow()
    {
        // The real close is deferred by one second through Invoke("OnCloseWindow"), so the
        // reversed tweens can play first.
        CancelNext();

        skip.SetActive(false);
        next.collider.isTrigger = true;

        for (int i = 0; i < (int)DialogType.Count; ++i)
        {
            if (models[i] != null)
            {
                models[i].RevertLayer();
                models[i].transform.localEulerAngles = new UnityEngine.Vector3(0, 180, 0);
                models[i].transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                models[i].Despawn();
                models[i] = null;
            }

            dialogs[i].transform.gameObject.SetActive(false);
        }

        foreach (UITweener tween in tweens)
        {
            tween.Play(false);
        }

        Invoke("OnCloseWindow", 1.0f);

    }

    void OnCloseWindow()
    {
        UIManager.Instance().CloseWindow(this);
    }

    protected override void OnClose()
    {
        // Resets the tweens, fires the callback, then cancels every pending Invoke, including Next
        // and OnCloseWindow.
        Reset();
        OnFinished();
        CancelInvoke();
    }

    void Reset()
    {
        foreach (UITweener tween in tweens)
        {
            tween.Reset();
        }     
    }

    void OnFinished()
    {
        if (onFinish != null)
        {
            // Cleared before the call, so a callback that starts another plot keeps the new
            // onFinish it sets.
            VoidCallback callback = onFinish;
            onFinish = null;

            callback();
        }
    }

    void InvokeNext()
    {
        // Calls the Next method by name after GotoNextInterval seconds.
        Invoke(kNext, GotoNextInterval);
    }

    void CancelNext()
    {
        CancelInvoke(kNext);
    }
}
