using System.Threading.Tasks;
using Translation.Models;

namespace Translation.Utils.Auth
{
    /// <summary>
    /// Sign-in, and the token the reading service needs.
    /// </summary>
    public interface IAuthService
    {
        /// <summary>The signed-in account, or null when the user cancelled.</summary>
        Task<Account> SignInAsync();

        Task SignOutAsync();

        Task<string> GetImmersiveReaderTokenAsync();
    }
}
