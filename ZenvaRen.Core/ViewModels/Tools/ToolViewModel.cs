/*
 * Holds one dashboard tool's variant, title, description and the command to run when it is picked;
 * the constructor sets all four and none of them can change afterwards.
 */
using System.Windows.Input;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.ViewModels.Tools;

/// <summary>
/// A tool offered on the dashboard.
/// </summary>
public class ToolViewModel
{
    public ToolViewModel(ToolVariants toolType, string title, string description, ICommand selectedCommand)
    {
        ToolType = toolType;
        Title = title;
        Description = description;
        SelectedCommand = selectedCommand;
    }

    public ToolVariants ToolType { get; }

    public string Title { get; }

    public string Description { get; }

    public ICommand SelectedCommand { get; }
}
