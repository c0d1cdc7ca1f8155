// Stands in for Android around the app and for the phone's screen and touch. Start does what Android does when the
// launcher icon is tapped and the app has no process: a new process (what an earlier Start left in this one is
// forgotten), its main looper, MainApplication created and its OnCreate, then the launcher activity MainActivity
// created and its OnCreate. Then it is the screen: it runs the main thread's queue (Pump) and does the part of the
// platform's renderers that the app sees (pages appear and disappear, list rows appear, a focused picker opens its
// list, an element's effects attach to a plain native view); Screen() is what the screen shows, as text: the
// notifications shown, the activities started and addresses opened since Start, then the top layer first (an open
// picker or dialog, popups, the modal or main page); Tap, Type and Back act on the top layer, Gps hands the GPS a fix, Push
// a message from Firebase, Home and Open send the app to the background and back, Wait lets time pass. The thread
// that calls Start is the app's main thread: the rest is called on it too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Rg.Plugins.Popup.Services;
using Sharpnado.Presentation.Forms.Effects;
using Sharpnado.Presentation.Forms.RenderedViews;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using zalletro.Droid;
using zalletro.Services;
using Segments = SegmentedControl.FormsPlugin.Abstractions.SegmentedControl;

namespace AndroidHost
{
    public sealed class Phone
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(300);

        readonly List<Page> shown = new List<Page>();
        readonly ConditionalWeakTable<object, object> rendered = new ConditionalWeakTable<object, object>();
        readonly ConditionalWeakTable<HorizontalListView, Dictionary<object, View>> itemViews = new ConditionalWeakTable<HorizontalListView, Dictionary<object, View>>();
        readonly Dictionary<PromptArguments, string> promptTexts = new Dictionary<PromptArguments, string>();
        readonly string storage;
        Looper looper;
        Picker openPicker;
        int activitiesBefore, urisBefore;

        /// <summary>storage: the folder the phone keeps the app's data in; by default one of this process's own.</summary>
        public Phone(string storage = null)
        {
            this.storage = storage ?? Path.Combine(Path.GetTempPath(), "zalletro-phone-" + System.Environment.ProcessId);
        }

        /// <summary>What crashed the app on the main thread (Android would close it), oldest first.</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();

        public MainActivity Activity { get; private set; }

        public Application App => Application.Current;

        /// <summary>Starts the app against the WFAD server at apiUrl (else WFAD_API_URL, else http://127.0.0.1:5080/api/);
        /// unless keepData, the app's data (SQLite file, shared preferences, granted permissions, notifications) is
        /// cleared first, as for a new install.</summary>
        public void Start(string apiUrl = null, bool keepData = false)
        {
            apiUrl = apiUrl ?? System.Environment.GetEnvironmentVariable("WFAD_API_URL");
            MelveTia.Constants.WfadRestUrlBase = MelveTia.Constants.WfadRestUrlAltBase = string.IsNullOrEmpty(apiUrl) ? "http://127.0.0.1:5080/api/" : apiUrl;
            // Android gives each app a private folder: Environment's Personal and MyDocuments folders are there.
            System.Environment.SetEnvironmentVariable("HOME", storage);
            Directory.CreateDirectory(Path.Combine(storage, "Documents"));
            NewProcess(keepData);
            (activitiesBefore, urisBefore) = (Context.StartedActivities.Count, Forms.OpenedUris.Count);
            Looper.PrepareMainLooper();
            looper = Looper.MainLooper;
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            Activity = new MainActivity();
            typeof(Android.App.Activity).GetMethod("OnCreate", Hidden).Invoke(Activity, BindingFlags.DoNotWrapExceptions, null, new object[] { null }, null);
            Pump();
        }

        void NewProcess(bool keepData)
        {
            shown.Clear();
            promptTexts.Clear();
            openPicker = null;
            Crashes.Clear();
            // The last app's threads would go on in this process: its TimerService loop would publish its ticks to the new
            // app, and work in flight (a call to the server) would write into the new app's database. They stand for
            // threads of the old process, so the timer is silenced and the old database service goes on with a copy of its
            // file.
            var implementations = (IDictionary)typeof(DependencyService).GetField("DependencyImplementations", Hidden).GetValue(null);
            foreach (var data in implementations.Values)
            {
                var instance = data?.GetType().GetProperty("GlobalInstance").GetValue(data);
                if (instance is ITimerService)
                    instance.GetType().GetField("_messenger", Hidden).SetValue(instance, null);
                else if (instance is IWFADSQLiteConnectionService oldDatabase)
                {
                    var file = instance.GetType().GetField("dbPath", Hidden);
                    var locked = Monitor.TryEnter(oldDatabase.GetLock(), 1000);
                    if (File.Exists((string)file.GetValue(instance)))
                        File.Copy((string)file.GetValue(instance), Path.Combine(storage, "old-process.sql"), true);
                    file.SetValue(instance, Path.Combine(storage, "old-process.sql"));
                    if (locked)
                        Monitor.Exit(oldDatabase.GetLock());
                }
            }
            implementations.Clear();
            ((IList)typeof(DependencyService).GetField("DependencyTypes", Hidden).GetValue(null)).Clear();
            typeof(DependencyService).GetField("s_initialized", Hidden).SetValue(null, false);
            typeof(MessagingCenter).GetMethod("ClearSubscribers", Hidden).Invoke(null, null);
            Application.ClearCurrent();
            ((IList)PopupNavigation.Instance.GetType().GetField("_popupStack", Hidden).GetValue(PopupNavigation.Instance)).Clear();
            // The app's own statics as a new process has them: semaphores free; no current instance, pending request or
            // object of the app (weak references, task sources, the app's types); flags down; WfadClient's user empty.
            var app = new[] { typeof(zalletro.App), typeof(MainActivity), typeof(MelveTia.WfadClient) }.Select(t => t.Assembly).ToList();
            foreach (var field in app.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                var type = field.FieldType;
                if (type == typeof(SemaphoreSlim))
                    field.SetValue(null, new SemaphoreSlim(1, 1));
                else if (type == typeof(bool))
                    field.SetValue(null, false);
                else if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(WeakReference<>) || type.GetGenericTypeDefinition() == typeof(TaskCompletionSource<>))
                    || new[] { type }.Concat(type.GenericTypeArguments).Any(t => app.Contains(t.Assembly)))
                    field.SetValue(null, null);
            }
            typeof(MelveTia.WfadClient).GetField("mCurrentUser", Hidden).SetValue(null, new MelveTia.apiUsers());
            // The system services forget what the old process registered with them (location listeners, ...).
            var services = (IDictionary)typeof(Context).GetField("services", Hidden).GetValue(null);
            foreach (var name in services.Keys.Cast<object>().ToList())
                services[name] = Activator.CreateInstance(services[name].GetType(), true);
            if (keepData)
                return;
            ((IDictionary)typeof(Context).GetField("preferences", Hidden).GetValue(null)).Clear();
            ((ICollection<string>)typeof(Context).GetField("granted", Hidden).GetValue(null)).Clear();
            ((IList)typeof(Android.App.NotificationManager).GetField("posted", Hidden).GetValue(null)).Clear();
            var database = (IWFADSQLiteConnectionService)Activator.CreateInstance(typeof(zalletro.App).Assembly.GetType("zalletro.Services.WFADSQLiteConnectionService"), true);
            string path;
            using (var connection = database.Create())
                path = connection.DatabasePath;
            File.Delete(path);
            File.Delete(path + "-journal");
        }

        /// <summary>Runs the main thread's queue until it stays empty for a moment (work done on the thread pool, such
        /// as a call to the server, comes back through it), for 10 seconds at most.</summary>
        public void Pump()
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            do
                RunQueue();
            while (DateTime.UtcNow < end && looper.WaitForWork(Settle));
        }

        /// <summary>Lets the time pass, running the main thread's queue meanwhile.</summary>
        public void Wait(double seconds) => WaitFor(() => false, seconds);

        /// <summary>Runs the main thread's queue until the condition holds (true) or the time is up (false).</summary>
        public bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                RunQueue();
                if (condition())
                    return true;
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                looper.WaitForWork(left < Settle ? left : Settle);
            }
        }

        /// <summary>Waits until the screen shows the text (any case).</summary>
        public bool WaitFor(string text, double seconds = 10) =>
            WaitFor(() => Screen().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0, seconds);

        void RunQueue()
        {
            while (true)
            {
                try
                {
                    looper.RunQueued();
                    if (!Render())
                        return;
                }
                catch (Exception e)
                {
                    Crashes.Add(e);
                    Console.Error.WriteLine("crash: " + e);
                }
            }
        }

        /// <summary>The renderers' part: the pages now on screen appear and those gone disappear; pickers open their list
        /// when focused; list rows appear; effects attach. True if anything was done.</summary>
        bool Render()
        {
            var now = new List<Page>();
            for (var page = Root(); page != null;)
            {
                now.Add(page);
                if (page is FlyoutPage flyout)
                {
                    now.Add(flyout.Flyout);
                    page = flyout.Detail;
                }
                else
                    page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            var gone = shown.Except(now).Reverse().ToList();
            var come = now.Except(shown).ToList();
            shown.Clear();
            shown.AddRange(now);
            foreach (var page in gone)
                page.SendDisappearing();
            foreach (var page in come)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            var done = gone.Count + come.Count > 0;
            foreach (var page in PopupNavigation.Instance.PopupStack.Concat(now))
            {
                page.IsPlatformEnabled = true;
                foreach (var element in Descendants(page))
                {
                    if (element is VisualElement carrier && carrier.Effects.Count > 0 && ((IElementController)carrier).EffectControlProvider == null)
                        NativeView.Attach(carrier, Activity);
                    // A list that recycles its cells makes new ones each time it is asked: a row is its item there.
                    var key = element.Parent is ListView recycling && recycling.CachingStrategy != ListViewCachingStrategy.RetainElement ? element.BindingContext ?? element : element;
                    if (!(element is Picker || element is Cell && element.Parent is ListView) || rendered.TryGetValue(key, out _))
                        continue;
                    rendered.Add(key, null);
                    if (element is Picker picker)
                        picker.FocusChangeRequested += (sender, e) =>
                        {
                            if (e.Focus)
                                openPicker = picker;
                            e.Result = true;
                        };
                    else
                    {
                        var cell = (Cell)element;
                        cell.SendAppearing();
                        ((ListView)cell.Parent).SendCellAppearing(cell);
                        done = true;
                    }
                }
            }
            return done;
        }

        /// <summary>Stands in for an element's renderer where its effects are concerned: a plain native view that draws
        /// nothing. As a renderer does, it becomes the element's effect control provider, so the platform effects attach
        /// to it (before it is laid out), and is then laid out at the element's size (the screen's where it has none).</summary>
        sealed class NativeView : Android.Widget.FrameLayout, IEffectControlProvider
        {
            NativeView(Context context) : base(context)
            {
            }

            public static void Attach(VisualElement element, Context context)
            {
                var view = new NativeView(context);
                ((IElementController)element).EffectControlProvider = view;
                var screen = context.Resources.DisplayMetrics;
                view.Layout(0, 0, element.Width > 0 ? (int)(element.Width * screen.Density) : screen.WidthPixels, element.Height > 0 ? (int)(element.Height * screen.Density) : screen.HeightPixels);
            }

            public void RegisterEffect(Effect effect) => (effect as PlatformEffect)?.SetContainer(this);
        }

        Page Root() => App?.NavigationProxy.ModalStack.LastOrDefault() ?? App?.MainPage;

        IEnumerable<Element> Descendants(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in Children(element).ToList())
                if (!(child is Page))
                    foreach (var descendant in Descendants(child))
                        yield return descendant;
        }

        IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ListView list:
                    return ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                case HorizontalListView list:
                    return ItemViews(list);
                case ViewCell cell:
                    return cell.View == null ? new Element[0] : new Element[] { cell.View };
                default:
                    return ((IElementController)element).LogicalChildren;
            }
        }

        /// <summary>The views of a horizontal list's items, made from its item template as its native list does.</summary>
        List<Element> ItemViews(HorizontalListView list)
        {
            var views = itemViews.GetOrCreateValue(list);
            var result = new List<Element>();
            foreach (var item in list.ItemsSource?.Cast<object>().Where(i => i != null).ToList() ?? new List<object>())
            {
                if (!views.TryGetValue(item, out var view))
                {
                    var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
                    var content = template.CreateContent();
                    views[item] = view = content as View ?? ((ViewCell)content).View;
                    // As the native list's view holder does, a template's cell is bound to the item too: its own bindings run.
                    if (content is ViewCell cell)
                        cell.BindingContext = item;
                    view.BindingContext = item;
                    view.Parent = list;
                }
                result.Add(view);
            }
            return result;
        }

        sealed class Item
        {
            public string Line;
            public string Name;
            public string Label;
            public bool IsLabel;
            public Action Tap;
            public Action<string> Type;
        }

        sealed class Layer
        {
            public string Title;
            public List<Item> Items = new List<Item>();
        }

        /// <summary>What the screen shows, as text: the top layer first.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            foreach (var shown in Android.App.NotificationManager.Posted)
                text.AppendLine("notification " + shown.Notification.ContentTitle + ": " + shown.Notification.ContentText);
            foreach (var intent in Context.StartedActivities.Skip(activitiesBefore))
                text.AppendLine("activity " + Describe(intent));
            foreach (var uri in Forms.OpenedUris.Skip(urisBefore))
                text.AppendLine("opened " + uri);
            foreach (var layer in Layers())
            {
                text.AppendLine("== " + layer.Title + " ==");
                foreach (var item in layer.Items.Where(i => i.Line != null))
                    text.AppendLine(item.Line);
            }
            return text.ToString();
        }

        /// <summary>An intent as a line: its action, type and what it carries (a uri, a stream; for a chooser, its intent).</summary>
        static string Describe(Intent intent)
        {
            var carried = intent.Extras.TryGetValue("android.intent.extra.INTENT", out var inner) ? ": " + Describe((Intent)inner)
                : intent.Extras.TryGetValue(Intent.ExtraStream, out var stream) ? " " + stream : "";
            return string.Join(" ", new object[] { intent.Action ?? intent.ComponentType?.Name, intent.Type, intent.Data }.Where(part => part != null)) + carried;
        }

        /// <summary>The title of the top layer: "picker ...", "alert ...", "action sheet ...", "prompt ...", "popup
        /// PageType", "menu ..." or "page" with the pages shown (e.g. "MasterPage > MainTabPage > DashboardPage").</summary>
        public string Top => Layers().FirstOrDefault()?.Title;

        List<Layer> Layers()
        {
            var layers = new List<Layer>();
            if (openPicker != null)
            {
                var picker = openPicker;
                var layer = new Layer { Title = ("picker " + picker.Title).Trim() };
                for (var i = 0; i < picker.Items.Count; i++)
                {
                    var index = i;
                    Add(layer, "[" + picker.Items[i] + "]", picker.Items[i], () =>
                    {
                        openPicker = null;
                        picker.SelectedIndex = index;
                    });
                }
                layers.Add(layer);
            }
            foreach (var dialog in PopupManager.Dialogs.Reverse())
                layers.Add(DialogLayer(dialog));
            foreach (var popup in PopupNavigation.Instance.PopupStack.Reverse())
            {
                var layer = new Layer { Title = "popup " + Name(popup) };
                Walk(popup, layer.Items, null);
                layers.Add(layer);
            }
            var root = Root();
            if (root != null)
                PageLayers(root, layers);
            return layers;
        }

        Layer DialogLayer(object dialog)
        {
            Layer layer;
            switch (dialog)
            {
                case AlertArguments alert:
                    layer = new Layer { Title = ("alert " + alert.Title).Trim() };
                    Add(layer, alert.Message, null, null);
                    Add(layer, alert.Accept == null ? null : "[" + alert.Accept + "]", alert.Accept, () => alert.SetResult(true));
                    Add(layer, "[" + alert.Cancel + "]", alert.Cancel, () => alert.SetResult(false));
                    break;
                case ActionSheetArguments sheet:
                    layer = new Layer { Title = ("action sheet " + sheet.Title).Trim() };
                    foreach (var button in new[] { sheet.Destruction }.Concat(sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Cancel }).Where(b => b != null))
                        Add(layer, "[" + button + "]", button, () => sheet.SetResult(button));
                    break;
                default:
                    var prompt = (PromptArguments)dialog;
                    layer = new Layer { Title = ("prompt " + prompt.Title).Trim() };
                    if (!promptTexts.ContainsKey(prompt))
                        promptTexts[prompt] = prompt.InitialValue;
                    Add(layer, prompt.Message, null, null);
                    layer.Items.Add(new Item { Line = "entry " + prompt.Placeholder + ": \"" + promptTexts[prompt] + "\"", Name = prompt.Placeholder, Type = text => promptTexts[prompt] = text });
                    Add(layer, "[" + prompt.Accept + "]", prompt.Accept, () => prompt.SetResult(promptTexts[prompt]));
                    Add(layer, "[" + prompt.Cancel + "]", prompt.Cancel, () => prompt.SetResult(null));
                    break;
            }
            return layer;
        }

        /// <summary>The page shown and its containers: tabs and toolbar items first, then the page's views; an open
        /// menu (flyout) is a layer of its own above them.</summary>
        void PageLayers(Page root, List<Layer> layers)
        {
            var layer = new Layer();
            var names = new List<string>();
            var toolbar = new List<Item>();
            var page = root;
            while (true)
            {
                if (!(page is NavigationPage))
                    names.Add(Name(page));
                foreach (var tool in page.ToolbarItems)
                    toolbar.Add(new Item { Line = "[" + tool.Text + "]", Name = tool.Text, Tap = () => ((IMenuItemController)tool).Activate() });
                if (page is FlyoutPage flyout)
                {
                    if (flyout.IsPresented)
                    {
                        var menu = new Layer { Title = "menu " + Name(flyout.Flyout) };
                        Walk(flyout.Flyout, menu.Items, null);
                        layers.Add(menu);
                    }
                    else if (flyout.ShouldShowToolbarButton())
                        toolbar.Add(new Item { Line = "[menu]", Name = "menu", Tap = () => flyout.IsPresented = true });
                    page = flyout.Detail;
                    continue;
                }
                var tabs = (page as TabbedPage)?.Children ?? (page as CarouselPage)?.Children.Cast<Page>();
                if (tabs != null)
                {
                    var line = "tabs:";
                    var container = page;
                    foreach (var tab in tabs.ToList())
                    {
                        line += (line.EndsWith(":") ? " " : " | ") + (tab == ((IPageContainer<Page>)page).CurrentPage ? "*" : "") + tab.Title;
                        layer.Items.Add(new Item { Name = tab.Title, Tap = () => Select(container, tab) });
                    }
                    layer.Items.Insert(0, new Item { Line = line });
                }
                if (!(page is IPageContainer<Page> next) || next.CurrentPage == null)
                    break;
                page = next.CurrentPage;
            }
            layer.Title = "page " + string.Join(" > ", names);
            if (toolbar.Count > 0)
                layer.Items.Add(new Item { Line = "toolbar: " + string.Join(" ", toolbar.Select(t => t.Line)) });
            layer.Items.AddRange(toolbar.Select(t => new Item { Name = t.Name, Tap = t.Tap }));
            Walk(page, layer.Items, null);
            layers.Add(layer);
        }

        static void Select(Page container, Page tab)
        {
            if (container is TabbedPage tabbed)
                tabbed.CurrentPage = tab;
            else
                ((CarouselPage)container).CurrentPage = (ContentPage)tab;
        }

        static string Name(Page page) => page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"");

        static void Add(Layer layer, string line, string name, Action tap) =>
            layer.Items.Add(new Item { Line = line == null ? null : "  " + line, Name = name, Tap = tap });

        /// <summary>The views on screen under an element, each as the line it shows and what a tap on it does.</summary>
        void Walk(Element element, List<Item> items, Action rowTap, string indent = "  ")
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrWhiteSpace(text))
                        items.Add(new Item { Line = indent + text, Name = text, IsLabel = true, Tap = TapOf(label) ?? rowTap });
                    return;
                case Button button:
                    Press(items, indent, string.IsNullOrEmpty(button.Text) ? FileName(button.ImageSource) : button.Text, button);
                    return;
                case ImageButton button:
                    Press(items, indent, FileName(button.Source), button);
                    return;
                case Image image:
                    var tap = TapOf(image);
                    if (tap != null)
                        items.Add(new Item { Line = indent + "[image " + FileName(image.Source) + "]", Name = FileName(image.Source), Tap = tap });
                    return;
                case InputView input when input is Entry || input is Editor || input is SearchBar:
                    var placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder ?? (input as SearchBar)?.Placeholder;
                    items.Add(new Item
                    {
                        Line = indent + "entry " + placeholder + ": \"" + input.Text + "\"",
                        Name = placeholder,
                        Label = items.LastOrDefault(i => i.IsLabel)?.Name,
                        Type = value => Enter(input, value),
                    });
                    return;
                case Picker picker:
                    items.Add(new Item { Line = indent + "picker " + picker.Title + ": " + (picker.SelectedIndex < 0 ? "" : picker.Items[picker.SelectedIndex]), Name = picker.Title, Tap = () => picker.Focus() });
                    return;
                case Segments segments:
                    var line = indent + "segments:";
                    for (var i = 0; i < segments.Children.Count; i++)
                    {
                        var index = i;
                        line += (i == 0 ? " " : " | ") + (i == segments.SelectedSegment ? "*" : "") + segments.Children[i].Text;
                        items.Add(new Item { Name = segments.Children[i].Text, Tap = () => segments.SelectedSegment = index });
                    }
                    items.Add(new Item { Line = line });
                    return;
                case Map map:
                    string at(double degrees) => degrees.ToString("0.#####", CultureInfo.InvariantCulture);
                    items.Add(new Item { Line = indent + "map: pins" + string.Concat(map.Pins.Select(p => " " + p.Label + "(" + at(p.Position.Latitude) + ", " + at(p.Position.Longitude) + ")"))
                        + "; polylines" + string.Concat(map.Polylines.Select(p => " of " + p.Positions.Count + " points")) });
                    return;
                case WebView web:
                    items.Add(new Item { Line = indent + "web " + (web.Source as UrlWebViewSource)?.Url });
                    return;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems.ToList();
                    for (var i = 0; i < cells.Count; i++)
                    {
                        var index = i;
                        var cell = cells[i];
                        Row(items, indent, cell, () => list.NotifyRowTapped(index, cell));
                    }
                    return;
                case HorizontalListView list:
                    foreach (var view in ItemViews(list))
                        Row(items, indent, view, null);
                    return;
            }
            foreach (var child in Children(element).ToList())
                if (!(child is Page))
                    Walk(child, items, rowTap, indent);
        }

        /// <summary>A list row: one line with what its views show, each of them still tapped or typed into on its own.</summary>
        void Row(List<Item> items, string indent, Element row, Action rowTap)
        {
            var parts = new List<Item>();
            if (row is TextCell textCell)
                parts.Add(new Item { Line = textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " | " + textCell.Detail), Name = textCell.Text, Tap = rowTap });
            else
                Walk(row, parts, rowTap, "");
            items.Add(new Item { Line = indent + "- " + string.Join(" | ", parts.Where(p => p.Line != null).Select(p => p.Line)) });
            foreach (var part in parts)
                part.Line = null;
            items.AddRange(parts);
        }

        static void Press(List<Item> items, string indent, string name, VisualElement button) =>
            items.Add(new Item
            {
                Line = indent + "[" + name + "]" + (button.IsEnabled ? "" : " (disabled)"),
                Name = name,
                Tap = () =>
                {
                    if (button.IsEnabled)
                        ((IButtonController)button).SendClicked();
                },
            });

        /// <summary>What a tap on the element does: its own tap gesture or tap command, else its nearest parent's (up
        /// to its page or list row).</summary>
        static Action TapOf(Element element)
        {
            for (var e = element; e != null && !(e is Page) && !(e is Cell); e = e.Parent)
            {
                if (!(e is View view))
                    continue;
                var gesture = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (gesture != null)
                    return () => gesture.SendTapped(view);
                var command = TapCommandEffect.GetTap(view);
                if (command != null)
                    return () => command.Execute(TapCommandEffect.GetTapParameter(view));
            }
            return null;
        }

        static string FileName(ImageSource source) =>
            source is FileImageSource file ? Path.GetFileNameWithoutExtension(file.File) : (source as UriImageSource)?.Uri?.ToString() ?? "";

        /// <summary>As a user types into the field and presses the keyboard's done key.</summary>
        static void Enter(InputView input, string text)
        {
            input.Text = text;
            switch (input)
            {
                case Entry entry:
                    ((IEntryController)entry).SendCompleted();
                    break;
                case Editor editor:
                    editor.SendCompleted();
                    break;
                case SearchBar bar:
                    ((ISearchBarController)bar).OnSearchButtonPressed();
                    break;
            }
        }

        /// <summary>Taps what shows the text on the top layer (a button, toolbar item, tab, tappable label or image, list
        /// row, dialog button, picker item): the first with that text (any case), else the first whose text holds it.</summary>
        public void Tap(string text)
        {
            var items = Layers().FirstOrDefault()?.Items ?? new List<Item>();
            var item = items.FirstOrDefault(i => i.Tap != null && Same(i.Name, text))
                ?? items.FirstOrDefault(i => i.Tap != null && i.Name != null && i.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? throw new InvalidOperationException("nothing to tap shows \"" + text + "\"");
            item.Tap();
            Pump();
        }

        /// <summary>Types into the field on the top layer whose placeholder or label (the text above it) is field.</summary>
        public void Type(string field, string text)
        {
            var items = Layers().FirstOrDefault()?.Items ?? new List<Item>();
            var item = items.FirstOrDefault(i => i.Type != null && (Same(i.Name, field) || Same(i.Label, field)))
                ?? throw new InvalidOperationException("no field \"" + field + "\"");
            item.Type(text);
            Pump();
        }

        static bool Same(string a, string b) => a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>The hardware back key: it closes an open picker or dialog, else the top popup, else goes to the page
        /// shown (Page.SendBackButtonPressed: its navigation pops, or the modal page is popped).</summary>
        public void Back()
        {
            var dialog = PopupManager.Dialogs.LastOrDefault();
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (openPicker != null)
                openPicker = null;
            else if (dialog != null)
            {
                if (dialog is AlertArguments alert)
                    alert.SetResult(false);
                else if (dialog is ActionSheetArguments sheet)
                    sheet.SetResult(null);
                else
                    ((PromptArguments)dialog).SetResult(null);
            }
            else if (popup != null)
                PopupNavigation.Instance.RemovePageAsync(popup);
            else
                Root()?.SendBackButtonPressed();
            Pump();
        }

        /// <summary>A fix from the GPS receiver, now, handed to the location manager that the app's context gives out.</summary>
        public void Gps(double latitude, double longitude, float accuracy = 5, float speed = 0)
        {
            var manager = (LocationManager)Activity.GetSystemService(Context.LocationService);
            manager.SetTestProviderLocation(LocationManager.GpsProvider, new Location(LocationManager.GpsProvider)
            {
                Latitude = latitude,
                Longitude = longitude,
                Accuracy = accuracy,
                Speed = speed,
                Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                ElapsedRealtimeNanos = SystemClock.ElapsedRealtimeNanos(),
            });
            Pump();
        }

        /// <summary>A message from Firebase with a notification of the text: Android creates the app's messaging service
        /// and hands it the message.</summary>
        public void Push(string text)
        {
            new MyFirebaseMessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage("firebase", new Dictionary<string, string>(), new Firebase.Messaging.RemoteMessage.Notification(text)));
            Pump();
        }

        /// <summary>The home button: the app's activity is stopped, the app goes to the background.</summary>
        public void Home()
        {
            typeof(Android.App.Activity).GetMethod("OnStop", Hidden).Invoke(Activity, BindingFlags.DoNotWrapExceptions, null, null, null);
            Pump();
        }

        /// <summary>The app opened again from the launcher or recent apps: its stopped activity is restarted.</summary>
        public void Open()
        {
            typeof(Android.App.Activity).GetMethod("OnRestart", Hidden).Invoke(Activity, BindingFlags.DoNotWrapExceptions, null, null, null);
            Pump();
        }

        /// <summary>Runs one command line of the host example; false for quit.</summary>
        public bool Run(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 2);
            var rest = words.Length > 1 ? words[1].Trim() : "";
            double[] numbers() => rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            switch (words[0].ToLowerInvariant())
            {
                case "":
                    Pump();
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "type":
                    // FIELD may hold spaces: the longest start of the rest that names a field on the top layer.
                    var fields = (Layers().FirstOrDefault()?.Items ?? new List<Item>()).Where(i => i.Type != null).SelectMany(i => new[] { i.Name, i.Label });
                    var field = fields.Where(f => f != null && rest.StartsWith(f.Trim() + " ", StringComparison.OrdinalIgnoreCase)).OrderByDescending(f => f.Trim().Length).FirstOrDefault()?.Trim()
                        ?? rest.Split(' ')[0];
                    Type(field, rest.Substring(Math.Min(rest.Length, field.Length + 1)));
                    break;
                case "back":
                    Back();
                    break;
                case "gps":
                    var fix = numbers();
                    Gps(fix[0], fix[1], fix.Length > 2 ? (float)fix[2] : 5);
                    break;
                case "push":
                    Push(rest);
                    break;
                case "home":
                    Home();
                    break;
                case "open":
                    Open();
                    break;
                case "picture":
                    // The photo the camera takes or the gallery hands back from now on (none: the user backs out).
                    Android.App.Activity.NextPicture = rest == "" ? null : Path.GetFullPath(rest);
                    break;
                case "wait":
                    Wait(numbers()[0]);
                    break;
                case "quit":
                    return false;
                default:
                    throw new InvalidOperationException("commands: tap TEXT, type FIELD TEXT, back, gps LAT LON [ACCURACY], push TEXT, home, open, picture [FILE], wait SECONDS, quit");
            }
            return true;
        }
    }
}
