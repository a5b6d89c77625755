/*
 * Models one category row of the backup selection, holding descriptive text, counts, sizes and
 * flags for that category. Two small nested holders of the same bindable kind carry an
 * Apple-tagged category and a pair of count and size values. Every property stores into a private
 * field through the inherited SetProperty, passing its own name.
 */
namespace SmartSwitchApp.Core.Models
{
	/// <summary>
	/// Contains an info about items for Backup process
	/// </summary>
	public class BackupCategoryItem : ListBaseItem
	{
		private BnRTypes.BnRCategory _category;
		private string _strCategoryDescription;
		private int _countOfCategoryItems;
		private ulong _sizeOfCategoryItems;
		/// <summary>
		/// Kept separate from SizeOfCategoryItems. Nothing in this class combines the two.
		/// </summary>
		private ulong _sizeOfExternal;
		private bool _isSupported;
		private bool _hasDetailPage;
		private int _messPeriodType;
		/// <summary>
		/// Initialized inline, so CategoryType is never null on a new item. BackupResetState, by
		/// contrast, stays null until assigned.
		/// </summary>
		private CategoryType _categoryType = new CategoryType();
		private BackupDataResetState _backupResetState;

		public BnRTypes.BnRCategory Category
		{
			get { return _category; }
			set { SetProperty(ref _category, value, nameof(Category)); }
		}

		public string CategoryDescription
		{
			get { return _strCategoryDescription; }
			set { SetProperty(ref _strCategoryDescription, value, nameof(CategoryDescription)); }
		}

		public int CountOfCategoryItems
		{
			get { return _countOfCategoryItems; }
			set { SetProperty(ref _countOfCategoryItems, value, nameof(CountOfCategoryItems)); }
		}

		public ulong SizeOfCategoryItems
		{
			get { return _sizeOfCategoryItems; }
			set { SetProperty(ref _sizeOfCategoryItems, value, nameof(SizeOfCategoryItems)); }
		}

		public ulong SizeOfExternal
		{
			get { return _sizeOfExternal; }
			set { SetProperty(ref _sizeOfExternal, value, nameof(SizeOfExternal)); }
		}

		public bool IsSupported
		{
			get { return _isSupported; }
			set { SetProperty(ref _isSupported, value, nameof(IsSupported)); }
		}
		public bool HasDetailPage
		{
			get { return _hasDetailPage; }
			set { SetProperty(ref _hasDetailPage, value, nameof(HasDetailPage)); }
		}

		public int MessPeriodType
		{
			get { return _messPeriodType; }
			set { SetProperty(ref _messPeriodType, value, nameof(MessPeriodType)); }
		}

		public CategoryType CategoryType
		{
			get { return _categoryType; }
			set { SetProperty(ref _categoryType, value, nameof(CategoryType)); }
		}

		public BackupDataResetState BackupResetState
		{
			get { return _backupResetState; }
			set { SetProperty(ref _backupResetState, value, nameof(BackupResetState)); }
		}
	}

	/// <summary>
	/// Pairs a category with an Apple flag. A fresh instance has IsApple false and the category at
	/// the enum's default value.
	/// </summary>
	public class CategoryType : ListBaseItem
	{
		private bool _isAppple;
		private BnRTypes.BnRCategory _category;
		public bool IsApple
		{
			get { return _isAppple; }
			set { SetProperty(ref _isAppple, value, nameof(IsApple)); }
		}
		public BnRTypes.BnRCategory Category
		{
			get { return _category; }
			set { SetProperty(ref _category, value, nameof(Category)); }
		}
	}
	/// <summary>
	/// Holds a count and a size pair. Nothing here fills or updates them, so their values come
	/// entirely from callers.
	/// </summary>
	public class BackupDataResetState : ListBaseItem
	{
		private int _countAllFirst;
		private ulong _sizeAllFirst;
		public int CountAllFirst
		{
			get { return _countAllFirst; }
			set { SetProperty(ref _countAllFirst, value, nameof(CountAllFirst)); }
		}

		public ulong SizeAllFirst
		{
			get { return _sizeAllFirst; }
			set { SetProperty(ref _sizeAllFirst, value, nameof(SizeAllFirst)); }
		}
	}
}
