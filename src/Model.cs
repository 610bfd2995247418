/*
 * Manages one pooled character model. Spawn takes an instance from ResourceMgr's pool and resets
 * its layer, transform, ID, tint and shadow, then plays idle shortly after. Despawn later returns
 * the instance to the same pool type or destroys it. The animation helpers drive the legacy
 * Animation component, using clip names equal to EAnimationClip names. Init stores the owning
 * Entity, which the move and attack-complete handlers forward to. GetBone maps the Bone enum
 * through boneNames to child nodes, and CheckShadow uses it to hang a shadow under the pivot.
 */
using UnityEngine;

public class Model : MonoBehaviour 
{
    /// <summary>
    /// Values index boneNames, so their order must match it. Max is the count that sizes the array,
    /// not a bone.
    /// </summary>
    public enum Bone
    {
        Chest = 0,
        LHand,
        RHand,
        Pivot,
        Head,
        Max
    }
    public System.Action<string> OnUnderAttack;
    /// <summary>
    /// CompleteAttack fires this once, then removes owner.OnAttackCompleted from it.
    /// RemoveAllDelegate clears both callbacks.
    /// </summary>
    public VoidCallback OnCompleteAttack;
    Entity owner;

    [Tooltip("普通攻击触发受击流程")]
    public float attackTime = 0.5f;
    [Tooltip("大招延迟触发受击流程")]
    public float furyTime = 1f;

    /// <summary>
    /// Loaded from Resources on first need and shared by every Model. Each shadow is an Instantiate
    /// copy of it.
    /// </summary>
    static GameObject ShadowPrefab = null;
    GameObject shadow = null;
    
    public static readonly string[] boneNames = new string[(int)Bone.Max] {
        "md_node", "lh_node", "rh_node", "bm_node", "tp_node"
    };

    // New Add Variables
    [HideInInspector]
    public int ID;

    /// <summary>
    /// The pool this instance came from. Spawn sets it and Despawn hands it back.
    /// </summary>
    GamePoolType usingGamePoolType;

    void Start()
    {
        ShaderMgr.Check(gameObject);
        TextureMgr.CheckRepeating(gameObject.GetComponentInChildren<Renderer>(), "_MatCap");
    }

    public void SetLayer(int layer)
    {
        Utils.SetLayer(gameObject, layer);
    }

    public void RevertLayer()
    {
        Utils.SetLayer(gameObject, Utils.LayerHero);
    }

    /// <summary>
    /// Makes shadow refer to a shadow under the pivot bone. It first keeps a cached one, then
    /// adopts an existing child named Shadow. Otherwise, only if an ef_common_shadow child is
    /// present, it clones NewShadow under the pivot and removes that child's Projector. With no
    /// pivot bone or no ef_common_shadow child, shadow stays null.
    /// </summary>
    void CheckShadow()
    {
        if (shadow != null)
            return;

        var pivotBone = GetBone(Bone.Pivot);
        if (pivotBone == null)
            return;

        var bone = pivotBone.Find("Shadow");
        if (bone != null)
        {
            shadow = bone.gameObject;
            return;
        }

        var shadowObj = transform.Find("ef_common_shadow");
        if (shadowObj != null)
        {
            // The cached prefab is renamed and deactivated once. Clones are reactivated below.
            if (ShadowPrefab == null)
            {
                ShadowPrefab = Resources.Load("Common/NewShadow") as GameObject;
                ShadowPrefab.name = "Shadow";
                ShadowPrefab.SetActive(false);
            }
            shadow = Instantiate(ShadowPrefab) as GameObject;
            shadow.name = "Shadow";
            shadow.SetActive(true);

            // Zero local offset and rotation with unit scale keep the shadow exactly on the pivot.
            shadow.transform.parent = pivotBone;
            shadow.transform.localPosition = Vector3.zero;
            shadow.transform.localScale = Vector3.one;
            shadow.transform.localEulerAngles = Vector3.zero;

            Projector proj = shadowObj.GetComponent<Projector>();
            Destroy(proj);
        }
    }

    /// <summary>
    /// Must run before DoMoveBack, DoFuryMove or CompleteAttack can reach the owner. It also resets
    /// the tint to white.
    /// </summary>
    public void Init(Entity owner)
    {
        this.owner = owner;
        Color = Color.white;
    }

    void AttackPrepare(string param)
    {

    }

    void DoMoveBack(string param)
    {
        if (owner)
            owner.MoveBack();
    }


    void DoMove(string param)
    {
    }
    /// <summary>
    /// Expects "Mode,seconds"; for example, "Run,0.8" calls owner.MoveTo(0.8). Fewer than two parts
    /// logs and stops. An unparsable time logs and falls back to 0.5. Run and Jump take the same
    /// path, and any other mode is only logged.
    /// </summary>
    void DoFuryMove(string param)
    {
        string[] pa = param.Split(new char[] { ',' });
        if (pa.Length < 2)
        {
            Main.LogError("Error : require 2 arguments.");
            return;
        }

        float forwardTime;
        if (!float.TryParse(pa[1], out forwardTime))
        {
            Main.LogError("Error : Float Type Require {0}.", pa[1]);
            forwardTime = 0.5f;
        }
        if (pa[0] == "Run")
        {
            if (owner)
                owner.MoveTo(forwardTime);
        }
        else if (pa[0] == "Jump")
        {
            if (owner)
                owner.MoveTo(forwardTime);
        }
        else
        {
            // fatal error
            Main.LogError("DO NOT SUPPORT");
        }
    }

    void DoAttack(string param)
    {
    }


    public void RemoveAllDelegate()
    {
        OnUnderAttack = null;
        OnCompleteAttack = null;
    }

    void UnderAttack(string param)
    {
    }

    /// <summary>
    /// Unsubscribing after the call means owner.OnAttackCompleted runs for a single completion.
    /// owner must be set whenever a delegate is attached.
    /// </summary>
    void CompleteAttack()
    {
        if (OnCompleteAttack != null)
        {
            OnCompleteAttack();
            OnCompleteAttack -= owner.OnAttackCompleted;
        }
    }

    public void ShakeCamera(float time = 1.0f)
    {
        Utils.ShakeCamera(time);
    }

    /// <summary>
    /// Clip names are the enum names, so EAnimationClip.idle1 becomes "idle1". Returns false when
    /// there is no Animation component.
    /// </summary>
    public bool IsPlaying(EAnimationClip animID)
    {
        return animation == null ? false : animation.IsPlaying(animID.ToString());
    }

    public bool HasClip(EAnimationClip eClip)
    {
        string clipName = eClip.ToString();
        AnimationClip clip = animation.GetClip(clipName);
        return clip != null;
    }

    /// <summary>
    /// Length in seconds, or 0 when the clip is absent.
    /// </summary>
    public float GetClipLength(EAnimationClip eClip)
    {
        string clipName = eClip.ToString();
        AnimationClip clip = animation.GetClip(clipName);
        return clip != null ? clip.length : 0f;
    }

    /// <summary>
    /// PlayNow with a zero fade starts animID at once. If nextAnim is not the max sentinel, it is
    /// queued with CompleteOthers to begin after the rest finish, blending over 0.2 s. A missing
    /// clip is logged and skipped without stopping the other step.
    /// </summary>
    public void PlayQueue(EAnimationClip animID, EAnimationClip nextAnim = EAnimationClip.max)
    {
        if (animation == null)
            return;
        animation.enabled = true;
        string animName = animID.ToString();

        if (animation.GetClip(animName))
        {
            //每次执行此方法时，生成一个新AnimatorState播放
            animation.CrossFadeQueued(animName, 0.0f, QueueMode.PlayNow);
        }
        else
        {
            Main.LogError("Missing Animation Clip : {0}, Model ID : {1}", animID, ID);
        }

        // 待播放下一动画添加至队列尾
        if (nextAnim == EAnimationClip.max)
            return;

        animName = nextAnim.ToString();

        if (animation.GetClip(animName))
        {
            animation.CrossFadeQueued(animName, 0.2f, QueueMode.CompleteOthers);
        }
        else
        {
            Main.LogError("Missing Clip : {0}, ID : {1}", animName, ID);
        }
    }

    // source clip can be looping, and target clip should not be looping
    public void CrossFade(EAnimationClip from, EAnimationClip to, float fadeTime = 0.2f)
    {
        // Playing from with StopAll first gives a definite starting pose, then to blends in over
        // fadeTime. A failed Play only logs the ID, and the fade still runs.
        if (animation == null)
            return;
        animation.enabled = true;

        string finAnim = from.ToString();

        //从源动画开始渐变目标动画
        var animState = animation.Play(finAnim, PlayMode.StopAll);
        if (!animState)
        {
            Main.LogError("Model ID = {0}", ID);
        }

        string finToAnim = to.ToString();
        animation.CrossFade(finToAnim, fadeTime);
    }

    /// <summary>
    /// Disabling samples idle1 at time 0 before turning off the state and the component. The model
    /// therefore freezes on idle's first frame instead of mid-clip.
    /// </summary>
    public void EnableAnimation(bool enabled)
    {
        if (!animation)
            return;
        if (enabled)
        {
            animation.enabled = true;
        }
        else
        {
            // Set to idle
            var animState = animation[EAnimationClip.idle1.ToString()];
            animState.time = 0f;
            animState.enabled = true;

            // eval and disable
            animation.Sample();

            animState.enabled = false;
            animation.enabled = false;
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// For an enum, GetHashCode yields its integer value, so Bone.Pivot (3) looks up "bm_node".
    /// </summary>
    public Transform GetBone(Bone bone)
    {
        return Utils.FindNode(transform, boneNames[bone.GetHashCode()]);
    }

    public Transform GetBone(string bone)
    {
        return Utils.FindNode(transform, bone);
    }

    /// <summary>
    /// Write-only: tints _Color on the first SkinnedMeshRenderer found. Reading .material gives
    /// that renderer its own material instance.
    /// </summary>
    public Color Color
    {
        set
        {
            var smr = Utils.GetChild<SkinnedMeshRenderer>(transform);
            if (smr && smr.material)
            {
                smr.material.SetColor("_Color", value);
            }
        }
    }

    /// <summary>
    /// Loads the model named by modelID through the pool and configures it in the callback. cb
    /// receives the Model, or null when loading fails or the object yields no Model.
    /// </summary>
    public static void Spawn(int modelID, Transform parent, GamePoolType type, System.Action<Model> cb)
    {
        string path = ResourceMgr.Instance.GetLoadResourcePkg(modelID.ToString(), "replaceModel");
        ResourceMgr.Instance.SpawnByPool(path, "@", (GameObject go) =>
        {
            if (go)
            {
                Model model = Utils.SafeGetComponent(go, typeof(Model)) as Model;
                if (model != null)
                {
                    model.RevertLayer();

                    // The spawn instance should have the same GamePoolType as parent
                    model.usingGamePoolType = type;

                    model.transform.parent = parent;
                    model.transform.localPosition = Vector3.zero;
                    model.transform.localEulerAngles = Vector3.zero;
                    model.transform.localScale = Vector3.one;
                    model.ID = modelID;

                    model.Color = Color.white;
                    model.CheckShadow();

                    if (model.animation != null)
                    {
                        // reset animation component 
                        model.animation.enabled = true;
                        // ResetAnim is called by name 0.1 s later, so renaming that method breaks
                        // this call.
                        model.Invoke("ResetAnim", 0.1f);
                    }
                }

                if (cb != null)
                    cb(model);
            }
            else
            {
                Main.LogError("create model {0} failed!", modelID);

                if (cb != null)
                    cb(null);
            }
        }, type , true);
    }

    /// <summary>
    /// Plays idle1 with AnimationPlayMode.Stop, halting other clips, but only if the clip exists.
    /// </summary>
    public void ResetAnim()
    {
        string animName = EAnimationClip.idle1.ToString();
        if (animation.GetClip(animName) != null)
        {
            animation.Play(animName, AnimationPlayMode.Stop);
        }
    }
    /// <summary>
    /// When the pool refuses the object, it and its shadow are destroyed outright. CleanRepeating
    /// runs in both cases.
    /// </summary>
    public void Despawn()
    {
        if (!ResourceMgr.Instance.DespawnByPool(gameObject, usingGamePoolType, 0f))
        {
            Object.Destroy(shadow);
            Object.Destroy(gameObject);
        }
        // To avoid repeating instances by dequeue after calling despawn function
        GamePoolManager.Instance().CleanRepeating(usingGamePoolType);
    }

    /// <summary>
    /// Size of a BoxCollider on this object, or zero when there is no collider or it is another
    /// type.
    /// </summary>
    public Vector3 BoundingBox
    {
        get
        {
            var box = gameObject.collider as BoxCollider;
            return box != null ? box.size : Vector3.zero;
        }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
