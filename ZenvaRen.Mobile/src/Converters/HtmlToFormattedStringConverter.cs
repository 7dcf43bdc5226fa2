/*
 * Multi-value converter that turns a small HTML fragment into a FormattedString of spans.
 * values[0] is the HTML, values[1] an optional Style and values[2] an optional text color, both
 * applied to every span. Paragraph and break tags are handled first, the text is then split into
 * plain and bold runs around strong elements, each run becomes a span, and leftover tags and
 * entities are finally stripped from each span.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZenvaRen.Mobile.Converters;

public class HtmlToFormattedStringConverter : IMultiValueConverter
{
    /// <summary>
    /// Set at the start of each Convert call and read by CreateStyledSpan during that call.
    /// </summary>
    private Style?                    requestedStyle;
    private Microsoft.Maui.Graphics.Color? requestedTextColor;

    public object Convert (object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // A null HTML value is returned as null. Otherwise values must hold at least three
        // entries, because the next lines index 1 and 2.
        if (values[0] == null)
            return values[0];

        requestedStyle     = values is not null ? values[1] as Style : null;
        requestedTextColor = values is not null ? values[2] as Microsoft.Maui.Graphics.Color : null;

        var formattedString = new FormattedString ();

        // Paragraph and break handling runs before the strong split. E.g. "<p>a
        // <strong>b</strong></p>" becomes "a <strong>b</strong>", which gives a plain run "a " and
        // a bold run "b".
        var convertedSpans =
            RemoveStrongTags (
                RemoveParagraphAndBreakTags (values[0] as string));

        foreach (var cs in convertedSpans)
            formattedString.Spans.Add (CreateStyledSpan (cs));

        // Runs after the spans are built, so tags other than strong, p and br, such as <em>, are
        // stripped from each span's own text.
        formattedString = RemoveUnsupportedTags (formattedString.Spans);

        return formattedString;
    }

    public object[] ConvertBack (object value, Type[] targetType, object parameter, CultureInfo culture)
        => throw new NotImplementedException ();

    /// <summary>
    /// Walks the strong matches left to right, adding the text between them as plain runs and each
    /// element's inner text as a bold run. Text with no match becomes a single plain run, and empty
    /// text gives an empty list.
    /// </summary>
    private static List<TextToStyle> RemoveStrongTags (string rawText)
    {
        var matches = Regex.Matches (rawText, "(<strong.*?>.*?</strong>)", RegexOptions.Singleline);

        var textToStyle = new List<TextToStyle> ();

        var matchesIndex = 0;

        foreach (Match match in matches)
        {
            if (match.Index > matchesIndex)
                textToStyle.Add (new (rawText.Substring (matchesIndex, match.Index - matchesIndex)));

            textToStyle.Add (
                item: new (text: Regex.Match (match.Value, "<strong.*?>(.*?)<\\/strong>", RegexOptions.Singleline).Groups[1].Value,
                    shouldBold: true));

            matchesIndex = match.Index + match.Length;
        }

        if (matchesIndex < rawText.Length)
            textToStyle.Add (new (rawText.Substring (matchesIndex)));

        return textToStyle;
    }

    private static FormattedString RemoveUnsupportedTags (IList<Span> spans)
    {
        var cleanFormattedString = new FormattedString ();

        foreach (var span in spans)
        {
            // Removes any remaining opening or closing tag. Named entities such as &amp; are
            // dropped rather than turned into their character.
            span.Text = Regex.Replace (span.Text, "<\\/?\\w[^>]*>|&\\w+;", String.Empty);
            cleanFormattedString.Spans.Add (span);
        }

        return cleanFormattedString;
    }

    /// <summary>
    /// Newlines are doubled before "&lt;br&gt;" becomes a newline, so break tags stay single:
    /// "a\nb&lt;br&gt;c" becomes "a\n\nb\nc". Only the exact lowercase "&lt;br&gt;" is matched.
    /// </summary>
    private static string RemoveParagraphAndBreakTags (string inputString)
    {
        inputString = inputString.Replace ("\n", "\n\n");
        inputString = inputString.Replace ("<br>", "\n");

        var removeParagraph = new Regex ("<\\s*/?\\s*p[^>]*>");

        return removeParagraph.Replace (inputString, String.Empty);
    }

    private Span CreateStyledSpan (TextToStyle textToStyle)
    {
        var span = new Span { Text = textToStyle.Text };

        if (requestedStyle is not null) 
            span.Style = requestedStyle;

        if (requestedTextColor is not null) 
            span.TextColor = requestedTextColor;

        // Bold runs are shown by switching the span's font family, not through FontAttributes.
        if (textToStyle.ShouldBold)
            span.FontFamily = "Poppins-SemiBold";

        return span;
    }

    private class TextToStyle
    {
        public TextToStyle (string? text, bool shouldBold = false)
        {
            Text       = text;
            ShouldBold = shouldBold;
        }

        public string? Text       { get; set; }
        public bool    ShouldBold { get; set; }
    }
}
