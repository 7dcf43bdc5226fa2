namespace ZenvaRen.Mobile.Extensions
{
    public static class ElementExtensions
    {
        /// <summary>
        /// The nearest page above the element, or null while it is not on a page.
        /// </summary>
        public static Page GetParentPage(this Element element)
        {
            var parent = element?.Parent;
            while (parent is not null and not Page)
            {
                parent = parent.Parent;
            }

            return parent as Page;
        }
    }
}
