/*
 * Describes one backup or restore item by its item type, category and UI type, plus several text
 * fields that include a current and an older final-file name. The constructor requires the three
 * enum values and defaults each string to empty. It assigns everything through the properties, so
 * each value passes through SetProperty.
 */
namespace SmartSwitchApp.Core.Models
{
	public class BnRItemType : ListBaseItem
	{
		private BnRTypes.ItemType _itemType;
		private BnRTypes.BnRCategory _itemCategoryType;
		private BnRTypes.BnRUIItemType _itemUIType;
		private string _strItemType;
		private string _strAppName;
		private string _strItemName;
		private string _strBnRFinalFileOld;
		private string _strBnRFinalFile;

		public BnRTypes.ItemType ItemType
		{
			get { return _itemType; }
			set { SetProperty(ref _itemType, value, nameof(ItemType)); }
		}
		public BnRTypes.BnRCategory ItemCategoryType
		{
			get { return _itemCategoryType; }
			set { SetProperty(ref _itemCategoryType, value, nameof(ItemCategoryType)); }
		}
		public BnRTypes.BnRUIItemType ItemUIType
		{
			get { return _itemUIType; }
			set { SetProperty(ref _itemUIType, value, nameof(ItemUIType)); }
		}
		public string StrItemType
		{
			get { return _strItemType; }
			set { SetProperty(ref _strItemType, value, nameof(StrItemType)); }
		}
		public string StrAppName
		{
			get { return _strAppName; }
			set { SetProperty(ref _strAppName, value, nameof(StrAppName)); }
		}
		public string StrItemName
		{
			get { return _strItemName; }
			set { SetProperty(ref _strItemName, value, nameof(StrItemName)); }
		}
		public string StrBnRFinalFileOld
		{
			get { return _strBnRFinalFileOld; }
			set { SetProperty(ref _strBnRFinalFileOld, value, nameof(StrBnRFinalFileOld)); }
		}
		public string StrBnRFinalFile
		{
			get { return _strBnRFinalFile; }
			set { SetProperty(ref _strBnRFinalFile, value, nameof(StrBnRFinalFile)); }
		}

		/// <summary>
		/// The optional parameters put strBnRFinalFile before strBnRFinalFileOld, so positional
		/// callers must pass the new name first. For example, new BnRItemType(t, c, u, "a", "b",
		/// "c", "x") sets StrBnRFinalFile to "x" and leaves StrBnRFinalFileOld empty.
		/// </summary>
		public BnRItemType(BnRTypes.ItemType itemType, BnRTypes.BnRCategory categoryType, BnRTypes.BnRUIItemType itemUIType,
			string strItemType = "", string strAppName = "", string strItemName = "", string strBnRFinalFile = "", string strBnRFinalFileOld = "")
		{
			ItemType = itemType;
			ItemCategoryType = categoryType;
			ItemUIType = itemUIType;
			StrItemType = strItemType;
			StrAppName = strAppName;
			StrItemName = strItemName;
			StrBnRFinalFile = strBnRFinalFile;
			StrBnRFinalFileOld = strBnRFinalFileOld;
		}
	}
}
