/*
 * Backs the page that restores contacts from a CSV file by pairing each CSV header column with one
 * target contact field chosen from a drop-down list. Initialize fills the page texts and a
 * language list whose default entry matches the current culture. A caller sets CSVHeaderFields and
 * then calls FillCSVField, which builds one CSVItems row per header on a background task and
 * publishes RestoreAvailableEvent before and after the work. GetCSVMapSetting later turns the
 * selections in those rows into CSVMappingSetting records. A helper picks a text encoding for a
 * file by checking it for a UTF-8 byte order mark.
 */
using Microsoft.UI.Dispatching;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Events;
using SmartSwitchApp.Helpers;
using SmartSwitchApp.Models;
using SmartSwitchApp.Pages.Restore;
using SmartSwitchApp.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace SmartSwitchApp.ViewModels.Restore
{
    public class RestoreByCSVFilePageViewModel : ScopedViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly IUIThreadService _uiThreadService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Display names from ConstValues.LanguageNameDictionary, in enumeration order, so a
        /// position here is what IndexLanguage refers to; FillLanguageList creates a new collection
        /// each time it runs.
        /// </summary>
        public ObservableCollection<string> LanguageList { get; private set; }

        /// <summary>
        /// Header names of the CSV file; FillCSVField reads this and needs it set beforehand, since
        /// it is not checked for null.
        /// </summary>
        public List<string> CSVHeaderFields { get; set; }

        public RestoreByCSVFilePageViewModel(INavigationService navigationService, IUIThreadService uiThreadService, IEventAggregator eventAggregator)
        {
            _navigationService = navigationService;
            _uiThreadService = uiThreadService;
            _eventAggregator = eventAggregator;
            InitializeBase();
        }

        #region Properties
        private string _restoreByCSVFileTitle;
        public string RestoreByCSVFileTitle
        {
            get => _restoreByCSVFileTitle;
            private set => SetProperty(ref _restoreByCSVFileTitle, value);
        }

        private string _restoreByCSVFileDescription;
        public string RestoreByCSVFileDescription
        {
            get => _restoreByCSVFileDescription;
            private set => SetProperty(ref _restoreByCSVFileDescription, value);
        }

        private string _compareDescription;
        public string CompareDescription
        {
            get => _compareDescription;
            private set => SetProperty(ref _compareDescription, value);
        }

        /// <summary>
        /// Starts empty so bindings and GetCSVMapSetting see no rows until FillCSVField replaces
        /// the whole collection; the replacement, not item changes, is what raises the property
        /// notification.
        /// </summary>
        private ObservableCollection<CSVItems> _csvItem = new ObservableCollection<CSVItems>();
        public ObservableCollection<CSVItems> CSVItem
        {
            get => _csvItem;
            private set => SetProperty(ref _csvItem, value);
        }

        private string _filePath = "";
        public string FilePath
        {
            get => _filePath;
            set => SetProperty(ref _filePath, value);
        }

        private string _localLanguage = "";
        public string LocalLanguage
        {
            get => _localLanguage;
            set => SetProperty(ref _localLanguage, value);
        }

        /// <summary>
        /// Stays 0 when no dictionary key matches the current culture name.
        /// </summary>
        private int _indexLanguage = 0;
        public int IndexLanguage
        {
            get => _indexLanguage;
            set => SetProperty(ref _indexLanguage, value);
        }

        /// <summary>
        /// True while FillCSVField builds rows in the background, so the view can show a busy
        /// state.
        /// </summary>
        private bool _isLoadingData = false;
        public bool IsLoadingData
        {
            get => _isLoadingData;
            set => SetProperty(ref _isLoadingData, value);
        }

        #endregion

        protected override void Initialize()
        {
            RestoreByCSVFileTitle = ResourceExtensions.GetLocalized("MSG_FileOpen_EditContact7");
            RestoreByCSVFileDescription = ResourceExtensions.GetLocalized("MSG_RestoreFromData3");
            CompareDescription = string.Format(ResourceExtensions.GetLocalized("MSG_FileOpen_EditContact9"), ResourceExtensions.GetLocalized("MNU_SmartSwitch"));

            FillLanguageList();
        }

        public void NavigateToPage(Type page, object parameter = null)
        {
            _navigationService.NavigateToType(page, parameter, null);
        }

        private void FillLanguageList()
        {
            // A fresh collection is assigned through the private setter, which raises no change
            // notification for LanguageList.
            LanguageList = new ObservableCollection<string>();

            LocalLanguage = CultureInfo.CurrentCulture.Name;

            int i = 0;

            // Each value is added at position i, and IndexLanguage records the position whose key
            // equals the culture name; for example, a match on the third entry gives IndexLanguage
            // 2. If several keys matched, the last one would win.
            foreach (KeyValuePair<string, string> pair in ConstValues.LanguageNameDictionary)
            {
                // string.Compare is case-sensitive, so a key has to match the culture name's
                // casing exactly.
                if (string.Compare(LocalLanguage, pair.Key) == 0)
                {
                    IndexLanguage = i;
                }

                i++;
                LanguageList.Add(pair.Value);
            }
        }

        public void FillCSVField()
        {
            // The busy flag and the "not available" event are sent on the calling thread before
            // any work starts, so the restore action is blocked while rows are rebuilt.
            IsLoadingData = true;

            // Publish is not awaited, so this method returns before any subscriber has run.
            _ = _eventAggregator.Publish(new RestoreAvailableEvent()
            {
                IsAvailable = false,
                IsRestoreCSV = true
            });

            // Rows are built off the UI thread because every row gets its own full list of 225
            // localized field names.
            _ = Task.Run(() =>
            {
                // ToArray copies the headers, so later changes to CSVHeaderFields do not affect a
                // build that is already running.
                var fields = CSVHeaderFields.ToArray();
                // Counting from 1 gives each column a default field in order: the first column
                // defaults to entry 1, the second to entry 2, and so on, with entry 0 meaning no
                // field.
                int i = 1;
                var ListCSVItem = new List<CSVItems>();
                foreach (var item in fields)
                {
                    ListCSVItem.Add(new CSVItems()
                    {
                        CSVField = item,
                        SSPFields = FillSSPList(i),
                        SelectedIndex = i
                    });

                    i++;
                }

                // The collection swap, the flag reset and the "available" event all happen on the
                // UI thread because the view is bound to them.
                _ = _uiThreadService.UpdateUIThreadAsync(() =>
                {
                    CSVItem = new ObservableCollection<CSVItems>(ListCSVItem);
                    IsLoadingData = false;
                    _ = _eventAggregator.Publish(new RestoreAvailableEvent()
                    {
                        IsAvailable = true,
                        IsRestoreCSV = true
                    });
                });
            });
        }

        /// <summary>
        /// Entry order is significant: GetCSVMapSetting stores the chosen position as
        /// SSPHeaderIndex, so inserting or reordering entries changes what a stored index means.
        /// The list has 225 entries, with indexes 0 to 224.
        /// </summary>
        public ObservableCollection<CSVComboBoxItems> FillSSPList(int selectedIndex)
        {
            var list = new ObservableCollection<CSVComboBoxItems>();

            // Index 0 is the "no item selected" choice; the disabling loop at the end starts at 1,
            // so this entry always stays selectable.
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_NoItemSelected")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Group")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_LastName")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_FirstName")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_DisplayName")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_NickName")));

            string fieldString = $"{ResourceExtensions.GetLocalized("MNU_ReadingName")}({ResourceExtensions.GetLocalized("MNU_LastName")})";
            list.Add(new CSVComboBoxItems(fieldString));

            fieldString = $"{ResourceExtensions.GetLocalized("MNU_ReadingName")}({ResourceExtensions.GetLocalized("MNU_FirstName")})";
            list.Add(new CSVComboBoxItems(fieldString));

            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_OfficialTitle")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Company")));

            // Fourteen phone slots with three entries each add 42 entries at indexes 10 to 51.
            for (int i = 1; i <= 14; i++)
            {
                fieldString = $"{ResourceExtensions.GetLocalized("MNU_DetailPhoneName")}{i}({ResourceExtensions.GetLocalized("MNU_Type")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_DetailPhoneName")}{i}({ResourceExtensions.GetLocalized("MNU_TelephoneNumber")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_DetailPhoneName")}{i}({ResourceExtensions.GetLocalized("MNU_SpeedDial")})";
                list.Add(new CSVComboBoxItems(fieldString));
            }

            for (int i = 1; i <= 10; i++)
            {
                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Email")}{i}({ResourceExtensions.GetLocalized("MNU_Type")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Email")}{i}({ResourceExtensions.GetLocalized("MNU_Address")})";
                list.Add(new CSVComboBoxItems(fieldString));
            }

            for (int i = 1; i <= 10; i++)
            {
                fieldString = $"{ResourceExtensions.GetLocalized("MNU_DetailHomepageName")}{i}({ResourceExtensions.GetLocalized("MNU_Type")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_DetailHomepageName")}{i}({ResourceExtensions.GetLocalized("MNU_Address")})";
                list.Add(new CSVComboBoxItems(fieldString));
            }

            // Ten address slots with nine parts each add 90 entries, the largest block in the
            // list.
            for (int i = 1; i <= 10; i++)
            {
                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_OwnedHouse")}/{ResourceExtensions.GetLocalized("MNU_Office")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_Domestic")}/{ResourceExtensions.GetLocalized("MNU_Oversea")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_AddrPOBox")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_ExtendedAddress")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_AddrStreet")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_AddrLocality")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_AddrRegion")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_Country")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Address")}{i}({ResourceExtensions.GetLocalized("MNU_AddrZip")})";
                list.Add(new CSVComboBoxItems(fieldString));
            }

            fieldString = $"{ResourceExtensions.GetLocalized("MNU_Birthday")}({ResourceExtensions.GetLocalized("MNU_Date")})";
            list.Add(new CSVComboBoxItems(fieldString));

            fieldString = $"{ResourceExtensions.GetLocalized("MNU_Birthday")}({ResourceExtensions.GetLocalized("MNU_Solar")}/{ResourceExtensions.GetLocalized("MNU_Lunar")})";
            list.Add(new CSVComboBoxItems(fieldString));

            fieldString = $"{ResourceExtensions.GetLocalized("MNU_Anniversary")}({ResourceExtensions.GetLocalized("MNU_Date")})";
            list.Add(new CSVComboBoxItems(fieldString));

            fieldString = $"{ResourceExtensions.GetLocalized("MNU_Anniversary")}({ResourceExtensions.GetLocalized("MNU_Solar")}/{ResourceExtensions.GetLocalized("MNU_Lunar")})";
            list.Add(new CSVComboBoxItems(fieldString));

            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_BloodType")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Hobby")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_ImageFile")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Memo")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_VoiceRecognition")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_TwoPhoneMode")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_TitleName")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_NameSuffix")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_MiddleName")));

            fieldString = $"{ResourceExtensions.GetLocalized("MNU_ReadingName")}({ResourceExtensions.GetLocalized("MNU_MiddleName")})";
            list.Add(new CSVComboBoxItems(fieldString));

            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Spouse")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Children")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Department")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_AssistantName")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_AssistantTelephone")));

            // Each messenger slot adds a type entry followed by an entry holding only the name and
            // slot number.
            for (int i = 1; i <= 10; i++)
            {
                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Messenger")}{i}({ResourceExtensions.GetLocalized("MNU_Type")})";
                list.Add(new CSVComboBoxItems(fieldString));

                fieldString = $"{ResourceExtensions.GetLocalized("MNU_Messenger")}{i}";
                list.Add(new CSVComboBoxItems(fieldString));
            }

            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_GovernmentID")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_CustomerID")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Account")));
            list.Add(new CSVComboBoxItems(ResourceExtensions.GetLocalized("MNU_Manager")));


            // Entries before the default position are marked not selectable. For example, with
            // selectedIndex 3, entries 1 and 2 are disabled, while entry 0 and entries 3 onward
            // remain available.
            for (int i = 1; i < selectedIndex; i++)
            {
                list[i].IsSelectable = false;
            }

            return list;
        }

        /// <summary>
        /// Builds one setting per row in CSVItem order, so CSVHeaderIndex is the column's position;
        /// it returns an empty list if FillCSVField has not yet completed.
        /// </summary>
        public List<CSVMappingSetting> GetCSVMapSetting()
        {
            var list = new List<CSVMappingSetting>();

            for (int i = 0; i < CSVItem.Count; i++)
            {
                var data = CSVItem[i];

                var item = new CSVMappingSetting()
                {
                    CSVHeaderIndex = i,
                    CSVHeaderItem = data.CSVField,
                    SSPHeaderIndex = data.SelectedIndex,
                    SSPHeaderItem = data.SSPFields[data.SelectedIndex].StrItem
                };

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Only the first bytes of the file are checked: a file that begins with the UTF-8 preamble
        /// is treated as UTF-8, and any other file is read with code page 949.
        /// </summary>
        private Encoding GetTextFileEncoding(string filePath)
        {
            try
            {
                // The code page 949 encoding is created before the file is opened, so a failure to
                // get it falls into the catch block in the same way as a failure to read the file.
                Encoding convertedEncoding = Encoding.GetEncoding(949);

                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] utf8Bom = Encoding.UTF8.GetPreamble();

                    // Files shorter than the three-byte preamble cannot carry it, so they go
                    // straight to the code page 949 encoding; a two-byte file, for example, takes
                    // this branch.
                    if (stream.Length >= utf8Bom.Length)
                    {
                        byte[] fileBytes = new byte[utf8Bom.Length];
                        _ = stream.Read(fileBytes, 0, utf8Bom.Length);

                        return fileBytes.SequenceEqual(utf8Bom) ? Encoding.UTF8 : convertedEncoding;
                    }
                    else
                    {
                        return convertedEncoding;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error reading file: " + ex.Message);
            }

            // Reached only after an exception, such as a missing or locked file, because both
            // branches above return from inside the try block.
            return Encoding.Default;
        }
    }
}
