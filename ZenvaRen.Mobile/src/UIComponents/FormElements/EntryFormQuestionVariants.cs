namespace ZenvaRen.Mobile.UIComponents.FormElements;

/// <summary>
/// What an entry question asks for; it picks the keyboard and text handling of the field.
/// </summary>
public enum EntryFormQuestionVariants
{
    Text,
    Age,
    Postcode,
    Reg,
    Email,
    DataAllowance
}
