using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Imaging;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Views.Dialogs.Restore;
using Windows.Media.Core;
using Windows.UI;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Restore.Dialogs;
/// <summary>
/// Fills the texts and QR image of the restore alert for one popup type; call SetTypePopup before
/// the dialog is shown.
/// </summary>
public class RestoreQRAlertViewModel : ObservableObject
{
    private string _descriptionLine1;
    private string _descriptionLine2;
    private bool _qrCodeVisibility;
    private string _qrPath;
    public RestoreQRAlertViewModel() { }

    public void SetTypePopup(AlertPopupType type)
    {
        switch (type)
        {
            case AlertPopupType.LineAlert: {
                    string lineString = GetLocalized("MNU_LINE");
                    // The trailing space joins the two localized sentences into one paragraph.
                    DescriptionLine1 = string.Format(GetLocalized("MSG_LineIOSRestoration6"), lineString) + " ";
                    DescriptionLine1 += string.Format(GetLocalized("MSG_LineIOSRestoration1"), lineString);

                    // The steps are numbered here rather than in the resources, so each step
                    // string carries no number of its own.
                    DescriptionLine2 = string.Format("1. {0}\n2. {1}\n3. {2}\n4. {3}",
                        string.Format(GetLocalized("MSG_LineIOSRestoration2"), lineString),
                        GetLocalized("MNU_Close_SmartSwitch"), 
                        GetLocalized("MSG_LineIOSRestoration3"),
                        GetLocalized("MSG_LineIOSRestoration4"));
                    QrPath = "ms-appx:///Assets/Images/Restore/LineQR.png";
                    QRCodeVisibility = true;
                }
                break;
            case AlertPopupType.WhatsappAlert: {
                    string whatsappString = GetLocalized("MNU_WhatsApp");
                    // Here a newline, not a space, puts the second sentence on its own line.
                    DescriptionLine1 = string.Format(GetLocalized("MSG_WhatsappIOSRestorePopup7"), whatsappString) + "\n";
                    DescriptionLine1 += string.Format(GetLocalized("MSG_WhatsappIOSRestorePopup2"), GetLocalized("MNU_SmartSwitch"));
                    DescriptionLine2 = string.Format("1. {0} {1}\n2. {2}\n3. {3}",
                        string.Format(GetLocalized("MSG_WhatsappIOSRestorePopup3"), whatsappString),
                        string.Format(GetLocalized("MSG_WhatsappIOSRestorePopup8"), whatsappString),
                        string.Format(GetLocalized("MSG_WhatsappIOSRestorePopup4"), GetLocalized("MSG_iTunes")),
                        string.Format(GetLocalized("MSG_WhatsappIOSRestorePopup5"), GetLocalized("MNU_SmartSwitch")));
                    QrPath = "ms-appx:///Assets/Images/Restore/qr_ss_whatsapp_consumer.png";
                    QRCodeVisibility = true;
                }
                break;
            // Default clears both texts and hides the QR code; the path is still set so the image
            // source is never left empty.
            case AlertPopupType.Default: {
                    DescriptionLine1 = "";
                    DescriptionLine2 = "";
                    QrPath = "ms-appx:///Assets/Images/Restore/qr_ss_whatsapp_consumer.png"; 
                    QRCodeVisibility = false;
                    break;
                }
        }
    }

    #region Public Propeties
    public string DescriptionLine1 { get => _descriptionLine1; set => SetProperty(ref _descriptionLine1, value); }

    public string DescriptionLine2 { get => _descriptionLine2; set => SetProperty(ref _descriptionLine2, value); }

    public bool QRCodeVisibility { get => _qrCodeVisibility; set => SetProperty(ref _qrCodeVisibility, value); }

    public string QrPath { get => _qrPath; set => SetProperty(ref _qrPath, value); }
    #endregion
}
