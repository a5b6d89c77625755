/*
 * Reads DeviceInfo.json from the roaming AppData profile folder into DevInfo as a JObject. Any
 * read or parse failure is logged and leaves DevInfo unchanged, which stays null if no load has
 * ever succeeded.
 */
using Newtonsoft.Json.Linq;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils.Logger;
using SmartSwitchApp.Services.Interfaces;

namespace SmartSwitchApp.Services
{
    public class ProfileService : IProfileService, IDependencyInjection
    {
        readonly string _profilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso\\Smart Switch PC\\Profile\\DeviceInfo.json");
        public JObject DevInfo { get; set; }

        public ProfileService()
        {
        }

        public void LoadProfile()
        {
            try
            {
                string jsonContent = File.ReadAllText(_profilePath);
                DevInfo = JObject.Parse(jsonContent);
            }
            catch (Exception e)
            {
                Logger.Instance.WriteErrorLog(e);
            }
        }
    }
}
