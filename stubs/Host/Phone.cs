// The phone stand-in: does the platform's part for the app on a console. It gives Xamarin.Forms
// its platform services and one main thread (a queue), hands the app its outside services,
// starts the app, draws the shown page as text with a number on everything that can be touched,
// and carries out the user's commands. The tests start the app through this same class.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using TouchEffect;
using Translation;
using Translation.Services;
using Translation.Utils.Auth;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public class Phone : IPlatformServices
    {
        public const string Commands = "tap N, hold N, type N TEXT, date N YYYY-MM-DD, tab N, back, say LANG TEXT, wait S, clipboard, quit";

        private static readonly object AlertSubscriber = new object();
        private static readonly Dictionary<char, string> Icons = new Dictionary<char, string>
        {
            ['\uf067'] = "[+]", ['\uf068'] = "[-]", ['\uf00d'] = "[x]", ['\uf00c'] = "[ok]",
            ['\uf028'] = "[speaker]", ['\uf060'] = "[<-]", ['\uf050'] = "[>>]", ['\uf130'] = "[mic]", ['\uf0ec'] = "[<->]"
        };
        private static Phone current;

        /// <summary>
        /// Plays the part of a phone's UI thread loop, but work added here runs only while this
        /// class drains the queue: in Settle, in NextInput and in the wait command. It never runs
        /// on its own.
        /// </summary>
        private readonly BlockingCollection<Action> mainQueue = new BlockingCollection<Action>();
        private readonly Thread mainThread = Thread.CurrentThread;
        private readonly bool interactive;
        private readonly List<(Element Element, Action Tap)> touchables = new List<(Element, Action)>();
        private AlertArguments alert;
        private Page shownPage;

        static Phone()
        {
            // A phone's platform answers this message with a native dialog. Here the request is
            // only kept: Screen then lists just its buttons, and Answer completes it.
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, Page.AlertSignalName, (page, arguments) => current.alert = arguments);
        }

        /// <param name="dataDirectory">The app's data folder; its cache folder goes inside.</param>
        /// <param name="updateFile">The update information; update.json beside the host by default.</param>
        /// <param name="interactive">Whether a question waits for the user's next line.</param>
        public Phone(string dataDirectory, string updateFile = null, bool interactive = false)
        {
            current = this;
            this.interactive = interactive;
            FileSystem.AppDataDirectory = dataDirectory;
            FileSystem.CacheDirectory = Path.Combine(dataDirectory, "cache");
            // Continuations that resume on this thread's context are posted into the same queue,
            // so the app's code after an await also runs only when the queue is drained.
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
            Device.PlatformServices = this;
            Device.Info = new ScreenInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IAuthService>(new ConsoleSignIn(this));
            DependencyService.RegisterSingleton<ISpeechService>(Microphone);
            DependencyService.RegisterSingleton<ITranslationService>(new TaggingTranslator());
            DependencyService.RegisterSingleton<ITextToSpeechService>(new ConsoleSpeaker());
            DependencyService.RegisterSingleton<ISentimentService>(new NeutralSentiment());
            DependencyService.RegisterSingleton<IUpdateService>(new UpdateFile(updateFile ?? Path.Combine(AppContext.BaseDirectory, "update.json")));
            DependencyService.RegisterSingleton<IAudioDeviceService>(new BuiltInMicrophone());
            // PopupNavigation.Instance is static and outlives any one Phone, so emptying it here
            // keeps popups left by an earlier phone in the same process off the new screen.
            PopupNavigation.Instance.PopAllAsync();

            App = new App();
            Application.Current = App;
            App.SendStart();
            Settle();
        }

        public App App { get; }

        public Microphone Microphone { get; } = new Microphone();

        /// <summary>The user's lines, in order: commands, and answers to the app's questions.</summary>
        public BlockingCollection<string> Input { get; } = new BlockingCollection<string>();

        /// <summary>The page on top: the newest popup, else the main page's current page.</summary>
        public Page ShownPage
        {
            get
            {
                Page page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Application.Current.MainPage;
                while (page is IPageContainer<Page> container)
                    page = container.CurrentPage;
                return page;
            }
        }

        /// <summary>Carries out one command, then lets the app settle.</summary>
        public void Do(string command)
        {
            var words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var rest = words.Length > 2 ? words[2] : "";
            switch (words.FirstOrDefault())
            {
                case "tap":
                    Tap(Number(words[1]));
                    break;
                case "hold":
                    TouchEff.LongPress(touchables[Number(words[1])].Element);
                    break;
                case "type":
                    ((InputView)touchables[Number(words[1])].Element).Text = rest;
                    break;
                case "date":
                    ((DatePicker)touchables[Number(words[1])].Element).Date = DateTime.ParseExact(rest, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    break;
                case "tab":
                    var tabs = (TabbedPage)Application.Current.MainPage;
                    tabs.CurrentPage = tabs.Children[int.Parse(words[1]) - 1];
                    break;
                case "back":
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                        PopupNavigation.Instance.PopAsync();
                    else
                        Application.Current.MainPage.SendBackButtonPressed();
                    break;
                case "say":
                    Microphone.Hear(words[1], rest);
                    break;
                case "wait":
                    var end = DateTime.UtcNow.AddSeconds(double.Parse(words[1], CultureInfo.InvariantCulture));
                    while (DateTime.UtcNow < end)
                    {
                        if (mainQueue.TryTake(out var action, 10))
                            action();
                    }
                    break;
                case "clipboard":
                    Console.WriteLine($"[clipboard] {Clipboard.GetTextAsync().Result}");
                    break;
                default:
                    Console.WriteLine($"Commands: {Commands}");
                    break;
            }
            Settle();
        }

        /// <summary>The next line of the user, running the main thread's work while it waits; null at the end of input.</summary>
        public string NextInput()
        {
            while (true)
            {
                if (mainQueue.TryTake(out var action))
                    action();
                else if (Input.TryTake(out var line, 10))
                    return line;
                else if (Input.IsCompleted)
                    return null;
            }
        }

        /// <summary>Asks the user a question on the console; without a user (tests), a line given beforehand or null.</summary>
        public string ReadLine(string prompt)
        {
            Console.Write(prompt);
            if (!interactive)
                return Input.TryTake(out var given) ? given : null;
            try
            {
                return Input.Take();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>The shown page as text; everything that can be touched has a number.</summary>
        public string Screen()
        {
            touchables.Clear();
            var text = new StringBuilder();
            if (alert != null)
            {
                var answered = alert;
                text.AppendLine($"=== {answered.Title} ===").AppendLine(answered.Message);
                if (answered.Accept != null)
                    AddTouchable(text, null, answered.Accept, () => Answer(answered, true));
                AddTouchable(text, null, answered.Cancel, () => Answer(answered, false));
                return text.ToString();
            }
            if (Application.Current.MainPage is TabbedPage tabs && PopupNavigation.Instance.PopupStack.Count == 0)
                text.AppendLine("Tabs: " + string.Join("  ", tabs.Children.Select((tab, i) => tab == tabs.CurrentPage ? $"<{i + 1} {tab.Title}>" : $"{i + 1} {tab.Title}")));
            var page = ShownPage;
            text.AppendLine($"=== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} ===");
            Render(page, text);
            return text.ToString();
        }

        private void Answer(AlertArguments answered, bool accepted)
        {
            alert = null;
            answered.SetResult(accepted);
        }

        private int Number(string word)
        {
            var number = int.Parse(word);
            if (number < 1 || number > touchables.Count)
                throw new ArgumentException($"nothing has the number {number}");
            return number - 1;
        }

        private void Tap(int index)
        {
            var (element, tap) = touchables[index];
            if (tap != null)
                tap();
            else if (element is Switch toggle)
                toggle.IsToggled = !toggle.IsToggled;
            else if (element is CheckBox box)
                box.IsChecked = !box.IsChecked;
            else if (!TouchEff.Touch(element) && element is View view)
            {
                foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    gesture.SendTapped(view);
            }
        }

        private void AddTouchable(StringBuilder text, Element element, string label, Action tap = null)
        {
            touchables.Add((element, tap));
            text.AppendLine($"[{touchables.Count}] {label}");
        }

        private static bool IsTouchable(Element element) =>
            TouchEff.GetCommand(element) != null || TouchEff.GetLongPressCommand(element) != null
            || element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        private void Render(Element element, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            if (IsTouchable(element))
            {
                AddTouchable(text, element, string.Join(" ", Texts(element)));
                return;
            }
            switch (element)
            {
                case Label label:
                    var words = LabelText(label);
                    if (words.Length > 0)
                        text.AppendLine(words);
                    return;
                case Entry entry:
                    AddTouchable(text, entry, $"entry: {entry.Text} ({entry.Placeholder})");
                    return;
                case Switch toggle:
                    AddTouchable(text, toggle, $"switch: {(toggle.IsToggled ? "on" : "off")}");
                    return;
                case CheckBox box:
                    AddTouchable(text, box, box.IsChecked ? "[x]" : "[ ]");
                    return;
                case DatePicker picker:
                    AddTouchable(text, picker, $"date: {picker.Date:yyyy-MM-dd} ({picker.MinimumDate:yyyy-MM-dd} to {picker.MaximumDate:yyyy-MM-dd})");
                    return;
                case Image image:
                    if (image.Source is FileImageSource file && !string.IsNullOrEmpty(file.File))
                        text.AppendLine($"<{file.File}>");
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        text.AppendLine("(busy...)");
                    return;
                case WebView web:
                    text.AppendLine("[web page] " + PageText(web.Source));
                    return;
                case ListView list:
                    var firstRow = RenderRows(list, list.ItemsSource, list.ItemTemplate, (item, row, index) => list.NotifyRowTapped(index, (Cell)row), text);
                    var firstLabel = firstRow == null ? null : FirstLabel(firstRow);
                    if (firstLabel != null)
                        text.AppendLine($"(text size {firstLabel.FontSize})");
                    return;
                case CarouselView carousel:
                    var slides = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    if (carousel.Position >= 0 && carousel.Position < slides.Count)
                        RenderRows(carousel, new[] { slides[carousel.Position] }, carousel.ItemTemplate, null, text);
                    text.AppendLine($"(slide {carousel.Position + 1} of {slides.Count})");
                    return;
                case SelectableItemsView items:
                    RenderRows(items, items.ItemsSource, items.ItemTemplate, (item, row, index) => items.SelectedItem = item, text);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Render(child, text);
        }

        /// <summary>Builds each item's row from the list's template; a row with nothing touchable inside is touched whole.</summary>
        private Element RenderRows(Element list, IEnumerable items, DataTemplate template, Action<object, Element, int> tap, StringBuilder text)
        {
            Element first = null;
            var index = 0;
            foreach (var item in items ?? new object[0])
            {
                var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template;
                var row = (Element)chosen.CreateContent();
                row.BindingContext = item;
                row.Parent = list;
                first = first ?? row;
                var before = touchables.Count;
                var rowText = new StringBuilder();
                Render(row, rowText);
                var at = index++;
                var selected = list is SelectableItemsView selectable && Equals(selectable.SelectedItem, item) ? "(selected) " : "";
                if (touchables.Count == before && tap != null)
                    AddTouchable(text, row, selected + string.Join(" | ", rowText.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)), () => tap(item, row, at));
                else
                    text.Append(rowText);
            }
            return first;
        }

        private static Label FirstLabel(Element element) =>
            element as Label ?? ((IElementController)element).LogicalChildren.Select(FirstLabel).FirstOrDefault(label => label != null);

        private static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return Enumerable.Empty<string>();
            if (element is Label label)
                return new[] { LabelText(label) }.Where(t => t.Length > 0);
            if (element is Image image && image.Source is FileImageSource file)
                return new[] { $"<{file.File}>" };
            return ((IElementController)element).LogicalChildren.SelectMany(Texts);
        }

        private static string LabelText(Label label)
        {
            var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text ?? "";
            text = Regex.Replace(text, "[\uE000-\uF8FF]", m => Icons.TryGetValue(m.Value[0], out var icon) ? icon : "");
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        private static string PageText(WebViewSource source)
        {
            if (!(source is HtmlWebViewSource html))
                return (source as UrlWebViewSource)?.Url ?? "";
            var body = Regex.Replace(html.Html ?? "", "<script.*?</script>", " ", RegexOptions.Singleline);
            return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(body, "<[^>]+>", " "), @"\s+", " ").Trim());
        }

        /// <summary>Runs the main thread's work until it stays idle, then shows the page on top.</summary>
        private void Settle()
        {
            // The app counts as settled after three empty passes in a row, about 15 ms apart, and
            // anything run in between resets the count. Work queued after that, such as a timer's,
            // waits for the next drain.
            for (var idle = 0; idle < 3;)
            {
                if (RunPending())
                    idle = 0;
                else
                {
                    idle++;
                    Thread.Sleep(15);
                }
            }
            var page = ShownPage;
            if (page != shownPage)
            {
                shownPage?.SendDisappearing();
                shownPage = page;
                EnablePlatform(Application.Current.MainPage);
                EnablePlatform(page);
                ScrollCarousels(page);
                page.SendAppearing();
                RunPending();
            }
        }

        /// <summary>A carousel's ScrollTo moves its Position once the scroll is done, as a phone's animation does.</summary>
        private void ScrollCarousels(Element element)
        {
            if (element is CarouselView carousel)
                carousel.ScrollToRequested += (sender, e) => mainQueue.Add(() => carousel.Position = e.Index);
            foreach (var child in ((IElementController)element).LogicalChildren)
                ScrollCarousels(child);
        }

        private bool RunPending()
        {
            var ran = false;
            while (mainQueue.TryTake(out var action))
            {
                action();
                ran = true;
            }
            return ran;
        }

        /// <summary>What a platform renderer does for a page it shows; until then Xamarin.Forms holds back alerts.</summary>
        private static void EnablePlatform(Page page) => ((IVisualElementController)page).IsPlatformEnabled = true;

        // Xamarin.Forms platform services.
        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;
        /// <summary>
        /// Device.RuntimePlatform reads this value, so it equals neither Device.iOS nor
        /// Device.Android, and no branch for those platforms is taken.
        /// </summary>
        public string RuntimePlatform => "Console";
        /// <summary>
        /// Always light, where a phone reports the theme the user chose.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => mainQueue.Add(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => mainQueue.Add(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker() => new FrameTicker(this);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Fixed sizes instead of the platform's per-device ones; any named size not listed,
        /// Default included, gives 14.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size == NamedSize.Large ? 22 : size == NamedSize.Medium ? 17 : size == NamedSize.Small ? 12 : size == NamedSize.Micro ? 10 : 14;

        /// <summary>
        /// Color.Default for every name, where a platform looks up its own named colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// A null stream with nothing fetched, where a platform downloads the URI's content.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);
        /// <summary>
        /// Throws, where a platform hands out the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        /// <summary>
        /// Only prints the link, where a phone opens it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[opens link] {uri}");
        /// <summary>
        /// Ends the whole process with exit code 0, a test run included, not just the app.
        /// </summary>
        public void QuitApplication() => Environment.Exit(0);
        /// <summary>
        /// Every native view measures 100 by 20 whatever its content and constraints, where a
        /// platform measures the real control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        private class MainThreadContext : SynchronizationContext
        {
            private readonly Phone phone;

            public MainThreadContext(Phone phone)
            {
                this.phone = phone;
            }

            public override void Post(SendOrPostCallback d, object state) => phone.mainQueue.Add(() => d(state));
        }

        /// <summary>Animation frames, sixty a second, on the main thread.</summary>
        private class FrameTicker : Ticker
        {
            private readonly Phone phone;
            private Timer timer;

            public FrameTicker(Phone phone)
            {
                this.phone = phone;
            }

            protected override void EnableTimer() =>
                timer = new Timer(_ => phone.mainQueue.Add(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }

        private class ScreenInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        private class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary, where a platform supplies its system styles, so styles named by
            /// Device.Styles find nothing here.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
