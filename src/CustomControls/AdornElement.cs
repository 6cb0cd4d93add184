/*
 * Adds and removes a GreyAdorner on the adorner layer above a given element; the same element must
 * be passed to both calls so the same layer is found.
 */
using System.Windows;
using System.Windows.Documents;

namespace FA.UIFrameShared.CustomControls
{
    /// <summary>
    /// Attaches and detaches grey adorners on UI elements.
    /// </summary>
    public class AdornElement
    {
        /// <summary>
        /// This method attaches the adorner to the given UI element.
        /// </summary>
        /// <param name="uiElement">The UI element to attach the adorner to.</param>
        /// <param name="adorner">The adorner to use.</param>
        public void AttachAdorner(UIElement uiElement, GreyAdorner adorner)
        {
            // GetAdornerLayer returns null when no AdornerLayer sits above the element in the
            // visual tree, so the element must already be placed under one, as a Window provides,
            // before attaching.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(uiElement);
            adornerLayer.Add(adorner);
        }

        /// <summary>
        /// This method removes the adorner from the given UI element.
        /// </summary>
        /// <param name="uiElement">The UI element to detach the adorner from.</param>
        /// <param name="adorner">The adorner to remove.</param>
        public void DetachAdorner(UIElement uiElement, GreyAdorner adorner)
        {
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(uiElement);
            adornerLayer.Remove(adorner);
        }
    }
}
