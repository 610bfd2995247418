/*
 * Runs the role-creation screen: the player picks one of RoleNum head icons, sees the matching
 * hero model in the login scene and enters a name. OnInit spawns the hero models, wires the UI and
 * registers CreateResultHandle for network message 3,2; model animations are ignored until every
 * model has loaded. Clicking enter checks the name locally and passes it to OnCreateRole. The
 * server reply later closes the window on success or shows the returned error, and OnCreateReturn
 * receives whether it succeeded. Update re-evaluates the enter button and applies held-arrow
 * rotation every frame.
 */
using System;
using UnityEngine;
using Sellelio.Common;
using Sellelio.Common.Utils;
using Sellelio.Unity.Net.Client;

public class UICreateRole : UIWin {

    private GameObject name;
    private UILabel lblInput;
    private GameObject btnRandom;
    private GameObject btnEnter;
    private UISprite btnEnterUISprite;
    private GameObject error;
    private UILabel lblError;

    /// <summary>
    /// Stays -1 until a role icon is chosen, and UpdateButtonSate keeps enter disabled while it is
    /// negative.
    /// </summary>
    public int selectRole = -1; // 无
    /// <summary>
    /// Characters rejected by IsValidName, space included.
    /// </summary>
    private char[] illegalCharArray_ = new char[]{'\\', '/', ':', '*', '?', '<', '>', '|', ' '};

	private bool isLeftRotateCharacter = false;
	private bool isRightRotateCharacter = false;
    /// <summary>
    /// Degrees per second for the held-arrow rotation.
    /// </summary>
    private float rotateSpeed = 100f;
	
	/// <summary>创建成功的回调 </summary>
	public Action<string> OnCreateRole;
	
	/// <summary>创建成功的回调(布尔类型:是否创建成功) </summary>
	public Action<bool> OnCreateReturn;

    /// <summary>
    /// Hero slot currently raised, numbered from 1 like the scene slots. 0 means none yet, so the
    /// first selection has no slot to put down.
    /// </summary>
    private int characterSel = 0;
    private float moveTime = 2f;
    /// <summary>
    /// Countdown of models still loading. The spawn callback that brings it to 0 unlocks input and
    /// raises slot 1.
    /// </summary>
    private int modelLoadedNum = 0;
    private int RoleNum = 2;
    private bool isModelLoaded = false;
    /// <summary>
    /// Set by FinishAnim and cleared whenever a new character is selected; rotation runs only while
    /// it is true.
    /// </summary>
    private bool isRotate = false;
    private GameObject goCurSelCharacter = null;
    private Transform transTarget = null;

	private Action recallMoveFinish = null;
    private iTween itMove = null;
    private GameObject goMagic = null;

    protected override void OnInit()
    {
        // Destroys the UIQuitAnim window before the models and UI are built.
        UIManager.Instance().Destroy(WinID.UIQuitAnim);

        InitHero();
        InitItem();
        InitItemNetwork();
    }

	void InitItem()
	{		
		name = base.gameObject.GetGameObjectFindChild("name");
		lblInput = name.GetUILabelFindChild("label");
        // Starts with a random name so that enter can be enabled at once.
        lblInput.text = Config.Instance.GetRandomName(); // default
		btnRandom = base.gameObject.GetGameObjectFindChild("btnRandom");
		btnEnter = base.gameObject.GetGameObjectFindChild("btnEnter");
        btnEnterUISprite = base.gameObject.GetUISpriteFindChild("btnEnter");
		error = base.gameObject.GetGameObjectFindChild("error");
		lblError = base.gameObject.GetUILabelFindChild("error");
        error.SetActive(false);

		UIEventListener.Get(name).onSelect = OnSelectEvent;
		UIEventListener.Get(btnRandom).onClick = OnClickButtonEvent;
		UIEventListener.Get(btnEnter).onClick = OnClickButtonEvent;

		InitRoleIcon();

		// Press sets the flag and release clears it, so rotation lasts as long as the arrow is
		// held.
		UIEventListener.Get(base.transform.Find("Role/leftArrow").gameObject).onPress = (go, isPress) => 
		{ 
			isLeftRotateCharacter = isPress;
		};
		
		UIEventListener.Get(base.transform.Find("Role/rightArrow").gameObject).onPress = (go, isPress) => 
		{ 
			isRightRotateCharacter = isPress;
		};
	}
	
	void InitRoleIcon()
	{
		try
		{
			UIGrid grid = base.transform.FindChild("Role/SelectList/Grid").GetComponent<UIGrid>();
			// The grid is given exactly RoleNum children before they are read by index, so arr
			// must hold at least RoleNum items.
			Utils.CopyFixNumChild(grid.transform, RoleNum);
	
			WinItem[] arr = grid.GetComponentsInChildren<WinItem>();

            for (int i = 0; i < RoleNum; i++)
			{
                Property pConfig = Config.instance.GetRow(Config.Table.HeadIcon, i + 1);
				WinItem item1 = arr[i];
				// Each icon's object name is its HeadIcon row ID; the click handler and SelectItem
				// both read the ID back from that name.
				item1.name = pConfig.GetProperty<int>(PID.ID, 0).ToString();
                UISprite sprite = item1.GetComponentInChildren<UISprite>();
				sprite.spriteName = pConfig.GetProperty<string>(PID.Icon,string.Empty).ToString();
				UIEventListener.Get(item1.gameObject).onClick = go => 
				{
					this.selectRole = int.Parse(go.name);
					SelectItem(this.selectRole);
					PlayCharacterAnim(this.selectRole);
				};
			}

		    // The starting selection only highlights an icon. The model shown is still slot 1,
		    // raised once loading finishes.
		    int index = UnityEngine.Random.Range(0, arr.Length - 1);
			selectRole = int.Parse(arr[index].name);
			SelectItem(selectRole);
			grid.Reposition();
		}
		catch(Exception ex)
		{
			// Any failure is logged, and the rest of the icon setup is skipped.
			Main.LogException(ex);
		}		
	}

    void ClearSelect()
    {
        WinItem[] arr = base.transform.FindChild("Role/SelectList/Grid").GetComponentsInChildren<WinItem>();
        foreach (WinItem item in arr)
        {
            item.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "denglu_weixuanzhong";
            item.transform.Find("BG/Sprite").GetComponent<UISprite>().spriteName = "denglu_weixuanzhongzhe";
        }
    }

    void SelectItem(int itemID)
    {
        ClearSelect();
        // Finds the icon by its name, so this relies on the naming done in InitRoleIcon.
        base.transform.Find(string.Format("Role/SelectList/Grid/{0}/Sprite", itemID)).GetComponent<UISprite>().spriteName = "denglu_xuanzhong";
        base.transform.Find(string.Format("Role/SelectList/Grid/{0}/BG/Sprite", itemID)).GetComponent<UISprite>().spriteName = "denglu_xuanzhongzhe";
    }
	
    void Update()
    {
        UpdateButtonSate();
        UpdateRotateCharacter();
    }
	
	void OnSelectEvent(GameObject obj,bool isSelect)
	{
		if(isSelect)
		{
			error.SetActive(false);
		}
	}

	void OnClickButtonEvent(GameObject obj)
	{
		if(obj.name == btnRandom.name)
		{
			error.SetActive(false);
			lblInput.text = Config.Instance.GetRandomName();
		}

		if(obj.name == btnEnter.name)
		{
			// Enter is disabled before the checks, but UpdateButtonSate recomputes its state on
			// the next Update.
			Utils.SetButtonEanble(btnEnter, false);
			string name = lblInput.text;
            // Validation stops at the first failure, and each check shows its own error text.
            if (isAllNum(name))
				return;
            if (!IsValidName(name))
                return;

			if(OnCreateRole != null)
			{
				OnCreateRole(name);
			}
		}
	}

    bool isAllNum(string name)
    {
        // Returns true, showing the error, when every character is an ASCII digit; an empty name
        // also counts as all digits.
        for (int index = 0; index < name.Length; index++)
        {
            if (name[index] >= '0' && name[index] <= '9') continue;
            else 
                return false;
        }
        lblError.text = Config.instance.GetTextById(36927);
        error.SetActive(true);
        return true;
    }

    bool IsValidName(string name)
    {
		// Checks run in order: illegal characters, then the configured illegal-string filter, then
		// a minimum length of 2. The first failing check sets the error text.
		for (int index = 0; index < name.Length; index++)
        {
            if ( Array.IndexOf(illegalCharArray_, name[index]) >= 0)
            {
				lblError.text = Config.instance.GetTextById(36925);
            	error.SetActive(true);
                return false;
            }
        }

		if(Config.instance.ContainIllegalString(name) == true)
		{
			lblError.text = Config.instance.GetTextById(36925);
			error.SetActive(true);
			return false;
		}
        if (name.Length < 2)
        {
            lblError.text = Config.instance.GetTextById(36923);
            error.SetActive(true);
            return false;
        }
		return true;
	}

	public void CreateResultHandle(ProtobufCommand comm)
	{
		#region 本角色已经创建
		// On failure the error text is looked up using retcode itself as a text ID.
		HeroEraProto.CreateLeagueReturn returnpacket = (HeroEraProto.CreateLeagueReturn)comm.Object;
		if(returnpacket != null)
		{
			if(returnpacket.retcode == 0)
			{
                GameCounter.Event(GameCounter.CreateRoleOK);
				UIManager.Instance().CloseWindow(this);
			}
			else 
			{
                GameCounter.Event(GameCounter.CreateRoleFail);
				lblError.text = Config.Instance.GetTextById(returnpacket.retcode);
            	error.SetActive(true);
				Debug.Log("RetCode:"+returnpacket.retcode);
			}
		}
		else 
		{
			lblError.text = "Server return is null";
			error.SetActive(true);
		}
		#endregion

		// Called for every reply; the value is true only for a non-null packet whose retcode is 0.
		if(OnCreateReturn != null)
		{
			OnCreateReturn(((returnpacket != null) && (returnpacket.retcode == 0)));
		}
	}

    private void InitHero()
    {
        isModelLoaded = false;
        int HeroTypeNum = RoleNum;

        modelLoadedNum = HeroTypeNum;

        // Input is blocked while models load and unblocked when the last one arrives.
        Main.instance.MsgWaitingCollider(Main.LockKey.PlayAnim, true);

        //加载每一个 英雄模型
        for (int i = 0; i < HeroTypeNum; i++)
        {
            // A model ID of 0 unlocks input and stops the loop. Models not yet requested are never
            // spawned, modelLoadedNum never reaches 0, and isModelLoaded stays false.
            int id = Config.instance.GetColumn<int>(Config.Table.HeadIcon, i + 1, PID.ModelID, 0);
            if (id == 0)
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.PlayAnim, false);
                Debug.LogError("can't find model!");
                return;
            }
            Transform mTransform = GameObject.Find(string.Format("DLogin/login/Heros/{0}", i + 1)).transform;
            // Only the slot's first child is destroyed before the new model is spawned into it.
            if (mTransform.childCount > 0)
            {
                GameObject.DestroyImmediate(mTransform.GetChild(0).gameObject);
            }
            Model.Spawn(id, mTransform, GamePoolType.Temp, (Model go) =>
            {
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                modelLoadedNum--;
                if (modelLoadedNum == 0)
                {
                    Main.instance.MsgWaitingCollider(Main.LockKey.PlayAnim, false);
                    isModelLoaded = true;
                    // The scene slots and HeadIcon rows are both numbered from 1.
                    PlayCharacterAnim(1);
                }
            });
        }
    }
    /// <summary>
    /// Ignores requests made before loading ends or for the slot already raised. Otherwise it stops
    /// any running effect and tween, disables rotation, puts the previous slot's model back and
    /// raises the new one.
    /// </summary>
    void PlayCharacterAnim(int sel)
    {
        if (!isModelLoaded)
            return;

        if (characterSel == sel)
            return;
        ClearAnim();
        isRotate = false;
        if (characterSel != 0)
        {
            CharacterDown(characterSel);
            characterSel = sel;
            CharacterUp(characterSel);
        }
        else
        {
            characterSel = sel;
            CharacterUp(characterSel);
        }
    }

    void CharacterDown(int characterIndex)
    {
        GameObject goSelCharacter = GameObject.Find(string.Format("DLogin/login/Heros/{0}", characterIndex)).transform.GetChild(0).gameObject;
        Transform transSrc = GameObject.Find(string.Format("DLogin/login/Heros/{0}", characterIndex)).transform;

        // Returns the model to its slot position, facing forward, with its idle clip playing.
        goSelCharacter.transform.position = transSrc.position;
        goSelCharacter.transform.localEulerAngles = Vector3.zero;

        Animation anim = goSelCharacter.GetComponent<Animation>();
        anim.Play("idleA");
    }

    void CharacterUp(int characterIndex)
    {
        GameObject goSelCharacter = GameObject.Find(string.Format("DLogin/login/Heros/{0}", characterIndex)).transform.GetChild(0).gameObject;
        Transform transTarget = GameObject.Find("DLogin/login/target").transform;

        Animation anim = goSelCharacter.GetComponent<Animation>();
        float duration = anim.GetClip("jump").length;
        // Jump, Summon and idleB play back to back. The chosen model and the target point are kept
        // for BeginMoveAnim.
        anim.Play("jump");
        anim.PlayQueued("Summon");
        anim.PlayQueued("idleB");

        goCurSelCharacter = goSelCharacter;
        this.transTarget = transTarget;
    }

    public void BeginMoveAnim(float duration)
    {
        Action<iTween, object> moveFinish = (it, obj) =>
        {
        };
        // Moves the current model linearly to the stored target over the given seconds, so
        // CharacterUp must have run first. The tween is kept so that ClearAnim can dispose of it
        // on the next selection.
        itMove = iTween.MoveTo(goCurSelCharacter, iTween.Hash("position", transTarget.position,
            "time", duration,
            "oncomplete", moveFinish,
            "easetype", iTween.EaseType.linear));
    }

    public void BeginSummonAnim()
    {
        //如果找不到美术字段的表格列，则直接退出
        string animator = Config.instance.GetColumn<string>(Config.Table.HeadIcon, characterSel, PID.Animation, string.Empty);
        if (animator == string.Empty)
        {
            return;
        }
        Transform transTarget = GameObject.Find("DLogin/login/target").transform;

        Main.instance.MsgWaitingCollider(Main.LockKey.PlayAnim, true);
        // Input stays blocked until the effect is created. The effect is then hidden and shown
        // again one frame later by EnableMagic.
        Magic.PlayMagic(animator, "@", transTarget, GamePoolType.Temp, 0.0f, null, go =>
        {
            Main.instance.MsgWaitingCollider(Main.LockKey.PlayAnim, false);
            goMagic = go;
            go.SetActive(false);
            StartCoroutine(EnableMagic(go));
        });
    }

    System.Collections.IEnumerator EnableMagic(GameObject go)
    {
        yield return null;
        go.SetActive(true);
    }

    

    public void FinishAnim()
    {
        isRotate = true;
    }

    void ChangeLoginCam()
    {
        GameObject cLogin = GameObject.Find("DLogin");
        cLogin.transform.Find("login/CameraRoot").gameObject.SetActive(false);
        cLogin.transform.Find("login/CharacterSelCamera").gameObject.SetActive(true);
    }

    void UpdateRotateCharacter()
    {
        if (!isRotate)
            return;

        // Left takes priority when both arrows are held. Example: at 100 degrees per second and a
        // 0.02 s frame, the model turns 2 degrees.
        if (isLeftRotateCharacter)
            goCurSelCharacter.transform.Rotate(0.0f, rotateSpeed * Time.deltaTime, 0.0f);
        else if (isRightRotateCharacter)
            goCurSelCharacter.transform.Rotate(0.0f, -rotateSpeed * Time.deltaTime, 0.0f);
    }

    void ClearAnim()
    {
        // Only an active effect is stopped and returned to the Temp pool.
        if (goMagic != null && goMagic.activeSelf)
        {
            Animation animation = goMagic.GetComponentInChildren<Animation>();
            if (animation != null)
            {
                animation.Stop();
            }

            ParticleSystem partic = goMagic.GetComponentInChildren<ParticleSystem>();
            if (partic != null)
            {
                partic.Stop();
            }

            ResourceMgr.Instance.DespawnByPool(goMagic, GamePoolType.Temp, 0);
        }
        if (itMove != null)
        {
            itMove.Dispose();
            itMove = null;
        }
    }

    void InitItemNetwork()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(3, 2, CreateResultHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        UpdateButtonSate();

        ChangeLoginCam();
    }

    void UpdateButtonSate()
    {
        if (lblInput == null)
            return;

        // Enter is enabled only when the name is non-null, does not contain config text 11005, a
        // role is selected and IsOverTwoChar passes.
        bool isEmpty = lblInput.text == null || lblInput.text.Contains(Config.instance.GetTextById(11005));
        bool canSel = (selectRole >= 0);
        bool canChara = IsOverTwoChar(lblInput.text);
        bool active = !isEmpty && canSel && canChara;

        Utils.SetButtonEanble(btnEnter, active);
    }

    bool IsOverTwoChar(string str)
    {
        // Any character with a code above 255 passes at once, so one such character is enough.
        // Otherwise a name containing '|' needs more than 2 characters and any other name needs
        // more than 1: "ab" passes, "a" fails, "|a" fails and "|ab" passes.
        foreach (var t in str)
        {
            int re = System.Convert.ToInt32(t);
            if (re > 255)
                return true;
        }

        //表情需要用三个符号，且超过两个字的话也显示为六个字，因此这个特殊处理
        if (lblInput.text.Contains("|"))
        {
            if (lblInput.text.Length > 2)
                return true;
            //需要必须表情后面必须还有内容
            else
                return false;
        }
        return (lblInput.text.Length > 1);
    }
}
