// Stand-in for Xamarin.Essentials on the console phone (the package's netstandard build throws
// off a phone): the members the app calls. The clipboard is kept in memory; what would leave the
// app (share sheet, browser, mail) is printed on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        private static string text;

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(text);
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"[opens link] {uri}");
            return Task.CompletedTask;
        }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"[composes e-mail] to {string.Join(", ", message.To)}: {message.Subject}");
            Console.WriteLine(message.Body);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"[shares text] {request.Title}");
            Console.WriteLine(request.Text);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"[shares file] {request.Title}: {request.File.FullPath}");
            return Task.CompletedTask;
        }
    }

    public class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Text { get; set; }
    }

    public class ShareFileRequest : ShareRequestBase
    {
        public ShareFile File { get; set; }
    }

    public class FileBase
    {
        public FileBase(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath)
        {
        }
    }

    public static class AppInfo
    {
        /// <summary>
        /// Name and version come from the assembly of the running Application subclass, unlike
        /// Xamarin.Essentials, which reads them from the platform's app package.
        /// </summary>
        private static System.Reflection.AssemblyName App => Xamarin.Forms.Application.Current.GetType().Assembly.GetName();

        public static string Name => App.Name;

        public static string VersionString => App.Version.ToString(3);
    }

    /// <summary>The phone sets both folders when it starts; each test run gives its own.</summary>
    public static class FileSystem
    {
        public static string AppDataDirectory { get; set; }

        public static string CacheDirectory { get; set; }
    }
}
