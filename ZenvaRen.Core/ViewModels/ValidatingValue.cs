/*
 * Pairs a form value with a rule and an error message, and raises PropertyChanged for Value and
 * ShowError. The error stays hidden until a caller runs Validate. After that, every change to
 * Value checks the rule again, so the error goes away as soon as the input becomes valid.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZenvaRen.Core.Validators;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// A form value and its rule. The error shows after Validate finds the value invalid and goes
/// as soon as the value becomes valid.
/// </summary>
public class ValidatingValue<T> : IValidatingValue<T>
{
    private T value;
    private bool showError;

    public ValidatingValue(Func<T, bool> validator = null, string errorMessage = null)
    {
        // If no validator is given, every value counts as valid, so the error can never show.
        Validator = validator ?? (_ => true);
        ErrorMessage = errorMessage;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public T Value
    {
        get => value;
        set
        {
            // Setting the same value again raises no event and does not check the rule again.
            if (EqualityComparer<T>.Default.Equals(this.value, value))
            {
                return;
            }
            this.value = value;
            OnPropertyChanged();
            // Live checking starts only after an error has shown once, so a field the user is
            // still filling in is not flagged on every keystroke.
            if (ShowError)
            {
                Validate();
            }
        }
    }

    public string ErrorMessage { get; }

    public bool ShowError
    {
        get => showError;
        private set
        {
            // The event fires only on a real change.
            if (showError != value)
            {
                showError = value;
                OnPropertyChanged();
            }
        }
    }

    public Func<T, bool> Validator { get; }

    public string FormLabel { get; init; }

    public string FormPlaceholder { get; init; }

    public bool IsValid => Validator(Value);

    public void Validate() => ShowError = !IsValid;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
