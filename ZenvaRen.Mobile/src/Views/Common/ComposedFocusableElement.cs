/*
 * Lets a content view act as one focusable control wrapping an inner element. Focus requests on
 * the outer view go to InnerElement, and the outer IsFocused is set to match.
 */
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Views.Common
{
    public abstract class ComposedFocusableElement : BaseContentView
    {
        public abstract VisualElement InnerElement { get; }

        protected ComposedFocusableElement()
        {
            // Focus() and Unfocus() on this view raise FocusChangeRequested, so subscribing here
            // routes every such request through the handler below.
            FocusChangeRequested += ComposedFocusableElement_FocusChangeRequested;
        }

        /// <summary>
        /// Meant to be wired to InnerElement's focus events so the outer view's focus state follows
        /// the inner one.
        /// </summary>
        protected virtual void InnerElement_Focused(object sender, FocusEventArgs e)
        {
            Focus();
        }

        protected virtual void InnerElement_Unfocused(object sender, FocusEventArgs e)
        {
            Unfocus();
        }

        private void ComposedFocusableElement_FocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            if (e.Focus)
            {
                InnerElement.Focus();
                // IsFocused is read-only, so it is written through its property key, and e.Result
                // reports whether focus was taken.
                SetValue(Microsoft.Maui.Controls.VisualElement.IsFocusedPropertyKey, true);
                e.Result = true;
            }
            else
            {
                InnerElement.Unfocus();
                SetValue(Microsoft.Maui.Controls.VisualElement.IsFocusedPropertyKey, false); // Read only
                e.Result = false;
            }
        }
    }
}
