/*
 * Builds battle preload lists and a cached per-skill effect configuration from config tables.
 * GetVFX turns a skill table row into a SkillConfig, resolves its effect names through
 * ResourceMgr, and caches the result by skill ID. The Get*Resources methods walk scene, NPC team,
 * NPC, hero and goddess data and gather model names and skill effect names. Every entry goes
 * through TryAddList, which drops invalid names and repeats of the same name and package. Both
 * caches are static and shared by all callers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The information about the battle.
/// </summary>
public class BattleResource {

		/// <summary>
		/// Filled only by GetVFX after a successful build. Failed lookups are not stored, so they
		/// are retried and logged again on every call.
		/// </summary>
		static Dictionary<int, SkillConfig> skillConfigs = new Dictionary<int, SkillConfig>(100);


		/// <summary>
		/// Gets the skill table.
		/// </summary>
		/// <value>
		/// The skill table.
		/// </value>
		public static Dictionary<int, Property> SkillTable {
				get {
						// Loaded on first access. If GetTable gives null, the load is tried again
						// on the next access.
						if (skillTable == null) {
								skillTable = Config.Instance.GetTable (Config.Table.Skill);
						}
						return skillTable;
				}
		}
		
		/// <summary>
		/// The k invaild string.
		/// </summary>
		const string kInvaildStr = "";

		/// <summary>
		/// Determines whether this instance is valid effect string the specified str.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is valid effect string the specified str; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='str'>
		/// If set to <c>true</c> str.
		/// </param>
		public static bool IsValidEffectStr (string str) {
				// Only leading spaces are trimmed. Null, empty and "   " give false, while a
				// tab-only string gives true.
				return (str != null)
						&& (str.TrimStart (new char[] {' '}) != string.Empty);
		}

		/// <summary>
		/// The cached skill table.
		/// </summary>
		static Dictionary<int, Property> skillTable = null;


		/// <summary>
		/// The static SkillConfig. 
		/// </summary>
		public static SkillConfig? GetVFX(int skillid) {
				SkillConfig skillCfg;
				// A cached skill returns here without touching the table, so later table changes
				// are not seen for that ID.
				if(skillConfigs.TryGetValue(skillid,out skillCfg)) {
						return skillCfg;
				}
				if (SkillTable == null) {
						Main.LogError ("Missing Config : SkillConfig.");
						return null;
				}
				Property skillConfig;
				if (!SkillTable.TryGetValue (skillid, out skillConfig)) {
						Main.LogError ("Missing Config @SkillConfig : ID = {0}", skillid);
						return null;
				}
				skillCfg.totalCombo = skillConfig.GetProperty<int> (PID.Combo, 1);
				// A combo below 1 is raised to 1, so a configured 0 or -3 both become 1.
				if (skillCfg.totalCombo <= 1) {
						skillCfg.totalCombo = 1;
				}
				skillCfg.attackType = skillConfig.GetEnumProperty<AttackType> (PID.AttackType, AttackType.Max);
				skillCfg.prepareEffect = skillConfig.GetProperty<string> (PID.PrepareEffect, string.Empty);
				// A usable name is swapped for the name ResourceMgr returns under the
				// replacePrepare key. Other names are left as read, and the next three effects
				// follow the same pattern with their own keys.
				if (IsValidEffectStr (skillCfg.prepareEffect)) {
						skillCfg.prepareEffect = ResourceMgr.Instance.GetLoadResourcePkg (skillCfg.prepareEffect, "replacePrepare");
				}
				skillCfg.attackEffect = skillConfig.GetProperty<string> (PID.AttackEffect, string.Empty);
				if (IsValidEffectStr (skillCfg.attackEffect))
						skillCfg.attackEffect = ResourceMgr.Instance.GetLoadResourcePkg(skillCfg.attackEffect, "replaceAttack");
				
				skillCfg.underAttackEffect = skillConfig.GetProperty<string> (PID.HitEffect, string.Empty);
				if (IsValidEffectStr (skillCfg.underAttackEffect))
						skillCfg.underAttackEffect = ResourceMgr.Instance.GetLoadResourcePkg (skillCfg.underAttackEffect, "replaceHit");
				
				skillCfg.strongMagic = skillConfig.GetProperty<string> (PID.StrongMagic, string.Empty);
				if (IsValidEffectStr (skillCfg.strongMagic)) {
						skillCfg.strongMagic = ResourceMgr.Instance.GetLoadResourcePkg (skillCfg.strongMagic, "replaceStrongMagic");
				}
				skillCfg.onPrepareMusic = skillConfig.GetProperty<string> (PID.PrepareSound, string.Empty);
				skillCfg.onAttackMusic = skillConfig.GetProperty<string> (PID.SkillSound, string.Empty);
				skillCfg.onHitMusic = skillConfig.GetProperty<string> (PID.Sound, string.Empty);
				skillCfg.range = skillConfig.GetProperty<int> (PID.Range, 0);
				skillCfg.skill = skillid;
				skillCfg.skillName = Config.Instance.GetTextById (skillConfig.GetProperty<int>(PID.Name));
				string skillAnim = skillConfig.GetProperty<string> (PID.SkillAnim, string.Empty);
				// Only null or empty falls back to attack1. A value that matches no EAnimationClip
				// name makes Enum.Parse throw, and nothing is cached for that skill.
				if (string.IsNullOrEmpty (skillAnim)) {
						skillAnim = EAnimationClip.attack1.ToString ();
				}
				skillCfg.attackAnim = (EAnimationClip)Enum.Parse(typeof(EAnimationClip), skillAnim);

				// Stored only once every field is set, so a throw above leaves the cache
				// unchanged.
				skillConfigs[skillid] = skillCfg;

				return skillCfg;
		}
		
		public static bool TryAddList(List<ResourceMgr.PreloadInfo> resList, string res,
		                              GamePoolType pool = GamePoolType.Battle, string pkg = "@") {
				// Duplicates are matched on name and package only. A second request for the same
				// name with another pool is refused, and the first pool stays. The method returns
				// false for a null list, a rejected name or a repeat.
				if(resList != null && Entity.IsValidEffectStr(res)
				   	&& resList.FindIndex(kvp => kvp.ResourceName == res && kvp.Package == pkg) < 0) {
						resList.Add(new ResourceMgr.PreloadInfo(res, pkg, pool));
						return true;
				} else {
						return false;	
				}
		}
		

		public static List<ResourceMgr.PreloadInfo> GetNPCTeamResources(int dunID) {
				var preloadResources = new List<ResourceMgr.PreloadInfo>();
				// Reads the NPC team IDs from the scene row. A missing value gives an empty array,
				// and an empty list is returned.
				int[] npcIDArray = Config.instance.GetColumn<int[]>(Config.Table.Scene, dunID, PID.NPCTeamID, new int[0]);
				if(npcIDArray.Length < 1) {
						return preloadResources; 
				}
				foreach(var id in npcIDArray) {
						int[] templateArray = Config.instance.GetColumn<int[]>(Config.Table.NPCTeam, id, PID.NPC, new int[0]);
						if(templateArray.Length < 1) {
								Main.LogError("Config is empty. Npc Team ID : {0}", id);
								continue;
						}
						// Each team gets its own list from GetNPCResource, so an NPC in two teams
						// adds its entries twice here.
						preloadResources.AddRange(GetNPCResource(templateArray));
				}
				return preloadResources;
		}

		public static List<ResourceMgr.PreloadInfo> GetResourcesPreloadInfo(int template, bool isEnemy) {
				// The flag is passed on as isNpc, so true takes the NPC path.
				return GetResourcesPreloadInfo(new int[]{template}, isEnemy);
		}

		public static List<ResourceMgr.PreloadInfo> GetResourcesPreloadInfo(IEnumerable<int> templates, bool isNpc = false) 
		{
				var preloadResources = new List<ResourceMgr.PreloadInfo>();
				// Hero path: template rows are gathered first, and missing ones are logged and
				// skipped.
				if (!isNpc) {
						List<Property> infoArray = new List<Property> ();
						foreach (var tid in templates) {
								Property templateInfo = Config.Instance.GetRow (Config.Table.HeroTemplate, tid);
								if (templateInfo == null) {
										Main.LogError ("Missing Config templateID = {0}", tid);
										continue;
								}
								infoArray.Add (templateInfo);
						}
						preloadResources.AddRange (GetHeroTeamResources (infoArray, GamePoolType.MyTeam));
				} else {
						//Npc
						preloadResources.AddRange (GetNPCResource (templates));
				}
				return preloadResources;
		}



		public static List<ResourceMgr.PreloadInfo> GetNPCResource(IEnumerable<int> npcArray) {
				var preloadResources = new List<ResourceMgr.PreloadInfo>();
				foreach (var tid in npcArray) {
						// A negative ID marks a plot character. Its absolute value is the NPC row,
						// so -12 reads row 12 and loads its model, then skips skill effects at the
						// check below.
						int npcId = Mathf.Abs (tid);
						string command = Config.Instance.GetColumn<string>(Config.Table.NPC, npcId, PID.Resource, string.Empty);
						string prefabResource = ResourceMgr.Instance.GetLoadResourcePkg(command, "replaceModel");
						TryAddList (preloadResources, prefabResource);
						if (tid < 0) {
								Main.Log ("Plot character : {0}. Preload vfx has skipped.", tid);
								continue;
						}
						//Skill preloader
						int skill = Config.Instance.GetColumn<int> (Config.Table.NPC, npcId, PID.Skill, 0);
						// The regular skill is always looked up. If it is 0 and the skill table
						// has no row 0, GetVFX logs an error and nothing is added.
						GetVFXResources(preloadResources, skill);
						
						//Final skill
						skill = Config.Instance.GetColumn<int> (Config.Table.NPC, npcId, PID.FinalSkill, 0);
		
						if (skill > 0) {
								//Final skill preloader
								GetVFXResources(preloadResources, skill);
						}
				}
				return preloadResources;
		}

		public static void GetVFXResources(List<ResourceMgr.PreloadInfo> resList, int skill, GamePoolType pool = GamePoolType.Unreuseable) {
				var skillConfig = GetVFX (skill);
				// A null result means the skill could not be built, so nothing is added.
				if (skillConfig.HasValue) {
						var info = skillConfig.Value;
						// Preload VFX list;
						TryAddList (resList, info.attackEffect, pool);

						TryAddList (resList, info.prepareEffect, pool);

						TryAddList (resList, info.underAttackEffect, pool);

						TryAddList (resList, info.strongMagic, pool);
				}
		}

		public static List<ResourceMgr.PreloadInfo> GetHeroTeamResources(List<Property> heroProperties, GamePoolType poolType = GamePoolType.MyTeam) {
				var preloadResources = new List<ResourceMgr.PreloadInfo>();
				// For each hero, only the regular and final skill effects are collected, each
				// through GetVFXResources with its default pool.
				foreach (var heroProperty in heroProperties) {
						int model = heroProperty.GetProperty<int>(PID.Resource);

						int skill = heroProperty.GetProperty<int> (PID.HeroSkill);
						GetVFXResources (preloadResources, skill);
						
						//Final skill
						skill = heroProperty.GetProperty<int>(PID.FinalSkill);

						if (skill > 0) {
								//Final skill preloader
								GetVFXResources(preloadResources, skill);
						}
				}
				return preloadResources;
		}

		/// <summary>
		/// Gets the goddess resources.
		/// </summary>
		/// <returns>
		/// The goddess resources.
		/// </returns>
		/// <param name='model'>
		/// Model.
		/// </param>
		/// <param name='skill'>
		/// Skill.
		/// </param>
		/// <param name='secondSkill'>
		/// Second skill.
		/// </param>
		public static List<ResourceMgr.PreloadInfo> GetGoddessResources(int model,
		                                                            int skill, int secondSkill, GamePoolType type = GamePoolType.Battle) {
				var preloadResources = new List<ResourceMgr.PreloadInfo>();
				// The model number itself is the resource name, and it uses the caller's pool.
				TryAddList(preloadResources, model.ToString(), type);
				if (skill > 0) {
						// For model 305 this adds Seq305_2, and the check below adds Seq305_4 for
						// a second skill. Both always use the Battle pool, whatever type is.
						TryAddList (preloadResources, string.Format ("Seq{0}_{1}", model, 2), GamePoolType.Battle, "@");
				}

				if (secondSkill > 0) {
						TryAddList (preloadResources, string.Format ("Seq{0}_{1}", model, 4), GamePoolType.Battle, "@");
				}
				// Called even when a skill ID is 0 or less. GetVFX then decides whether anything
				// is added.
				GetVFXResources(preloadResources, skill);
				GetVFXResources(preloadResources, secondSkill);
				return preloadResources;
		}

		/// <summary>
		/// Gets the Resource Pack of the common used.
		/// </summary>
		/// <returns>
		/// The common resources.
		/// </returns>
		public static List<ResourceMgr.PreloadInfo> GetCommonResources() {
				var preloadResources = new List<ResourceMgr.PreloadInfo>();
				// Fixed names, each with its own pool. Entries without a pool go to Battle with
				// package @.
				TryAddList(preloadResources, "SeqCameraNav",GamePoolType.Common);
				
				TryAddList(preloadResources, "Hero_appear", GamePoolType.Unreuseable);
				
				TryAddList(preloadResources, "RUNyancheng", GamePoolType.Battle);

				TryAddList(preloadResources, "heroappear",GamePoolType.Unreuseable);

				TryAddList(preloadResources, "assistantappear");

				TryAddList(preloadResources, "herodisappear", GamePoolType.Unreuseable);
				TryAddList(preloadResources, "SeqLastAttack");

				return preloadResources;
		}

}
