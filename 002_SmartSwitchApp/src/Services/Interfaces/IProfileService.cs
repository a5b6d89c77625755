/*
 * Loads a profile and exposes device information as a settable JSON object.
 */
using Newtonsoft.Json.Linq;

using SmartSwitchApp.Core.IServices;

namespace SmartSwitchApp.Services.Interfaces;
public interface IProfileService : IDependencyInjection
{
    void LoadProfile();

    JObject DevInfo
    {
        get; set;
    }
}
