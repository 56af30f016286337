using Translation.Models;

namespace Translation.Data.Service.ServiceLayer.Interfaces
{
    /// <summary>
    /// The app's own store: change Data, then Save.
    /// </summary>
    public interface IDataService
    {
        AppData Data { get; }

        void Save();
    }
}
