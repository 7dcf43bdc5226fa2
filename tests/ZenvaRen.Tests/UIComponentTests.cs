/*
 * Tests MAUI controls off-device by giving them a UI thread of their own. UiLoop is one thread
 * draining a queue of actions, and it serves as both SynchronizationContext and dispatcher.
 * AppResourcesFixture installs it as the current dispatcher provider and, on that thread, loads
 * the app's colour, font and brand dictionaries into a new Application. Each UI test wraps its
 * body in Loop.Run, so controls are built and read on the loop thread and Resource lookups resolve
 * against those dictionaries. The converter test needs no UI thread and runs directly.
 */
using System.Collections.Concurrent;
using System.Globalization;
using Autofac;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Cards.Converters;
using ZenvaRen.Mobile.UIComponents.Core;
using ZenvaRen.Mobile.UIComponents.Dividers;
using ZenvaRen.Mobile.UIComponents.FormElements;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using ZenvaRen.Mobile.UIComponents.Icons;
using ZenvaRen.Mobile.UIComponents.Tabs.Quotes;
using Xunit;
using RadioButtonGroup = ZenvaRen.Mobile.UIComponents.FormElements.RadioButtonGroup;

namespace ZenvaRen.Tests.UIComponents;

/// <summary>The one UI thread MAUI objects live on: a queue drained by one thread.</summary>
public sealed class UiLoop : SynchronizationContext, IDispatcher, IDispatcherProvider, IDisposable
{
    /// <summary>
    /// The default BlockingCollection is backed by a ConcurrentQueue, so actions run one at a time
    /// in the order they were posted.
    /// </summary>
    private readonly BlockingCollection<Action> queue = new();
    private readonly Thread thread;

    public UiLoop()
    {
        thread = new Thread(() =>
        {
            // Installing itself as the loop thread's context makes awaits inside queued work
            // resume on this thread through Post.
            SetSynchronizationContext(this);
            // Blocks while the queue is empty, and ends once Dispose has completed adding and the
            // remaining actions have run.
            foreach (var action in queue.GetConsumingEnumerable())
            {
                // Exceptions are printed and swallowed so one bad action cannot end the thread;
                // Run reports its own failures through its task instead.
                try { action(); } catch (Exception e) { Console.WriteLine(e); }
            }
        }) { IsBackground = true };
        thread.Start();
    }

    public IDispatcher GetForCurrentThread() => this;
    public bool IsDispatchRequired => Thread.CurrentThread != thread;
    /// <summary>Work posted after the loop has ended (late continuations of a finished test) is dropped.</summary>
    public bool Dispatch(Action action)
    {
        // TryAdd throws InvalidOperationException once adding is completed, and that case becomes
        // false.
        try { return queue.TryAdd(action); } catch (InvalidOperationException) { return false; }
    }
    /// <summary>
    /// The action is queued only when the delay ends, and true is returned before it is known
    /// whether that later queuing succeeds.
    /// </summary>
    public bool DispatchDelayed(TimeSpan delay, Action action) { _ = Task.Delay(delay).ContinueWith(_ => Dispatch(action)); return true; }
    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
    public override void Post(SendOrPostCallback callback, object state) => Dispatch(() => callback(state));
    public override SynchronizationContext CreateCopy() => this;
    public void Dispose() => queue.CompleteAdding();

    public Task Run(Action action)
    {
        // Continuations run asynchronously so an awaiting test resumes elsewhere instead of inline
        // inside the action on the loop thread.
        var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Dispatch(() => { try { action(); done.SetResult(); } catch (Exception e) { done.SetException(e); } });
        return done.Task;
    }
}

/// <summary>A dispatcher and an application holding the dictionaries App.xaml merges.</summary>
public sealed class AppResourcesFixture : IDisposable
{
    public UiLoop Loop { get; } = new();

    public AppResourcesFixture()
    {
        DispatcherProvider.SetCurrent(Loop);
        // This work runs on the loop thread and is waited on below, which cannot deadlock because
        // the constructor runs on another thread. The fixture is ready only once the dictionaries
        // are loaded.
        Loop.Run(() =>
        {
            var sources = string.Concat(new[] { "Colours", "Fonts", "Brand" }.Select(name =>
                $"<ResourceDictionary Source=\"/src/Resources/Styles/{name}.xaml;assembly=ZenvaRen.Mobile\" />"));
            new Application().Resources.LoadFromXaml(
                "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/dotnet/2021/maui\"><ResourceDictionary.MergedDictionaries>"
                + sources + "</ResourceDictionary.MergedDictionaries></ResourceDictionary>");
        }).GetAwaiter().GetResult();
    }

    public void Dispose() => Loop.Dispose();
}

/// <summary>
/// Classes in the same named xUnit collection never run in parallel with one another.
/// </summary>
[Collection("Container.Current")]
public class UIComponentTests(AppResourcesFixture fixture) : IClassFixture<AppResourcesFixture>
{
    /// <summary>
    /// Throws if the key is absent or its value is not a Color.
    /// </summary>
    private static Color Resource(string key) => (Color)Application.Current!.Resources[key];

    [Fact]
    public Task Line_takes_its_colour_from_the_app_resources() => fixture.Loop.Run(() =>
        Assert.Equal(Resource("MonoMediumGrey"), new Line { Variant = LineVariants.Light }.BackgroundColor));

    [Fact]
    public Task System_icon_variant_sets_box_colour_shape_and_size() => fixture.Loop.Run(() =>
    {
        var icon = new SystemIcon { IconVariant = SystemIconVariant.Red_Box_Small };

        Assert.Equal(Resource("SemanticError"), icon.BackgroundColor);
        Assert.Equal(BaseIconShapeVariants.Square, icon.Shape);
        Assert.Equal(24, icon.WidthRequest);
        Assert.Equal(14, icon.ImageWidth);
    });

    [Fact]
    public Task Selectable_entry_shows_the_error_border_once_its_value_fails_validation() => fixture.Loop.Run(() =>
    {
        var value = new ValidatingValue<string>(FormRules.IsPostcode, "Enter a postcode");
        var entry = new SelectableEntry { ValidatingValue = value };
        var field = (CustomTextField)entry.InnerElement;

        field.Text = "not a postcode";
        // The error state is expected only after editing completes; a valid value then clears it
        // as soon as the text changes.
        field.SendCompleted();
        Assert.True(entry.IsErrorStateEnabled);
        Assert.Equal(Resource("SemanticError"), field.TextColor);

        field.Text = "SW1A 1AA";
        Assert.False(entry.IsErrorStateEnabled);
        Assert.Equal("SW1A 1AA", value.Value);
    });

    [Fact]
    public Task System_icon_turns_its_picture_to_face_the_direction() => fixture.Loop.Run(() =>
    {
        var icon = new SystemIcon { ImageVariant = IconImageVariant.ArrowRight, Direction = BaseIconDirectionVariant.Down };

        // A right-pointing arrow turned to face down is expected to rotate its content by 90
        // degrees.
        Assert.Equal(90, ((View)icon.Content).Rotation);
    });

    [Fact]
    public Task Radio_group_keeps_one_box_selected_and_takes_its_value() => fixture.Loop.Run(() =>
    {
        // Initialises the app container with a keyboard service that does nothing, before any
        // radio box is created.
        new ZenvaRen.Core.App().Initialize(builder => builder.RegisterInstance<IKeyboardService>(new NoKeyboard()));
        var boxes = new[] { "a", "b", "c" }.Select(value => new RadioButtonBox { Value = value }).ToArray();
        var group = new RadioButtonGroup { RadioButton1 = boxes[0], RadioButton2 = boxes[1], RadioButton3 = boxes[2], SelectedValue = "b" };
        Assert.Equal([false, true, false], boxes.Select(box => box.IsSelected));

        boxes[2].IsSelected = true;

        Assert.Equal("c", group.SelectedValue);
        Assert.Equal([false, false, true], boxes.Select(box => box.IsSelected));
    });

    [Fact]
    public Task Number_group_selects_only_a_number_it_shows() => fixture.Loop.Run(() =>
    {
        var group = new NumberBoxGroup { NumberBoxesCount = 3 };
        Assert.Equal([1, 2, 3], group.NumberBoxes.Select(box => box.Number));

        // 5 is outside the three numbers shown, so no box may be selected.
        group.SelectedNumber = 5;
        Assert.DoesNotContain(group.NumberBoxes, box => box.IsSelected);

        group.SelectedNumber = 2;
        Assert.Equal([false, true, false], group.NumberBoxes.Select(box => box.IsSelected));
    });

    [Fact]
    public Task Quote_tab_card_shows_the_quote_policy_type_as_its_product() => fixture.Loop.Run(() =>
    {
        // The card comes from the tab item's own template, so the test covers the template's
        // bindings as well.
        var card = (QuoteCard)new QuoteTabViewItem().QuoteCardTemplate.CreateContent();

        card.BindingContext = new QuoteCardViewModel { PolicyType = PolicyType.Bike };

        Assert.Equal(ProductVariants.Motorbike, card.ProductVariant);
    });

    [Fact]
    public void Formatted_values_get_two_decimals_separators_or_a_dash()
    {
        var converter = new ValueToFormattedStringConverter();
        string Convert(object value) => converter.Convert(value, typeof(string), null, CultureInfo.InvariantCulture) as string;

        // Doubles get two decimals and integers get thousands separators; null becomes a dash, and
        // a parameter acts as a composite format string.
        Assert.Equal("299.50", Convert(299.5));
        Assert.Equal("12,345", Convert(12345));
        Assert.Equal("-", Convert(null));
        Assert.Equal("1.6L", converter.Convert(1.6, typeof(string), "{0}L", CultureInfo.InvariantCulture));
    }

    private class NoKeyboard : IKeyboardService
    {
        public void HideKeyboard()
        {
        }
    }
}
