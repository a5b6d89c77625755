/*
 * Holds multimedia backup state: a bindable folder collection, a separate hidden-files folder and
 * a selection flag. The toolkit's ObservableObject SetProperty takes the property name from the
 * caller and raises change events only when the value differs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using SmartSwitchApp.Core.Models.Multimedia;
using System.Collections.ObjectModel;

namespace SmartSwitchApp.Core.Models
{
	public class BackupMultiMediaInfo : ObservableObject
	{
		private ObservableCollection<MultimediaFolder> _folders;
		//Path, Name는 - 없음 , size는 HiddenFilesSize를 표시
		private MultimediaFolder _hiddenFiles;
		private bool _originalSelected;

		/// <summary>
		/// Ensures Folders and HiddenFiles are never null on a new instance, and OriginalSelected
		/// starts true.
		/// </summary>
		public BackupMultiMediaInfo()
		{
			Folders = new ObservableCollection<MultimediaFolder>();
			HiddenFiles = new MultimediaFolder();
			OriginalSelected = true;
		}

		public ObservableCollection<MultimediaFolder> Folders
		{
			get { return _folders; }
			set { SetProperty(ref _folders, value); }
		}

		public MultimediaFolder HiddenFiles
		{
			get { return _hiddenFiles; }
			set { SetProperty(ref _hiddenFiles, value); }
		}

		public bool OriginalSelected
		{
			get { return _originalSelected; }
			set { SetProperty(ref _originalSelected, value); }
		}
	}
}
