/*
 * Runs the tutorial guides. It keeps the player's completed steps as a two-int bitmask received
 * from and sent back to the server, decides whether a step may start, and spawns that step's
 * prefab, whose GuideTemplate drives the guide itself. Checks come from CheckHome, CheckDun, the
 * battle-state event or the public Guide* entry points; each step method tests the bitmask with
 * CanExecute and the config and requirements with CheckConditions, records the step, then calls
 * Begin. The begining flag and the current template stop a second guide from starting while one
 * loads or runs. While a guide runs, a FingerGestures input validator filters gestures and
 * forwards tapped objects to the template, and the template's end callback releases input and
 * often chains the next step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameProto;
using Module.Log;
using Sellelio.Common;
using Sellelio.Unity.Net.Client;

public class GuideMgr : MonoSingleton<GuideMgr> {

	/// <summary>
	/// Each value is both the Guide config key and a bit position in the progress mask: value n
	/// uses bit n-1 of guideSteps[0] for n up to 31. The member name is also the prefab name under
	/// Guide/. Reordering or inserting members therefore changes which saved bits mean which guide.
	/// </summary>
	public enum Step {
		None,
		//召唤引导
		GuideSummon,
		//任务引导
		GuideTask,
		//阵型引导
		GuideFormation1,
		//迷雾探险副本引导
		GuideDun1,
		//战斗引导
		GuideBattle1,
		//英雄升级引导
		GuideHeroUpgrade1,
		//迷雾探险
		GuideDun2,
		GuideDun3,
		GuideDun4,
		//赛季礼包引导
		GuideLevelGift,
		//英雄进化引导
		GuideHeroEvolve1,
		//任务奖励
		GuideTaskGet,
		GuideTaskFinish1,
		GuideTaskFinish2,
		GuideTaskFinish3,
		GuideFriendHelp,
		//邀请好友
		GuideFriendAdd,
		//赠送好友
		GuideFrinedShip,
		GuideFormation2,
		GuideTaskTip,
		GuideCryptBattle1,
		GuideCryptDun2,
		GuideCryptBattle2,
		//美人引导
		GuideBeauty,
		/// <summary>
		/// Upper bound checked in CheckConditions; at 25, every current step fits in the first
		/// progress int.
		/// </summary>
		Max,
	}

    HeroEraProto.LeagueBasicInfo leagueInfo;
	public Action<bool> OnShowSkip;
	/// <summary>
	/// Guide config rows keyed by Step value. This stays null until the server progress message
	/// arrives, and while it is null CheckConditions refuses every step.
	/// </summary>
	Dictionary<int, Property> guideCfg;

	/// <summary>
	/// Prefab names under Resources/Guide that LoadEffects caches into effects, which Effects
	/// exposes.
	/// </summary>
	readonly string[] names = new string[]{"SeqPicLU", "SeqPicLD", "SeqPicRU", "SeqPicRD", "SeqBattleEffect1", "SeqBattleEffect2", "SeqBattleEffect3" };
	Dictionary<string, UnityEngine.Object> effects = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// Set from the server's if_old flag; while true, CheckConditions refuses every step.
	/// </summary>
	bool oldMask;
	/// <summary>
	/// True only in forced mode (ControlInput); read through Valid.
	/// </summary>
	bool valid;
	/// <summary>
	/// While true, taps on objects not tagged Guide are swallowed by InputValidator.
	/// </summary>
	bool controlTap;
	/// <summary>
	/// While true, InputValidator swallows every non-tap gesture.
	/// </summary>
	bool controlDragAndSwipe;

	Camera guideCam;
	GameObject skipBtn;
	GameObject mouse;

	GuideTemplate current;

	public GuideMgr() { }

	#region 另外寻找引导需求/
	/// <summary>
	/// Progress bitmask: index 0 holds bits for steps 1 to 31, and index 1 holds bits for any step
	/// above 31. It is filled from the server or seeded with two zeros.
	/// </summary>
	List<int> guideSteps = new List<int>(2);

	#endregion

	public class Info {
		public Step step;
		public GuideTemplate.Type type;
		public bool start;
	}


	/// <summary>
	/// Returns start = false when progress is marked old, config is missing, a guide is loading or
	/// running, the step is out of range or its row is absent. Otherwise start is the result of the
	/// row's requirement check. The Info also carries the row's step and type for Begin.
	/// </summary>
	Info CheckConditions(Step step) {
		Info guideInfo = new Info();

		if(oldMask || guideCfg == null)
			return guideInfo;

		// current uses Unity object truthiness, so a destroyed template counts as no guide
		// running.
		if(begining || current)
			return guideInfo;

		if((int)step >= (int)Step.Max || (int)step <= 0)
			return guideInfo;

		Property prop;
		if(guideCfg.TryGetValue((int)step, out prop)) {
			guideInfo.step = prop.GetEnumProperty(PID.Name, Step.None);
			guideInfo.type = prop.GetEnumProperty(PID.Type, GuideTemplate.Type.UnForce);
			int[] conditions = prop.GetProperty(PID.Conditions, (int[])null);

			// The row's Name must match its key; for example, row 4 must name GuideDun1. A
			// mismatch is logged and refused.
			if(guideInfo.step == step && conditions != null) {
				guideInfo.start = RequirementsVerify.Verify(conditions);
			} else {
				Main.LogError("配置表Guide ID:{0}出错！", (int)step);
				guideInfo.start = false;
			}
		} else {
			guideInfo.start = false;
		}

		Main.LogWarning("引导 {0} 是否满足条件：{1}", guideInfo.step, guideInfo.start);

		return guideInfo;
	}

	public bool Valid {
		get { return valid; }
	}

	public void UncontrolDragAndSwipe() {
		controlDragAndSwipe = false;
	}

	/// <summary>
	/// Forced mode blocks taps on anything not tagged Guide, and all drags and swipes.
	/// </summary>
	void ControlInput() {
		valid = true;
		controlTap = true;
		controlDragAndSwipe = true;

		FingerGestures.Instance.AddInputValidator(InputValidator);
	}

	/// <summary>
	/// Unforced mode lets taps through but still blocks drag and swipe, since controlDragAndSwipe
	/// stays true until UncontrolDragAndSwipe is called.
	/// </summary>
	void FreeControlInput() {
		valid = false;
		controlTap = false;
		controlDragAndSwipe = true;

		FingerGestures.Instance.AddInputValidator(InputValidator);
	}

	/// <summary>
	/// Removing the validator lets every gesture through again.
	/// </summary>
	void CancelControlInput() {
		valid = false;
		controlTap = false;
		controlDragAndSwipe = false;

		FingerGestures.Instance.RemoveInputValidator(InputValidator);
	}

	/// <summary>
	/// Decides for FingerGestures whether a gesture is kept: returning None drops it, and returning
	/// context.Type lets it through.
	/// </summary>
	FingerGestures.InputType InputValidator(FingerGestures.InputContext context) {
		if(context.Type == FingerGestures.InputType.Tap) {
			Vector2 pos = context.Pos;

			Ray ray = Camera.main.ScreenPointToRay(pos);
			RaycastHit hit;

			// Raycasts from the main camera up to 10000 units; a tap that hits no collider is
			// dropped.
			if(Physics.Raycast(ray, out hit, 10000)) {
				GameObject go = hit.collider.gameObject;
				if(go) {
					// The tapped object is always forwarded to the template, even when the tap is
					// then let through, so unforced guides can quit on an off-target tap.
					Input(go);
					return (controlTap && !go.CompareTag(Tag.Guide)) ? FingerGestures.InputType.None : context.Type;
				} else {
					return FingerGestures.InputType.None;
				}
			}

			return FingerGestures.InputType.None;
		}

		return controlDragAndSwipe ? FingerGestures.InputType.None : context.Type;
	}

	/// <summary>
	/// Registers the handler for the server's guide-progress message and the battle-state and scene
	/// listeners. Until that message arrives, guideCfg is null and no guide can start.
	/// </summary>
	protected override void Init() {
		CNetworkManager.Instance().RegistMessageEventHandle(23, 
		                                                    9,
		                                                    (ProtobufCommand comm) => {
			try {
				leagueInfo = CPlayerDataManger.instance.leagueBasicInfo;
				guideCfg = Config.Instance.GetTable(Config.Table.Guide);
				HeroEraProto.NewGuidePropDB db = (HeroEraProto.NewGuidePropDB)comm.Object;

				guideSteps.Clear();
				
				oldMask = db.if_old == 1;
				// An empty server list seeds two zero words and sends them back, so both progress
				// entries exist on both sides.
				if(db.step.Count == 0) {
					guideSteps.Insert(0, 0);
					guideSteps.Insert(1, 0);
					SendToServer(guideSteps);
				} else {
					//初始化后台的引导数据
					guideSteps.AddRange(db.step);
				}
				

				// Focus, mouse and skip button are created each time this message is handled.
				CreateFocus();
				CreateMouse();
				CreateSkipBtn();
			} catch(Exception ex) {
				Main.LogException(ex);
			}
		});

		CSystemEventManager.AddListener(ESystemEventType.OnStateChange, CheckBattle);
		CSystemEventManager.AddListener(ESystemEventType.SceneChange, OnSceneChange);
	}

	/// <summary>
	/// The SceneChange payload is a boxed bool that turns the guide camera on or off.
	/// </summary>
	void OnSceneChange(object b) {
		Boolean enable = (Boolean)b;
		if(guideCam) {
			guideCam.enabled = enable;
		}
	}

	public Dictionary<string, UnityEngine.Object> Effects {
		get { return effects; }
	}

	/// <summary>
	/// Loads at most once per cache lifetime: a missing prefab is only logged, and while any entry
	/// remains later calls skip loading.
	/// </summary>
	void LoadEffects() {
		if(effects.Count > 0)
			return;

		foreach(var name in names) {
			UnityEngine.Object res = Resources.Load(string.Format("Guide/{0}", name));
			if(!res) {
				Main.LogError("读取资源 Guide 文件资源失败");
			} else
				effects[name] = res;
		}
	}

	/// <summary>
	/// Only drops the cached references; QuitGuide calls this after each guide.
	/// </summary>
	void UnLoadEffects() {
		effects.Clear();
	}

	void CreateFocus() {
		try {
			string path = string.Format("Guide/{0}", "GuideFocus");
			GameObject res = ResourceMgr.Instance.GetSysResource<GameObject>(path);
			if(res == null) {
				Main.LogError(string.Format("can't find the resouce:{0}", path));
				return;
			}
			
			GameObject newGO = (GameObject)Instantiate(res);
			
			Transform newTR = newGO.transform;
			// Parented under this manager, so it is destroyed with it, unlike the skip button and
			// mouse.
			newTR.parent = transform;
			
			guideCam = newTR.FindChild("Camera").GetComponent<Camera>();
			
			newTR.localPosition = Vector3.zero;
			newTR.localScale = Vector3.one;
			newTR.localEulerAngles = Vector3.zero;
		} catch(Exception ex) {
			Main.LogException(ex);
		}
	}

	void CreateSkipBtn() {
		try {
			string path = string.Format("Guide/{0}", "UISkipGuide");
			GameObject res = ResourceMgr.Instance.GetSysResource<GameObject>(path);
			if(res == null) {
				Main.LogError(string.Format("can't find the resouce:{0}", path));
				return;
			}

			GameObject go = (GameObject)Instantiate(res);
			skipBtn = go;
			
			Transform trans = go.transform;
			trans.parent = UIManager.Instance().transform;
			
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;
			trans.localEulerAngles = Vector3.zero;
			
			// The first child starts hidden; nothing in this class shows it again.
			GameObject child = trans.GetChild(0).gameObject;
			child.SetActive(false);
		} catch(Exception ex) {
			Main.LogException(ex);
		}
	}

	public bool ShowMouse {
		set {
			if(mouse)
				mouse.SetActive(value);
		}
	}

	public Transform mouseTrans {
		get { return mouse? mouse.transform : null; }
	}

	/// <summary>
	/// The pointer prefab sits under the UI root and starts inactive; ShowMouse toggles it and
	/// mouseTrans exposes its transform.
	/// </summary>
	void CreateMouse() {
		try {
			string path = string.Format("Guide/{0}", "SeqMouse");
			GameObject res = ResourceMgr.Instance.GetSysResource<GameObject>(path);
			if(res == null) {
				Main.LogError(string.Format("can't find the resouce:{0}", path));
				return;
			}
			
			mouse = (GameObject)Instantiate(res);
			
			Transform trans = mouse.transform;
			trans.parent = UIManager.Instance().transform;
			
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;
			trans.localEulerAngles = Vector3.zero;
			
			mouse.SetActive(false);
		} catch(Exception ex) {
			Main.LogException(ex);
		}
	}


	/// <summary>
	/// Sets the step's bit and sends the whole list. For GuideDun1 (4), guideSteps[0] gains 1
	/// &lt;&lt; 3 = 8.
	/// </summary>
	void SetGuideNumToServer(Step step) {
		// This guard keeps the same power of two from being added twice: with +=, adding 8 again
		// would give 16, the bit of GuideBattle1.
		if(!CanExecute(step))
			return;

		int data = (int)step;
		if(data > 1) {
			//服务器一个int型属性，32个整数类型表示的引导状态，因为整数最大2^31，所以直接32个2的幂表示
			if(data <= 31) {
				//新手引导31步是因为int最大值是2^31
				guideSteps[0] += (1 << (data - 1));
			} else {
				data = data - 31;
				if(data > 1){
					guideSteps[1] += (1 << (data - 1));
				}else{
					guideSteps[1] = 1;
				}
			}
		} else {
			guideSteps[0] = 1;
		}

		SendToServer(guideSteps);
	}


	/// <summary>
	/// Returns true when the step's bit is not yet set. It first pads the list to two entries, so
	/// indexing works before any server data arrives. For GuideDun1, the mask is 8: with
	/// guideSteps[0] = 8 it returns false, and with 7 it returns true.
	/// </summary>
	bool CanExecute(Step step) {
		if(guideSteps.Count == 0)
			guideSteps.Insert(0, 0);
		if(guideSteps.Count == 1)
			guideSteps.Insert(1, 0);

		int data = (int)step;
		if(data <= 31) {
			//本地数据和服务器数据对比，服务器1为该引导已执行，不再执行，0才会执行
			int mask = Conversion(data);
			if((mask & guideSteps[0]) != mask) {
				return true;
			}
		} else {
			int mask = Conversion(data - 31);
			if((mask & guideSteps[1]) != mask) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Maps a step number to its single-bit mask: 1 or below gives 1, and 3 gives 1 &lt;&lt; 2 = 4.
	/// </summary>
	int Conversion(int stepNumber){
		int result = 1;
		if(stepNumber > 1){
			result = 1 << (stepNumber - 1);
		}
		return result;
	}


	/// <summary>
	/// Copies the list into a fresh NewGuidePropDB message and sends it.
	/// </summary>
	void SendToServer(List<int> steps) {
		//发送到服务器
		HeroEraProto.NewGuidePropDB db = new HeroEraProto.NewGuidePropDB();
		
		db.step.AddRange(steps);
		
		CNetworkManager.Instance().SendMessageWithCD(db, cmd.CmdRootType.CMD_ROOT_MAINSYSTEM,
		                                             cmd.CmdMainType.ROOTFRIEND_CS_ADD_BLACK, 3, null);
	}



	public GuideTemplate Current {
		get { return current; }
	}

	/// <summary>
	/// True from Begin until begin finishes or fails; CheckConditions refuses new steps meanwhile.
	/// </summary>
	bool begining = false;
	/// <summary>
	/// Sets the input mode from the guide type; any other type leaves input untouched. It then
	/// loads effects so the template can use them, and spawns the template. If this throws, the
	/// flag is cleared so later guides can still start.
	/// </summary>
	void Begin(GuideTemplate.Type type, Step step, int pos, Action onBegin = null, Action onEnd = null) {
		try {
			begining = true;
			switch(type) {
			case GuideTemplate.Type.Force:
				ControlInput();	break;
			case GuideTemplate.Type.UnForce:
				FreeControlInput();	break;
			}

			LoadEffects();

			begin(type, step, pos, onBegin, onEnd);
		} catch(Exception ex) {
			begining = false;
			Main.LogException(ex);
		}
	}

	/// <summary>
	/// Instantiates the prefab at "Guide/" plus the step name; for example, Step.GuideDun1 gives
	/// "Guide/GuideDun1". If the prefab is missing or anything throws, input control and the
	/// begining flag are undone.
	/// </summary>
	private void begin(GuideTemplate.Type type, Step step, int pos, Action onBegin, Action onEnd = null) {
		try {
			string path = string.Format("Guide/{0}", Enum.GetName(typeof(Step), step));
			GameObject res = ResourceMgr.Instance.GetSysResource<GameObject>(path);
			if(res == null) {
				Main.LogError(string.Format("can't find the resouce:{0}", path));
				CancelControlInput();
				begining = false;
				return;
			}

			GameObject guidePrefab = (GameObject)Instantiate(res);
			guidePrefab.name = Enum.GetName(typeof(Step), step);

			Transform curTr = guidePrefab.transform;
			// Placed beside the UI root rather than under it.
			curTr.parent = UIManager.Instance().transform.parent;//以UIManager的父节点为父节点
			curTr.localScale = Vector3.one;
			curTr.localPosition = Vector3.zero;
			curTr.localEulerAngles = Vector3.zero;

			// current is set before the template's own Begin, so CheckConditions already blocks
			// other steps while it runs.
			current = guidePrefab.GetComponent<GuideTemplate>();
			current.Begin(type, pos, onBegin, onEnd);

			begining = false;
		}
		catch (Exception ex) {
			CancelControlInput();
			begining = false;
			Main.LogException(ex);
		}
	}

	public void Hide() {
		if(current)
			current.Hide();
	}

	public void ReShow() {
		if(current)
			current.ReShow();
	}

	/// <summary>
	/// For an unforced guide, a tap the template reports as off-target quits the guide.
	/// </summary>
	public void Input(GameObject go) {
		if(current)
			current.OnInput(go, (type, onTarget) => {
				if(type == GuideTemplate.Type.UnForce && !onTarget)
					QuitGuide();
			});
	}

	/// <summary>
	/// Gesture events that callers feed to the running template through Next.
	/// </summary>
	public enum Evt {
		None,
		PressIcon,
		ClickButton,
		ClickIcon,
		TapModel,
		MoveModel,
		Drag,
		Swipe,
		TapEarth,
		End
	}

	public void Next(Evt evt) {
		if(current)
			current.Next(evt);
	}

	/// <summary>
	/// Input control is released first, then the template is told to quit, then the effects cache
	/// is cleared.
	/// </summary>
	public void QuitGuide() {
		///避免外部clear缓存出现问题
		CancelControlInput();
		if(current)
			current.QuitGuide();
		UnLoadEffects();
	}

	/// <summary>
	/// The skip button and mouse sit under the UI root rather than this object, so they need
	/// explicit destruction.
	/// </summary>
	void OnDestroy() {
		if( skipBtn != null ){
			Destroy( skipBtn );
		}
		if( mouse != null ){
			Destroy( mouse );
		}

		CSystemEventManager.RemoveListener(ESystemEventType.OnStateChange, CheckBattle);
		CSystemEventManager.RemoveListener(ESystemEventType.SceneChange, OnSceneChange);
		QuitGuide();
	}

	void Update() {
		if(current == null) {
			return;
		}

		// While a guide runs, the escape key asks for confirmation through a tip dialog, and only
		// a confirm quits the guide.
		if(UIManager.CheckEscape()) {
			UITipManager.Instance().ShowTip(11104, (isSure) =>{
				if(isSure) {
					QuitGuide();
				}
			});
			// The escape is marked used whether or not the player confirms.
			UIManager.EscapeUsed = true;
		}
	}

	/// <summary>
	/// The payload is unboxed to int and then cast to Battle.EState. At WaitForLayout the three
	/// battle guides are tried in order; once one starts, current or begining blocks the rest.
	/// </summary>
	void CheckBattle(object obj) {
		Battle.EState state = (Battle.EState)(int)obj;

		if(state == Battle.EState.WaitForLayout) {
			GuideBattle1();
			GuideCryptBattle1();
			GuideCryptBattle2();
		}
	}

	/// <summary>
	/// Only the first eligible home guide in this order actually starts a template, since each
	/// start blocks the later checks.
	/// </summary>
	public void CheckHome() {
		GuideSummon();
		GuideTask1();
		GuideTask2();
		GuideBeauty();
	}

	/// <summary>
	/// Mixes tip prompts, which only offer to open windows, with guides that start directly.
	/// </summary>
	public void CheckDun() {

		HeroUpgrade1Tip();
		GuideDun3();
		GuideDun4();
		LevelGiftTip();
		FrinedShipTip();
		GuideTaskTip();
		GuideCryptDun2();
		BeautyTip();
	}
	
	public void CheckUpgrade() {

	}

	/// <summary>
	/// Pattern shared by the step methods: skip if the bit is set, check the config and
	/// requirements, record the step, then start. The step is recorded before Begin, so it stays
	/// recorded even if the prefab fails to load or the player quits.
	/// </summary>
	private void GuideSummon() {
		if(!CanExecute(Step.GuideSummon))
			return;
		Info info = CheckConditions(Step.GuideSummon);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	/// <summary>
	/// On end, chains into GuideFormation1, which chains into GuideDun1.
	/// </summary>
	private void GuideTask1() {
		if(!CanExecute(Step.GuideTask)) {
			return;
		}
		Info info = CheckConditions(Step.GuideTask);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
				GuideFormation1();
			}));
		}
	}

	private void GuideFormation1() {
		if(!CanExecute(Step.GuideFormation1))
			return;
		Info info = CheckConditions(Step.GuideFormation1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
				GuideDun1();
			}));
		}
	}

	private void GuideDun1() {
		if(!CanExecute(Step.GuideDun1))
			return;
		Info info = CheckConditions(Step.GuideDun1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	private void GuideBattle1() {
		if(!CanExecute(Step.GuideBattle1))
			return;
		Info info = CheckConditions(Step.GuideBattle1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	/// <summary>
	/// Only prompts and records nothing. On confirm, it resets SelectMember to 0 and opens the team
	/// window, where GuideHeroUpgrade1 requires SelectMember 0.
	/// </summary>
	void HeroUpgrade1Tip() {
		if(!CanExecute(Step.GuideHeroUpgrade1))
			return;
		Info info = CheckConditions(Step.GuideHeroUpgrade1);
		if(info.start) {
			UITipManager.Instance().ShowTip(37098, (sure) =>{
				if(sure) {
					FormationDataManager.instance.SelectMember = 0;
					UIManager.Instance().OpenWindow(WinID.UIHome);
					UIManager.Instance().OpenWindow(WinID.UIMain);
					UIManager.Instance().OpenWindow(WinID.UITeam);
				}
			});
		}
	}

	/// <summary>
	/// Runs only with the first formation member selected; on end, it chains into GuideDun2.
	/// </summary>
	public void GuideHeroUpgrade1() {
		if( FormationDataManager.instance.SelectMember != 0 ){
			return;
		}

		if(!CanExecute(Step.GuideHeroUpgrade1))
			return;
		Info info = CheckConditions(Step.GuideHeroUpgrade1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
				null,
				new Action(() => {
				CancelControlInput();
				GuideDun2();
			}));
		}
	}

	private void GuideDun2() {
		if(!CanExecute(Step.GuideDun2))
			return;
		Info info = CheckConditions(Step.GuideDun2);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	private void GuideDun3() {
		if(!CanExecute(Step.GuideDun3))
			return;
		Info info = CheckConditions(Step.GuideDun3);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	private void GuideDun4() {
		if(!CanExecute(Step.GuideDun4))
			return;
		Info info = CheckConditions(Step.GuideDun4);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	//地图上选中关卡，出引导提示
	bool LevelGiftTip() {
		Info info = CheckConditions(Step.GuideLevelGift);
		if(info.start) {
			UITipManager.Instance().ShowTip(37078, AsyncLevelGift);
		}
		return info.start;
	}

	/// <summary>
	/// Confirm handler for the level-gift prompt: it leaves the dungeon-finish screen and opens the
	/// bag on its goods page.
	/// </summary>
	void AsyncLevelGift(bool isSure)
	{
		if(isSure)
		{
			CDungeonFinishDataManager.instance.ExitDunFinishUI(false, false);
			UIManager.Instance().OpenWindow(WinID.UIHome);
			UIManager.Instance().OpenWindow(WinID.UIMain);
			UIManager.Instance().OpenWindow(WinID.UILeague);
			UIManager.Instance().OpenWindow(WinID.UIBag, null, UIBagType.Goods);
		}
	}

	/// <summary>
	/// Whether this starts rests on CheckConditions alone. SetGuideNumToServer still leaves an
	/// already-set bit alone. On end, it offers the hero-evolve prompt.
	/// </summary>
	public void GuideLevelGift() {
		Info info = CheckConditions(Step.GuideLevelGift);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0, null,
			      new Action(() => {
				CancelControlInput();
				HeroEvolve1Tip();
			}));
		}
	}

	/// <summary>
	/// Only prompts; on confirm, it closes the bag, resets SelectMember to 0 and opens the team
	/// window for GuideHeroEvolve1.
	/// </summary>
	void HeroEvolve1Tip() {
		if(!CanExecute(Step.GuideHeroEvolve1))
			return;
		Info info = CheckConditions(Step.GuideHeroEvolve1);
		if(info.start) {
			UITipManager.Instance().ShowTip(37099, (isSure) => {
				if(isSure) {
					UIManager.Instance().CloseWindow(WinID.UIBag);
					FormationDataManager.instance.SelectMember = 0;
					UIManager.Instance().OpenWindow(WinID.UITeam);
				}
			});
		}
	}

	/// <summary>
	/// On end, chains into GuideTaskGet.
	/// </summary>
	public void GuideHeroEvolve1() {
		if( FormationDataManager.instance.SelectMember != 0 ){
			return;
		}

		if(!CanExecute(Step.GuideHeroEvolve1))
			return;
		Info info = CheckConditions(Step.GuideHeroEvolve1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
				GuideTaskGet();
			}));
		}
	}

	/// <summary>
	/// Reached from several chains without a CanExecute check.
	/// </summary>
	void GuideTaskGet() {
		Info info = CheckConditions(Step.GuideTaskGet);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
				// These three are tried in order; once one starts a template, current blocks the
				// others in this call.
				GuideTaskFinish1();
				GuideTaskFinish2();
				GuideTaskFinish3();
			}));
		}
	}
	
	void GuideTaskFinish1() {
		if(!CanExecute(Step.GuideTaskFinish1))
			return;
		Info info = CheckConditions(Step.GuideTaskFinish1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}
	void GuideTaskFinish2() {
		if(!CanExecute(Step.GuideTaskFinish2))
			return;
		Info info = CheckConditions(Step.GuideTaskFinish2);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}
	void GuideTaskFinish3() {
		if(!CanExecute(Step.GuideTaskFinish3))
			return;
		Info info = CheckConditions(Step.GuideTaskFinish3);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	public void GuideFriendHelp() {
		if(!CanExecute(Step.GuideFriendHelp))
			return;
		Info info = CheckConditions(Step.GuideFriendHelp);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	public void GuideFriendAdd() {
		if(!CanExecute(Step.GuideFriendAdd))
			return;
		Info info = CheckConditions(Step.GuideFriendAdd);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	/// <summary>
	/// Only prompts; on confirm, it closes all windows and opens the diamond summon window.
	/// </summary>
	void FrinedShipTip() {
		if(!CanExecute(Step.GuideFrinedShip))
			return;
		Info info = CheckConditions(Step.GuideFrinedShip);
		if(info.start) {
			UITipManager.Instance().ShowTip(37033, (isSure) =>{
				if(isSure) {
					CDungeonFinishDataManager.instance.ExitDunFinishUI(false, false);
					UIManager.Instance().CloseAll();
					UIManager.Instance().OpenWindow(WinID.UIHeroSummon, null, HeroSummon.Diamond);
				}
			});
		}
	}

	public void GuideFrinedShip() {
		if(!CanExecute(Step.GuideFrinedShip))
			return;
		Info info = CheckConditions(Step.GuideFrinedShip);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0, null, new Action(() => {
					CancelControlInput();
				}));
		}
	}

	/// <summary>
	/// Prompts only when GuideFormation2's conditions hold; on confirm, it opens the team window.
	/// </summary>
	public void FormationTip() {
		Info info = CheckConditions(Step.GuideFormation2);
		if(info.start) {
			UITipManager.Instance().ShowTip(37077, (isSure) => { if(isSure) UIManager.Instance().OpenWindow(WinID.UITeam); });
		}
	}

	/// <summary>
	/// On end, chains into GuideTaskGet, like GuideHeroEvolve1.
	/// </summary>
	public void GuideFormation2() {
		Info info = CheckConditions(Step.GuideFormation2);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
				GuideTaskGet();
			}));
		}
	}

	/// <summary>
	/// Only prompts; on confirm, it opens the league window.
	/// </summary>
	void GuideTaskTip() {
		if(!CanExecute(Step.GuideTaskTip))
			return;

		Info info = CheckConditions(Step.GuideTaskTip);
		if(info.start) {
			UITipManager.Instance().ShowTip(37157, (isSure) =>{
				if(isSure) {
					UIManager.Instance().OpenWindow(WinID.UIHome);
					UIManager.Instance().OpenWindow(WinID.UIMain);
					UIManager.Instance().OpenWindow(WinID.UILeague);
				}
			});
		}
	}

	/// <summary>
	/// Records the GuideTaskTip bit without spawning a template for it, then goes straight into
	/// GuideTaskGet.
	/// </summary>
	void GuideTask2() {
		if(!CanExecute(Step.GuideTaskTip))
			return;
		Info info = CheckConditions(Step.GuideTaskTip);
		if(info.start) {
			SetGuideNumToServer(info.step);
			GuideTaskGet();
		}
	}

	void GuideCryptBattle1() {
		if(!CanExecute(Step.GuideCryptBattle1))
			return;
		Info info = CheckConditions(Step.GuideCryptBattle1);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0, null, new Action(() => {
				CancelControlInput();
			}));
		}
	}

	void GuideCryptDun2() {
		if(!CanExecute(Step.GuideCryptDun2))
			return;
		Info info = CheckConditions(Step.GuideCryptDun2);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0,
			      null,
			      new Action(() => {
				CancelControlInput();
			}));
		}
	}

	void GuideCryptBattle2() {
		if(!CanExecute(Step.GuideCryptBattle2))
			return;
		Info info = CheckConditions(Step.GuideCryptBattle2);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0, null, new Action(() => {
				CancelControlInput();
			}));
		}
	}

	/// <summary>
	/// Only prompts; on confirm, it leaves the dungeon-finish screen and opens the league window,
	/// with no window for the beauty guide itself.
	/// </summary>
	void BeautyTip() {
		if(!CanExecute(Step.GuideBeauty))
			return;

		Info info = CheckConditions(Step.GuideBeauty);
		if(info.start) {
			UITipManager.Instance().ShowTip(37107, (sure) =>{
				if(sure) {
					CDungeonFinishDataManager.instance.ExitDunFinishUI(false, false);
					UIManager.Instance().OpenWindow(WinID.UIHome);
					UIManager.Instance().OpenWindow(WinID.UIMain);
					UIManager.Instance().OpenWindow(WinID.UILeague);
				}
			});
		}
	}

	void GuideBeauty() {
		if(!CanExecute(Step.GuideBeauty))
			return;
		Info info = CheckConditions(Step.GuideBeauty);
		if(info.start) {
			SetGuideNumToServer(info.step);
			Begin(info.type, info.step, 0, null, new Action(() => {
				CancelControlInput();
			}));
		}
	}
}
