// Stand-in for MAUI's Android Entry, Picker, DatePicker and Switch handlers, whose platform views are Android views
// (AppCompatEditText, MauiPicker, MauiDatePicker, SwitchCompat) where net10.0's are object. Linked into the app
// project, where these shadow the net10.0 handlers of the same names (warning CS0436) for the app's handlers to
// derive from. No handler is ever created headless.
#nullable enable
using Android.App;
using Android.Content;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Platform;

namespace Microsoft.Maui.Handlers;

public class EntryHandler : ViewHandler<IEntry, AppCompatEditText>
{
    public static IPropertyMapper<IEntry, EntryHandler> Mapper = new PropertyMapper<IEntry, EntryHandler>(ViewMapper);

    public EntryHandler(IPropertyMapper? mapper) : base(mapper ?? Mapper, ViewCommandMapper) { }

    protected override AppCompatEditText CreatePlatformView() => new(Microsoft.Maui.ApplicationModel.Platform.AppContext);
}

public class PickerHandler : ViewHandler<IPicker, MauiPicker>
{
    public static IPropertyMapper<IPicker, PickerHandler> Mapper = new PropertyMapper<IPicker, PickerHandler>(ViewMapper);

    public PickerHandler(IPropertyMapper? mapper) : base(mapper ?? Mapper, ViewCommandMapper) { }

    protected override MauiPicker CreatePlatformView() => new(Microsoft.Maui.ApplicationModel.Platform.AppContext);
}

public class DatePickerHandler : ViewHandler<IDatePicker, MauiDatePicker>
{
    public static IPropertyMapper<IDatePicker, DatePickerHandler> Mapper = new PropertyMapper<IDatePicker, DatePickerHandler>(ViewMapper);

    public DatePickerHandler(IPropertyMapper? mapper) : base(mapper ?? Mapper, ViewCommandMapper) { }

    /// <summary>The activity the picker is shown in.</summary>
    public Context Context => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity ?? Microsoft.Maui.ApplicationModel.Platform.AppContext;

    protected override MauiDatePicker CreatePlatformView() => new(Context);

    /// <summary>The dialog the picker opens on a tap (month is zero-based, as on Android).</summary>
    protected virtual DatePickerDialog CreateDatePickerDialog(int year, int month, int day) => new(Context, 0, null, year, month, day);
}

public class SwitchHandler : ViewHandler<ISwitch, SwitchCompat>
{
    public static IPropertyMapper<ISwitch, SwitchHandler> Mapper = new PropertyMapper<ISwitch, SwitchHandler>(ViewMapper);

    public SwitchHandler(IPropertyMapper? mapper) : base(mapper ?? Mapper, ViewCommandMapper) { }

    protected override SwitchCompat CreatePlatformView() => new(Microsoft.Maui.ApplicationModel.Platform.AppContext);
}
