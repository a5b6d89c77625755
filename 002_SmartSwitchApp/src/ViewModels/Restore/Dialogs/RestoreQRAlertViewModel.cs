/*
 * Holds the text and QR image for a restore alert dialog. SetTypePopup fills both description
 * lines, the image path and the QR visibility from the alert type, and each property raises change
 * notifications for the dialog's bindings. Types not handled by the switch leave every value as it
 * was.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Imaging;
using SmartSwitchApp.Core.Models;
using Windows.Media.Core;
using Windows.UI;
using static SmartSwitchApp.Helpers.ResourceExtensions;

namespace SmartSwitchApp.ViewModels.Restore.Dialogs;
public class RestoreQRAlertViewModel : ObservableObject
{
    private string _descriptionLine1;
    private string _descriptionLine2;
    private bool _qrCodeVisibility;
    private string _qrPath;
    public RestoreQRAlertViewModel() { }

    /// <summary>
    /// Each handled case sets all four properties, so the dialog never shows text left over from an
    /// earlier alert type.
    /// </summary>
    public void SetTypePopup(AlertPopupType type)
    {
        switch (type)
        {
            case AlertPopupType.Alert_NoData_Line: {
                    string lineString = "MNU_LINE".GetLocalized();
                    // The localized app name is passed into both messages, and a space joins the
                    // two sentences on one line.
                    DescriptionLine1 = string.Format("MSG_LineIOSRestoration6".GetLocalized(), lineString) + " ";
                    DescriptionLine1 += string.Format("MSG_LineIOSRestoration1".GetLocalized(), lineString);

                    // Builds a numbered four-step list, one step per line. Only the first step
                    // takes the app name as an argument.
                    DescriptionLine2 = string.Format("1. {0}\n2. {1}\n3. {2}\n4. {3}",
                        string.Format("MSG_LineIOSRestoration2".GetLocalized(), lineString),
                        "MNU_Close_SmartSwitch".GetLocalized(), 
                        "MSG_LineIOSRestoration3".GetLocalized(),
                        "MSG_LineIOSRestoration4".GetLocalized());
                    // Packaged-asset URI of the QR image that this alert type shows.
                    QrPath = "ms-appx:///Assets/Images/Restore/LineQR.png";
                    QRCodeVisibility = true;
                }
                break;
            case AlertPopupType.Alert_NoData_WhatsApp: {
                    string whatsappString = "MNU_WhatsApp".GetLocalized();
                    // Here a newline separates the two sentences, so they appear on separate lines
                    // instead of being joined by a space.
                    DescriptionLine1 = string.Format("MSG_WhatsappIOSRestorePopup7".GetLocalized(), whatsappString) + "\n";
                    DescriptionLine1 += string.Format("MSG_WhatsappIOSRestorePopup2".GetLocalized(), "MNU_SmartSwitch".GetLocalized());
                    // A three-step list whose first step joins two formatted messages with a
                    // space.
                    DescriptionLine2 = string.Format("1. {0} {1}\n2. {2}\n3. {3}",
                        string.Format("MSG_WhatsappIOSRestorePopup3".GetLocalized(), whatsappString),
                        string.Format("MSG_WhatsappIOSRestorePopup8".GetLocalized(), whatsappString),
                        string.Format("MSG_WhatsappIOSRestorePopup4".GetLocalized(), "MSG_iTunes".GetLocalized()),
                        string.Format("MSG_WhatsappIOSRestorePopup5".GetLocalized(), "MNU_SmartSwitch".GetLocalized()));
                    QrPath = "ms-appx:///Assets/Images/Restore/qr_ss_whatsapp_consumer.png";
                    QRCodeVisibility = true;
                }
                break;
            // Alert_None clears both texts and hides the QR code; the path is still set so the
            // image source is never left empty.
            case AlertPopupType.Alert_None: {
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
