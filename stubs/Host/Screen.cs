// Stand-in for the Android device's screen and touch input, on the console. It prints what the user sees: an
// open alert, else the sign-in browser, else the top modal page, else the navigation stack top inside the
// current tab; each label, entry, picker, date, switch, button, tappable view and list item on it is numbered
// (CollectionView/ListView item templates are realized here, as the platform would; a carousel shows its current item). Then tap, type, pick,
// toggle, back and tab act on those numbers. Alerts (DisplayAlert) are routed here and answered by tap/back.
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace ZenvaRen.Host;

public sealed class Screen(UiLoop loop)
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", Members)!;
    static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", Members)!;

    readonly List<object> targets = new();
    readonly List<AlertArguments> alerts = new();
    readonly ConditionalWeakTable<Element, Dictionary<(DataTemplate, object), View>> realized = new();
    StringBuilder text;
    TabbedPage tabs;

    sealed record ListItem(SelectableItemsView List, object Item);
    sealed record AlertButton(AlertArguments Alert, bool Answer);

    static Window Window => (Window)Application.Current?.Windows.FirstOrDefault();

    /// <summary>True once the app shows its bottom tabs, a modal page, an alert or the browser.</summary>
    public bool AppShown { get; private set; }

    /// <summary>
    /// Routes the window's alerts here. MAUI asks the window's alert subscription only for pages with a platform;
    /// this sets that subscription, and the screen marks each page it shows as having a platform.
    /// </summary>
    public void RouteAlerts()
    {
        var manager = typeof(Window).GetProperty("AlertManager", Members)!.GetValue(Window)!;
        var field = manager.GetType().GetField("_subscription", Members)!;
        var none = Expression.Lambda(typeof(Func<>).MakeGenericType(field.FieldType), Expression.Constant(null, field.FieldType)).Compile();
        Func<Page, AlertArguments, Task<bool>> show = (_, alert) =>
        {
            lock (alerts) alerts.Add(alert);
            return alert.Result.Task;
        };
        var subscription = typeof(Page).Assembly.GetType("Microsoft.Maui.Controls.Platform.DelegateAlertSubscription")!;
        field.SetValue(manager, Activator.CreateInstance(subscription, show, null, null, none));
    }

    /// <summary>The screen once it stops changing (checked every 250 ms); with untilApp, also once the app is shown.</summary>
    public async Task<string> SettledAsync(bool untilApp = false)
    {
        string last = null;
        for (int i = 0, same = 0; i < (untilApp ? 120 : 20) && (same < 2 || untilApp && !AppShown); i++)
        {
            await Task.Delay(250);
            var now = await loop.RunAsync(Snapshot);
            same = now == last ? same + 1 : 0;
            last = now;
        }
        return last;
    }

    /// <summary>Prints the screen into text and numbers its elements; runs on the UI thread.</summary>
    public string Snapshot()
    {
        targets.Clear();
        text = new StringBuilder();
        tabs = null;
        AlertArguments alert;
        lock (alerts) alert = alerts.FirstOrDefault();
        if (alert != null)
        {
            Line($"== alert: {alert.Title} ==");
            Add(alert.Message, null);
            if (alert.Accept != null) Add($"[button] {alert.Accept}", new AlertButton(alert, true));
            Add($"[button] {alert.Cancel}", new AlertButton(alert, false));
        }
        else if (SignInBrowser.Current?.Page is { } browser)
            ShowPage(browser);
        else if (Window is { } window)
        {
            var page = window.Navigation.ModalStack.LastOrDefault() ?? window.Page;
            while (page != null)
            {
                isPlatformEnabled.SetValue(page, true);
                if (page is NavigationPage navigation) page = navigation.CurrentPage;
                else if (page is TabbedPage tabbed) page = (tabs ??= tabbed).CurrentPage;
                else break;
            }
            if (page != null) ShowPage(page);
            if (tabs != null) Line("tabs: " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? $"[{c.Title}]" : c.Title)));
            AppShown |= tabs != null || window.Navigation.ModalStack.Count > 0;
        }
        AppShown |= alert != null || SignInBrowser.Current != null;
        return text.ToString();
    }

    void ShowPage(Page page)
    {
        Line($"== {Name(page, page.Title)} ==");
        foreach (var child in ((IVisualTreeElement)page).GetVisualChildren())
            Walk(child, false);
    }

    void Line(string line) => text.AppendLine(line);

    void Add(string line, object target)
    {
        if (string.IsNullOrWhiteSpace(line)) return;
        targets.Add(target);
        Line($"{targets.Count,3}. {line}");
    }

    /// <summary>Numbers what the user sees in node; quiet leaves out labels already shown with the tappable or list item holding them.</summary>
    void Walk(object node, bool quiet)
    {
        if (node is VisualElement { IsVisible: false }) return;
        if (node is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
        {
            Add($"[tap] {Name(view, Texts(view))}{Off(view)}", view);
            quiet = true;
        }
        if (node is RefreshView pull) Add("[pull to refresh]", pull);
        switch (node)
        {
            case Label label:
                if (!quiet) Add(TextOf(label), null);
                return;
            case Button button:
                Add($"[button] {Name(button, button.Text)}{Off(button)}", button);
                return;
            case InputView input:
                Add($"[entry {Name(input, input.Placeholder)}] {(input is Entry { IsPassword: true } ? new string('*', input.Text?.Length ?? 0) : input.Text)}{Off(input)}", input);
                return;
            case Picker picker:
                Add($"[picker {picker.Title}] {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-")} (of {string.Join(" | ", picker.Items)})", picker);
                return;
            case DatePicker date:
                Add($"[date] {date.Date:yyyy-MM-dd}", date);
                return;
            case Switch toggle:
                Add($"[switch] {(toggle.IsToggled ? "on" : "off")}", toggle);
                return;
            case CarouselView carousel when carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position) is { } shown:
                Item(carousel, carousel.ItemTemplate, shown, quiet);
                return;
            case IndicatorView indicator:
                Add($"[indicator] {indicator.Position + 1} of {indicator.Count}", null);
                return;
            case ItemsView list:
                WalkItems(list, list.ItemsSource, list.ItemTemplate, list is GroupableItemsView { IsGrouped: true } g ? g : null,
                    (list as StructuredItemsView)?.Header, (list as StructuredItemsView)?.Footer, list.EmptyView, quiet);
                return;
            case ListView list:
                WalkItems(list, list.ItemsSource, list.ItemTemplate, list.IsGroupingEnabled ? list : null, list.Header, list.Footer, null, quiet);
                return;
        }
        if (node is IVisualTreeElement element)
            foreach (var child in element.GetVisualChildren())
                Walk(child, quiet);
    }

    void WalkItems(Element list, IEnumerable source, DataTemplate template, Element grouped, object header, object footer, object empty, bool quiet)
    {
        var groupTemplate = grouped is ListView lv ? lv.GroupHeaderTemplate : (grouped as GroupableItemsView)?.GroupHeaderTemplate;
        WalkOrText(header, quiet);
        var items = source?.Cast<object>().ToList() ?? [];
        foreach (var entry in items)
        {
            if (grouped == null)
            {
                Item(list, template, entry, quiet);
                continue;
            }
            if (groupTemplate != null) Walk(Realize(list, groupTemplate, entry), quiet);
            foreach (var item in (IEnumerable)entry)
                Item(list, template, item, quiet);
        }
        if (items.Count == 0) WalkOrText(empty, quiet);
        WalkOrText(footer, quiet);
    }

    void WalkOrText(object content, bool quiet)
    {
        if (content is View view) Walk(view, quiet);
        else if (content != null && !quiet) Add(content.ToString(), null);
    }

    void Item(Element list, DataTemplate template, object item, bool quiet)
    {
        var view = template == null ? new Label { Text = item?.ToString() } : Realize(list, template, item);
        if (list is SelectableItemsView { SelectionMode: not SelectionMode.None } selectable)
        {
            var selected = selectable.SelectedItem == item || selectable.SelectedItems?.Contains(item) == true;
            Add($"[item{(selected ? ", selected" : "")}] {Texts(view)}", new ListItem(selectable, item));
            quiet = true;
        }
        Walk(view, quiet);
    }

    /// <summary>The item's view made from its template once, bound to the item and parented to the list, as the platform's cell would be.</summary>
    View Realize(Element list, DataTemplate template, object item)
    {
        if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
        var views = realized.GetOrCreateValue(list);
        if (!views.TryGetValue((template, item), out var view))
        {
            var content = (Element)template.CreateContent();
            content.Parent = list;
            content.BindingContext = item;
            views[(template, item)] = view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
        }
        return view;
    }

    static string TextOf(Label label) => label.FormattedText?.Spans.Count > 0 ? label.FormattedText.ToString() : label.Text;

    /// <summary>The text, or for an element without one (an icon, an untitled page) its automation id or type.</summary>
    static string Name(VisualElement element, string text) =>
        string.IsNullOrWhiteSpace(text) ? element.AutomationId ?? element.GetType().Name : text;

    static string Off(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

    static IEnumerable<Label> Labels(object node) =>
        node is VisualElement { IsVisible: false } ? [] : node is Label label ? [label]
        : node is IVisualTreeElement element ? element.GetVisualChildren().SelectMany(Labels) : [];

    static string Texts(View view) => string.Join(" / ", Labels(view).Select(TextOf).Where(t => !string.IsNullOrWhiteSpace(t)));

    object Target(string number) =>
        int.TryParse(number, out var n) && n >= 1 && n <= targets.Count ? targets[n - 1] : throw new ArgumentException($"no element {number} on the screen");

    /// <summary>Runs one touch command (tap, type, pick, toggle, back, tab) on the UI thread; false when it is none of them.</summary>
    public bool Touch(string[] command)
    {
        var arg = command.Length > 2 ? command[2] : "";
        switch (command[0])
        {
            case "tap":
                Tap(Target(command[1]));
                return true;
            case "type" when Target(command[1]) is InputView input:
                input.Text = arg;
                return true;
            case "pick" when Target(command[1]) is Picker picker:
                var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, arg, StringComparison.OrdinalIgnoreCase))
                    ?? picker.Items.FirstOrDefault(i => i.StartsWith(arg, StringComparison.OrdinalIgnoreCase)));
                picker.SelectedIndex = index >= 0 ? index : throw new ArgumentException($"no item {arg} in the picker");
                return true;
            case "pick" when Target(command[1]) is DatePicker date:
                date.Date = DateTime.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            case "toggle" when Target(command[1]) is Switch toggle:
                toggle.IsToggled = !toggle.IsToggled;
                return true;
            case "back":
                Back();
                return true;
            case "tab":
                var name = string.Join(' ', command.Skip(1));
                (tabs ?? throw new ArgumentException("no tabs on the screen")).CurrentPage = tabs.Children.FirstOrDefault(c => c.Title?.StartsWith(name, StringComparison.OrdinalIgnoreCase) == true)
                    ?? throw new ArgumentException($"no tab {name} on the screen");
                return true;
            case "type" or "pick" or "toggle":
                throw new ArgumentException($"can't {command[0]} {command[1]}");
            default:
                return false;
        }
    }

    void Tap(object target)
    {
        switch (target)
        {
            case VisualElement { IsEnabled: false }:
                Console.WriteLine("[device] that is disabled");
                break;
            case Button button:
                ((IButton)button).Clicked();
                break;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() is { Count: > 0 } taps:
                taps.ForEach(tap => sendTapped.Invoke(tap, [view, null]));
                break;
            case ListItem { List.SelectionMode: SelectionMode.Multiple } item:
                if (!item.List.SelectedItems.Remove(item.Item)) item.List.SelectedItems.Add(item.Item);
                break;
            case ListItem item:
                item.List.SelectedItem = item.Item;
                break;
            case RefreshView pull:
                pull.IsRefreshing = true;
                break;
            case AlertButton button:
                Answer(button.Alert, button.Answer);
                break;
            case InputView:
                Console.WriteLine("[device] the keyboard opens: use type N TEXT");
                break;
            default:
                Console.WriteLine("[device] nothing happens");
                break;
        }
    }

    void Answer(AlertArguments alert, bool answer)
    {
        lock (alerts) alerts.Remove(alert);
        alert.SetResult(answer);
    }

    /// <summary>
    /// The back button: it dismisses an alert (as its cancel button), closes the browser (cancelling the sign-in),
    /// else goes to the window as Android's back does; when nothing there handles it the app goes to the background.
    /// </summary>
    void Back()
    {
        AlertArguments alert;
        lock (alerts) alert = alerts.FirstOrDefault();
        if (alert != null)
            Answer(alert, false);
        else if (SignInBrowser.Current is { } browser)
            browser.Close();
        else if (!((IWindow)Window).BackButtonClicked())
        {
            Console.WriteLine("[device] back leaves the app: it goes to the background (resume brings it back)");
            Sleep();
        }
    }

    static Window sleeping;

    public static void Sleep()
    {
        if (sleeping == Window)
            return;
        sleeping = Window;
        ((IWindow)Window).Deactivated();
        ((IWindow)Window).Stopped();
    }

    /// <summary>Brings a sleeping app back to the foreground (also when a notification or a link starts its activity).</summary>
    public static void Resume()
    {
        if (sleeping != Window)
            return;
        sleeping = null;
        ((IWindow)Window).Resumed();
        ((IWindow)Window).Activated();
    }
}
