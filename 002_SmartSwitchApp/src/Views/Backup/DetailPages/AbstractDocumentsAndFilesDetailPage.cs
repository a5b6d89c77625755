/*
 * Abstract base page for the documents-and-files backup detail screen, tied to its view model
 * type.
 */
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Attributes.PageAttributes;
using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Utils;
using SmartSwitchApp.ViewModels.Backup.Detail;

namespace SmartSwitchApp.Views.Backup.DetailPages;

/// <summary>
/// Closes the generic base over this detail view model.
/// </summary>
public abstract class AbstractDocumentsAndFilesDetailPage : BindedPage<DocumentsAndFilesDetailPageViewModel>;
