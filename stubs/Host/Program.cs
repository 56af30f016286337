// Starts the app on the console phone: dotnet run --project stubs/Host [-- DATA_FOLDER]
using System;
using System.IO;
using System.Threading;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var dataDirectory = args.Length > 0
                ? args[0]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TranslationPhone");
            var phone = new Phone(dataDirectory, interactive: true);
            // A phone's input comes from its own event loop; here a background thread queues
            // console lines, so NextInput can keep running queued app work while it waits.
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    phone.Input.Add(line);
                phone.Input.CompleteAdding();
            }) { IsBackground = true }.Start();

            Console.WriteLine($"Commands: {Phone.Commands}");
            while (true)
            {
                Console.WriteLine(phone.Screen());
                Console.Write("> ");
                var line = phone.NextInput();
                if (line == null || line.Trim() == "quit")
                    break;
                if (line.Trim().Length == 0)
                    continue;
                try
                {
                    phone.Do(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"error: {e.Message}");
                }
            }
        }
    }
}
