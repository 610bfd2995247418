/*
 * Manages equipment piece stacks in the bag. Init reads counts from a ChipProp and display and
 * price fields from the EquipPiece and EquipTemplate tables, then derives whether enough pieces
 * exist to combine. Handlers registered in InitNetwork create pieces, update grab counts and
 * subtract combined pieces. Each handler re-sorts the piece list with CompareTo and raises
 * UpdatePiece. The bag counts as full at 100 piece entries.
 */
using System;
using System.Collections.Generic;
using HeroEraProto;
using Sellelio.Common;
using Sellelio.Unity.Net.Client;
using Sellelio.Unity.Net.Account;

public class Piece : BagGoods, IComparable
{
	public PieceState state;
	public EquipType type;
	public int lev;
	public int gold;
	public int diamond;
	public int haveRobCount;
	public int canRobCount;
	public int startRobCount;
	public int quantity;

	private int equipID;
	private Equip equip;

	public Piece(){}
	public Piece(ChipProp data){ Init(data); }

	/// <summary>
	/// Identity and counts are set before the EquipPiece lookup. A missing row therefore leaves
	/// onlyID, ID, count and haveRobCount filled, with state never updated.
	/// </summary>
	public override void Init(System.Object param)
	{
		try
		{
			ChipProp info = param as ChipProp;
			if(info == null) return;

			this.onlyID = info.item_uid;
			this.ID = info.item_id;
			this.templateID = BagGoods.GetTemplateIDByID(ID);
			this.goodsType = BagGoods.GetTypeByID(ID);
			this.count = info.num;
			this.haveRobCount = info.grab_num;

			Property pro = Config.instance.GetRow(Config.Table.EquipPiece, ID);
			if(pro == null)
			{
				Main.LogError(string.Format("Piece : {0} is no configed in table EquipPiece", ID));
				return;
			}
			
			// Name, icon, description and quality come from the template row of templateID. Gold
			// and diamond come from the piece's own row.
			int _name = Config.Instance.GetColumn<int>(Config.Table.EquipTemplate, templateID, PID.Name, 0);
			name = Config.instance.GetTextById(_name);
			icon = Config.Instance.GetColumn<string>(Config.Table.EquipTemplate, templateID, PID.Icon, string.Empty);
			desID = Config.Instance.GetColumn<int>(Config.Table.EquipTemplate, templateID, PID.Des, 0);
			gold = pro.GetProperty(PID.SaleGold, 0);
			diamond = pro.GetProperty(PID.BuyNeedDiamond, 0);
			qualityType = (QualityType)Config.Instance.GetColumn<int>(Config.Table.EquipTemplate, templateID, PID.Quality, 0);

			int equipTemplateID = pro.GetProperty(PID.Piece, 0);
			int _type = Config.Instance.GetColumn<int>(Config.Table.EquipTemplate, equipTemplateID, PID.Type, 0);
			type = (EquipType)_type;
			quantity = pro.GetProperty(PID.PieceQuantity, 0);

			// Takes the integer half of the pieces needed: quantity 5 gives startRobCount 2, and
			// with haveRobCount 1 the result is canRobCount 1.
			startRobCount = quantity / 2;
			canRobCount = startRobCount - haveRobCount;
			
			// Reads the same column as equipTemplateID above. It also keys the EquipList level
			// lookup and SimulateEquip.
			equipID = pro.GetProperty(PID.Piece, 0);
			lev = Config.Instance.GetColumn<int>(Config.Table.EquipList, this.equipID, PID.Level, 0);
			
			UpdateState();
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}

	/// <summary>
	/// Builds a config-only piece with unique ID 0, one piece and no grabs.
	/// </summary>
	public override void Init(int id)
	{
		try
		{
			ChipProp data = new ChipProp();
			
			data.item_uid = 0;
			data.item_id = id;
			data.num = 1;
			data.grab_num = 0;
			
			Init(data);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}

	public override void UpdateState()
	{
		base.UpdateState();

		// A stack can combine once count reaches quantity, for example 10 of 10. With quantity 0,
		// every non-negative count qualifies.
		if(count >= quantity) 
						state = PieceState.Combine;
		else
						state = PieceState.NoCombine;
	}

	#region Network
	public static void InitNetwork()
	{
		CNetworkManager.Instance().RegistMessageEventHandle(18, 16, CreateFromServer);
		CNetworkManager.Instance().RegistMessageEventHandle(18, 18, SinglePieceData);
		CNetworkManager.Instance().RegistMessageEventHandle(18, 17, PieceRobData);
		CNetworkManager.Instance().RegistMessageEventHandle(18, 24, PieceCombineData);
	}
	private static void CreateFromServer(ProtobufCommand comm)
	{
		try
		{
			Send_Chips_ToC info = (Send_Chips_ToC)comm.Object;
			
			foreach(ChipProp item in info.chip_arr)
			{
				BagDataManager.instance.Create<Piece>(BagGoodsType.Piece, item);
			}
			SortPiece();
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	private static void SinglePieceData(ProtobufCommand comm)
	{
		try
		{
			ChipProp info = (ChipProp)comm.Object;

			Piece piece = BagDataManager.instance.Create<Piece>(BagGoodsType.Piece, info);
			SortPiece();
			
			CSystemEventManager.Invoke(ESystemEventType.UpdatePiece);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	private static void PieceRobData(ProtobufCommand comm)
	{
		try
		{
			Send_ItemChangeGrabNum_ToC info = (Send_ItemChangeGrabNum_ToC)comm.Object;

			Piece piece = Piece.GetPiece(info.item_uid);

			if(piece == null) return;

			// canRobCount is recomputed from the fixed startRobCount, so 2 minus 2 gives 0.
			piece.haveRobCount = info.grab_num;
			piece.canRobCount = piece.startRobCount - piece.haveRobCount;
			piece.UpdateState();
			
			SortPiece();

			CSystemEventManager.Invoke(ESystemEventType.UpdatePiece);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	private static void PieceCombineData(ProtobufCommand comm)
	{
		try
		{
			Send_Compose_Chip_ToC info = (Send_Compose_Chip_ToC)comm.Object;
			
			Piece piece = Piece.GetPiece(info.item_uid);
			if(piece == null) return;
			
			// One combine consumes quantity pieces. A count of 25 with quantity 10 leaves 15,
			// still Combine. A count of 10 leaves 0, and the stack is removed.
			piece.count -= piece.quantity;
			piece.UpdateState();

			if(piece.count <= 0)
				BagDataManager.instance.RemoveBagGoods(piece.onlyID, piece.ID);
			
			SortPiece();

			CSystemEventManager.Invoke(ESystemEventType.UpdatePiece);
			CSystemEventManager.Invoke(ESystemEventType.CombinePiece);
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}
	public static void SendCombineDataToServer(long onlyID)
	{
		Send_Compose_Chip_ToC args = new Send_Compose_Chip_ToC();

		args.item_uid = onlyID;

		CNetworkManager.Instance().SendMessage(args, 18, 24);
	}
	#endregion

	/// <summary>
	/// Creates the equipment preview on the first call and copies this piece's level onto it. Later
	/// calls return the same cached object.
	/// </summary>
	public Equip SimulateEquip()
	{
		if(equip == null)
		{
			equip = BagDataManager.instance.Create<BagGoods>(equipID) as Equip;
			equip.lev = lev;
		}

		return equip;
	}

	public override string[] GetInfo()
	{
		string[] infos = new string[2];

		infos[0] = BagGoods.GetColorTextOfQualityType(qualityType) + this.name + Config.instance.GetTextById(22003);
		infos[1] = Config.instance.GetTextById(this.desID);

		return infos;
	}
	public static void SortPiece()
	{
		List<BagGoods> goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Piece);
		
		goods.Sort();
	}
	/// <summary>
	/// Orders by state enum value ascending, then higher quality first, then equipment type
	/// ascending, then item ID ascending. A non-Piece argument returns -1.
	/// </summary>
	public int CompareTo(object obj)
	{
		try
		{
			Piece piece = (obj as Piece);
			if(piece == null) return -1;

			if(this.state == piece.state)
			{
				if(this.qualityType == piece.qualityType)
				{
					if(this.type == piece.type)
						return this.ID.CompareTo(piece.ID);
					else
						return this.type.CompareTo(piece.type);
				}
				else
					return piece.qualityType.CompareTo(this.qualityType);
			}
			else
				return this.state.CompareTo(piece.state);
		}
		catch(Exception ex)
		{
			throw new Exception(ex.Message);
		}
	}

	/// <summary>
	/// Returns the first piece whose item ID matches, or null. The long overload matches the unique
	/// ID instead.
	/// </summary>
	public static Piece GetPiece(int ID)
	{
		List<BagGoods> goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Piece);
		
		foreach(Piece piece in goods)
		{
			if(piece.ID == ID)
			{
				return piece;
			}
		}
		
		return null;
	}
	public static Piece GetPiece(long onlyID)
	{
		List<BagGoods> goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Piece);
		
		foreach(Piece piece in goods)
		{
			if(piece.onlyID == onlyID)
			{
				return piece;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Full at 100 or more piece entries, a fixed limit unlike the server-sized gem capacity.
	/// </summary>
	public static bool CheckFull()
	{
		List<BagGoods> goods = BagDataManager.instance.GetBagGoods(BagGoodsType.Piece);
		
		if(goods.Count < 100)
		{
			return false;
		}
		
		return true;
	}

	public static int Num()
	{
		List<BagGoods> pieces = BagDataManager.instance.GetBagGoods(BagGoodsType.Piece);
		return pieces.Count;
	}
}
