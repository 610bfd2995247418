/*
 * Shows one reward item in a dungeon result UI. It finds its child sprites and label once, builds
 * a BagGoods from an item ID, and sets the icon, quality background, optional count and a piece or
 * soul badge. Sprites are set through the parent UIDunWin's atlas, so parUI must be assigned
 * before either SetInfo call.
 */
using UnityEngine;
using HeroEraProto;
using cmd;

public class CDunGoodsItem : MonoBehaviour
{
    [HideInInspector]
    public UIDunWin parUI;

    private UISprite spriteIcon;
    private UISprite spriteBg;
    private UISprite spritePiece;
    private UILabel labelNum;

    /// <summary>
    /// Makes Init run its child lookups only on the first SetInfo call.
    /// </summary>
    private bool isRead = false;

    private void Init()
    {
        if(this.isRead)
        {
            return;
        }
        this.isRead = true;
        GameObject dynamicObjParent = gameObject;

        spriteIcon = CUtilityFunction.GetUISpriteFindChild(dynamicObjParent, "sprite_icon");
        spriteBg = CUtilityFunction.GetUISpriteFindChild(dynamicObjParent, "sprite_bg");
        spritePiece = CUtilityFunction.GetUISpriteFindChild(dynamicObjParent, "sprite_piece");
        labelNum = CUtilityFunction.GetUILabelFindChild(dynamicObjParent, "label_num");
    }

    /// <summary>
    /// A null item or an unknown item ID leaves the widget untouched. This overload does not change
    /// the count label.
    /// </summary>
    public void SetInfo(PokerItem goods)
    {
        if (goods == null)
        {
            return;
        }

        Init();

        BagGoods good = MonoSingleton<BagDataManager>.instance.Create<BagGoods>((int)goods.item_id);
        if (good == null)
        {
            return;
        }

        parUI.DAtlas.SetSprite(spriteIcon, good.icon);
        spriteBg.spriteName = BagGoods.GetIconOfQualityType(good.qualityType);

        SetPieceOrSoul(good.goodsType);
    }

    /// <summary>
    /// Works like the PokerItem overload but also writes the count; for example, 5 shows as x5.
    /// </summary>
    public void SetInfo(int id, int count)
    {
        Init();

        BagGoods good = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(id);
        if (good == null)
        {
            return;
        }

        parUI.DAtlas.SetSprite(spriteIcon, good.icon);
        spriteBg.spriteName = BagGoods.GetIconOfQualityType(good.qualityType);

        labelNum.text = string.Format("x{0}",count);

        SetPieceOrSoul(good.goodsType);
    }

    /// <summary>
    /// The badge is optional: with no sprite_piece child this does nothing. Otherwise the badge is
    /// shown for Piece or Soul goods and hidden for every other type.
    /// </summary>
    private void SetPieceOrSoul(BagGoodsType type)
    {
        if (spritePiece != null)
        {
            if (type == BagGoodsType.Piece)
            {           
                parUI.DAtlas.SetSprite(spritePiece, "ui_common_piece");
                spritePiece.gameObject.SetActive(true);
            }
            else if(type == BagGoodsType.Soul)
            {          
                parUI.DAtlas.SetSprite(spritePiece, "ui_common_soul");
                spritePiece.gameObject.SetActive(true);
            }
            else
            {
                spritePiece.gameObject.SetActive(false);
            }
        }
    }
}
