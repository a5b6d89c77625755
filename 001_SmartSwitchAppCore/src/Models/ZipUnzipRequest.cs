/*
 * Kind of archive request: None 0, Zip 1, Unzip 2.
 */
namespace SmartSwitchApp.Core.Models
{
    public enum ZipUnzipRequest : int
    {
        None = 0,
        Zip,
        Unzip,
    }
}
