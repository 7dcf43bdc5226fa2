using System.ComponentModel;

namespace ZenvaRen.Core.Validators;

public interface IValidatingValue
{
    /// <summary>
    /// Checks the value and shows the error message when it is invalid.
    /// </summary>
    void Validate();
}

/// <summary>
/// A form value with its validation state, bound by the form elements.
/// </summary>
public interface IValidatingValue<T> : IValidatingValue, INotifyPropertyChanged
{
    T Value { get; set; }

    string ErrorMessage { get; }

    bool ShowError { get; }

    /// <summary>
    /// Whether a value is acceptable; entry behaviours use it to refuse invalid input.
    /// </summary>
    Func<T, bool> Validator { get; }
}
