/// <summary>
/// Bag item whose name, icon, quality and description come from the GoodsList configuration row for
/// its id; Init(object) does nothing, and GetInfo returns a quality-coloured name plus description
/// text.
/// </summary>
public class Data : BagGoods
{
    public Data()
    {
    }

    public override void Init(object data)
    {
    }

    public override void Init(int id)
    {
        try
        {
            goodsType = GetTypeByID(id);
            ID = id;
            templateID = GetTemplateIDByID(id);

            Property p = Config.instance.GetRow(Config.Table.GoodsList, id);
            // A missing row returns with goodsType, ID and templateID already set, but name, icon,
            // quality and description are left unchanged.
            if (p == null)
            {
                Main.LogError(string.Format("Data : {0} is no configed in table GoodsList", ID));
                return;
            }

            qualityType = (QualityType)p.GetProperty<int>(PID.QualityType, 1);
            int nameID = p.GetProperty<int>(PID.Name, 0);
            name = Config.instance.GetTextById(nameID);
            icon = p.GetProperty<string>(PID.Icon, string.Empty);
            desID = p.GetProperty<int>(PID.Des, 0);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    public override string[] GetInfo()
    {
        string[] ss = new string[2];
        ss[0] = GetColorTextOfQualityType(qualityType) + name;
        ss[1] = Config.instance.GetTextById(desID);

        return ss;
    }
}
