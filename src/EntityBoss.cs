/*
 * A boss NPC that covers a square block of grid cells, 2x2 or 3x3 depending on OccupyType, and
 * centres its model and health bar on that block. Setting Grid clears the Boss flag on the cells
 * it held, lets the base class place it, then rebuilds ContainGrids from the new anchor Index and
 * flags those cells only while the boss is selected. Setting Select writes the flag to every
 * contained cell. Two effect objects, focus and normal, are created on enable and destroyed on
 * disable or immediate death, and Focus decides which one is visible.
 */
using UnityEngine;

public class EntityBoss : EntityNPC
{
    public override Grid Grid
    {
        set
        {
            Battle battle = Battle.Instance;

            // Flags are cleared on the previous placement's cells before the anchor changes.
            foreach (var gridID in ContainGrids)
            {
                Grid gridModel = battle.GetGrid(gridID, true);
                gridModel.SetFlag(Grid.Flag.Boss, false);
            }

            base.Grid = value;

            // Any other occupy type leaves both at 0, so the loop below adds no cells and moves
            // nothing.
            int maxRow = 0;
            int maxColumn = 0;
            switch (OccupyType)
            {
                case OccupyType.Four:
                    // Four covers the anchor, the cell to its right and the two cells one row
                    // further on. Offsetting by half a cell size puts the model at the middle of
                    // that 2x2 block.
                    maxRow = 2;
                    maxColumn = 2;
                    // 4个格子的血条位置调整
                    Grid.SetHudPos(new Vector3(Grid.Size.x / 2, 0, Grid.Size.z / 3));

                    // 调整本身model位置, 4格子位置调整
                    transform.localPosition = new Vector3(Grid.Size.x / 2, 0, Grid.Size.z / 2);

                    break;
                case OccupyType.Nine:
                    // Nine shifts the model by a whole cell size in x, which is the horizontal
                    // middle of a 3x3 block.
                    maxRow = 3;
                    maxColumn = 3;

                    // 9格子的血条位置调整
                    Grid.SetHudPos(new Vector3(Grid.Size.x, 0, Grid.Size.z / 3));

                    // 调整本身model位置, 9格子位置调整
                    transform.localPosition = new Vector3(Grid.Size.x, 0, Grid.Size.z * 0.66f);

                    break;
                default:
                    break;
            }

            for (int i = 0; i < maxRow; ++i)
            {
                for (int j = 0; j < maxColumn; ++j)
                {
                    // Cell ids assume rows three cells wide. For example, with Index 4 and type
                    // Four, the ids are 4 and 5 for i = 0, then 7 and 8 for i = 1.
                    int id = Index + j + i * 3;
                    ContainGrids.Add(id);
                    // An unselected boss still records its cells but leaves them unflagged until
                    // Select is set to true.
                    if (this.Select)
                    {
                        Grid gridModel = battle.GetGrid(id, true);
                        gridModel.SetFlag(Grid.Flag.Boss, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化魔法特效
    /// </summary>
    private void OnEnable()
    {
        if (focusMagic == null)
        {
            // Each effect is created only once and parented with a zero local transform, so it
            // follows the boss.
            GameObject prefebFocusEffect = Resources.Load<GameObject>("Prefab/BossFocus");
            focusMagic = UnityEngine.Object.Instantiate(prefebFocusEffect) as GameObject;
            focusMagic.transform.parent = this.transform;
            focusMagic.transform.localPosition = Vector3.zero;
            focusMagic.transform.localEulerAngles = Vector3.zero;
        }

        if (normalMagic == null)
        {
            GameObject prefebNormalEffect = Resources.Load<GameObject>("Prefab/BossNormal");
            normalMagic = UnityEngine.Object.Instantiate(prefebNormalEffect) as GameObject;
            normalMagic.transform.parent = this.transform;
            normalMagic.transform.localPosition = Vector3.zero;
            normalMagic.transform.localEulerAngles = Vector3.zero;
        }

        // The boss starts unfocused, with the normal effect shown and the focus effect hidden.
        Focus(false);
    }

    /// <summary>
    /// 立刻死亡
    /// </summary>
    public override void ImmediateDie()
    {
        // After the base death handling, OnDisable is called directly to destroy both effects.
        // Because the fields are nulled, a later real disable does nothing, and enabling again
        // recreates the effects.
        base.ImmediateDie();

        // 移除魔法特效
        OnDisable();
    }

    /// <summary>
    /// 删除魔法特效
    /// </summary>
    private void OnDisable()
    {
        if (focusMagic != null)
        {
            UnityEngine.Object.Destroy(focusMagic);
            focusMagic = null;
        }

        if (normalMagic != null)
        {
            UnityEngine.Object.Destroy(normalMagic);
            normalMagic = null;
        }
    }

    /// <summary>
    /// 设置选中状态
    /// </summary>
    public override bool Select
    {
        set
        {
            base.Select = value;

            Battle battle = Battle.Instance;

            // Passing false here clears the flag on every contained cell, so deselecting undoes
            // the marking made by the Grid setter.
            foreach (int gridID in this.ContainGrids)
            {
                Grid gridModel = battle.GetGrid(gridID, true);
                gridModel.SetFlag(Grid.Flag.Boss, value);
            }
        }
    }

    public void Focus(bool on)
    {
        // The null checks let Focus run before the effects exist or after they are destroyed.
        if (on == true)
        {
            if (normalMagic != null)
            {
                normalMagic.SetActive(false);
            }
            if (focusMagic != null)
            {
                focusMagic.SetActive(true);
            }
        }
        else
        {
            if (normalMagic != null)
            {
                normalMagic.SetActive(true);
            }
            if (focusMagic != null)
            {
                focusMagic.SetActive(false);
            }
        }
    }

    GameObject focusMagic;
    GameObject normalMagic;
}
