/*
 * Defines a reusable card view whose text, two flags and command are exposed as bindable
 * properties, so a containing page can set or bind them in XAML. Each static BindableProperty
 * field registers a value with its type and default, and the matching CLR property only reads and
 * writes through GetValue and SetValue. A binding and a direct assignment therefore land on the
 * same stored value.
 */
using ZenvaRen.Core.ViewModels;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Behaviors;
using ZenvaRen.Mobile.Behaviors;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class SystemNotificationSettingsPrompt : ContentView
{
	// XAML Bindings
	
	#region BindableProperty Definitions

	public static readonly BindableProperty TitleProperty
        = BindableProperty.CreateAttached(nameof(Title),
                                            typeof(string),
                                            typeof(SystemNotificationSettingsPrompt),
                                            defaultValue: string.Empty);

    /// <summary>
    /// Like the title, this defaults to an empty string rather than null, so the string getter
    /// returns "" until a value is set.
    /// </summary>
    public static readonly BindableProperty DescriptionPreludeTextProperty
        = BindableProperty.CreateAttached(nameof(DescriptionPreludeText),
                                            typeof(string),
                                            typeof(SystemNotificationSettingsPrompt),
                                            defaultValue: string.Empty);
	
	public static readonly BindableProperty UnderlinedTextProperty
        = BindableProperty.CreateAttached(nameof(UnderlinedText),
                                            typeof(string),
                                            typeof(SystemNotificationSettingsPrompt),
                                            defaultValue: string.Empty);
	
	/// <summary>
	/// This flag defaults to true, so a page that never sets it leaves this requirement satisfied.
	/// </summary>
	public static readonly BindableProperty AdditionalVisibiltyRequirementProperty
        = BindableProperty.CreateAttached(nameof(AdditionalVisibiltyRequirement),
                                            typeof(bool),
                                            typeof(SystemNotificationSettingsPrompt),
                                            defaultValue: true);
	
	/// <summary>
	/// Defaults to false; the getter's cast to bool is safe because the default is a non-null
	/// boolean.
	/// </summary>
	public static readonly BindableProperty SystemSettingsDisabledProperty
        = BindableProperty.CreateAttached(nameof(SystemSettingsDisabled),
                                            typeof(bool),
                                            typeof(SystemNotificationSettingsPrompt),
                                            defaultValue: false);

    /// <summary>
    /// The default is default(BlockingCommand), so a page must bind or assign a command before
    /// anything can invoke it.
    /// </summary>
    public static readonly BindableProperty OpenSystemSettingsCommandProperty
        = BindableProperty.CreateAttached(nameof(OpenSystemSettingsCommand),
                                            typeof(BlockingCommand),
                                            typeof(SystemNotificationSettingsPrompt),
                                            defaultValue: default(BlockingCommand));
	#endregion

	public SystemNotificationSettingsPrompt()
	{
		// Loads the paired XAML; elements declared there do not exist until this call returns.
		InitializeComponent();
	}
		
	/// <summary>
	/// The getter and setter go through the bindable property system, so a data binding that
	/// targets this property stays in step with code that assigns it.
	/// </summary>
	public bool AdditionalVisibiltyRequirement
	{
		get => (bool)GetValue(AdditionalVisibiltyRequirementProperty);
		set => SetValue(AdditionalVisibiltyRequirementProperty, value);
	}
	
	public bool SystemSettingsDisabled
	{
		get => (bool)GetValue(SystemSettingsDisabledProperty);
		set => SetValue(SystemSettingsDisabledProperty, value);
	}
	
	public string Title
	{
		get => (string)GetValue(TitleProperty);
		set => SetValue(TitleProperty, value);
	}
	
	public string DescriptionPreludeText
	{
		get => (string)GetValue(DescriptionPreludeTextProperty);
		set => SetValue(DescriptionPreludeTextProperty, value);
	}
	
	public string UnderlinedText
	{
		get => (string)GetValue(UnderlinedTextProperty);
		set => SetValue(UnderlinedTextProperty, value);
	}

	/// <summary>
	/// The getter casts the stored object back to BlockingCommand, so the value held by the
	/// bindable property must be of that type.
	/// </summary>
	public BlockingCommand OpenSystemSettingsCommand
	{
		get => (BlockingCommand)GetValue(OpenSystemSettingsCommandProperty);
		set => SetValue(OpenSystemSettingsCommandProperty, value);
	}
}
