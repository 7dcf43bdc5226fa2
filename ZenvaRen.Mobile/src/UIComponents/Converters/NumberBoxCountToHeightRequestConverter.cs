/*
 * Turns an item count into a height request for number boxes laid out three to a row, 64 per row.
 */
namespace ZenvaRen.Mobile.UIComponents.Converters;

public class NumberBoxCountToHeightRequestConverter : IValueConverter
{
	#region Constants

	private static readonly int NumberBoxHeight = 64;
	private static readonly int NumberOfItemsPerRow = 3;

    #endregion

    #region Methods
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		if (value is int intValue)
			return Math.Ceiling((double)intValue / NumberOfItemsPerRow) * NumberBoxHeight;

		return 0;
	}

	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		throw new NotImplementedException();
	}
    #endregion
}
