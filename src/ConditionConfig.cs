/*
 * Lazily loads the Conditions table on first access. GetLevelByID reads a condition's value rows
 * and returns the second element of the first row whose first element is 1, or 0 if no row
 * matches.
 */
using System.Collections.Generic;

public class ConditionConfig : ISingleton<ConditionConfig>
{
    public ConditionConfig()
    { 
    
    }
    private Dictionary<int, Property> conditionConfig_;
    public Dictionary<int, Property> conditionConfig
    {
        get
        {
            if (conditionConfig_ == null)
            {
                conditionConfig_ = Config.Instance.GetTable(Config.Table.Conditions);
            }
            return conditionConfig_;
        }
    }

    public int GetLevelByID(int conditionID)
    {
        // The dictionary indexer throws for an unknown condition id instead of returning 0. For
        // example, rows [[2,5],[1,30]] give 30.
        List<int[]> Conditions = conditionConfig[conditionID].GetProperty<List<int[]>>(PID.ConditionValue);
        if (Conditions != null)
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                if (Conditions[i][0] == 1)
                {
                    return Conditions[i][1];
                }
            }
        }
        return 0;
    }
}
