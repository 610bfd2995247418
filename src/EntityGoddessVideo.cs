/*
 * A goddess driven by the public TemplateID field; its model ID is looked up from that template,
 * ignoring camp.
 */
using UnityEngine;

public class EntityGoddessVideo : EntityGoddess
{
    public int TemplateID;

    protected override int GoddessTemplateID 
    {
        get
        {
            return TemplateID;
        }
    }

    protected override int GoddessModelID
    {
        get
        {
            return BeautyDataManager.GetModelIDByTemplate(GoddessTemplateID);
        }
    }
}
