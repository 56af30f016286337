/*
 * Reads the whole AppData from one JSON file once, when constructed, and writes the whole object
 * back on each Save. Callers change Data in place and then call Save.
 */
using System.IO;
using Newtonsoft.Json;
using Translation.Data.Service.ServiceLayer.Interfaces;
using Translation.Models;
using Xamarin.Essentials;

namespace Translation.Data.Service.ServiceLayer.Data
{
    /// <summary>
    /// Keeps AppData in one JSON file in the app's data folder.
    /// </summary>
    public class DataService : IDataService
    {
        private readonly string path = Path.Combine(FileSystem.AppDataDirectory, "appdata.json");

        public DataService()
        {
            // With no file yet, a fresh AppData with its defaults is used, and nothing is written
            // until the first Save.
            Data = File.Exists(path) ? JsonConvert.DeserializeObject<AppData>(File.ReadAllText(path)) : new AppData();
        }

        public AppData Data { get; }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }
}
