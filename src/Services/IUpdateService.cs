using System.Threading.Tasks;
using Translation.Models;

namespace Translation.Services
{
    /// <summary>
    /// Where the published versions and release notes come from.
    /// </summary>
    public interface IUpdateService
    {
        Task<UpdateInfo> GetUpdateInfoAsync();
    }
}
