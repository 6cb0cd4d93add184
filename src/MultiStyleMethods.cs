/*
 * Merges one WPF Style into another in place: the second style's BasedOn chain is folded in first,
 * root ancestor first, then its own setters, triggers and resources. The target style's TargetType
 * is narrowed when the merged style targets a derived type. Because the style is modified, it must
 * not be sealed yet, which WPF does once a style is in use.
 */
using System.Windows;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Class to merge styles
    /// </summary>
    public static class MultiStyleMethods
    {
       /// <summary>
       /// Merges the specified has resources.
       /// Merges the second style into the frist
       /// </summary>
       /// <param name="style1">The style1.</param>
       /// <param name="style2">The style2.</param>
       /// <exception cref="System.ArgumentNullException">
       /// style1
       /// or
       /// style2
       /// </exception>
       public static void Merge(this Style style1, Style style2)
        {
            if (style1 == null)
            {
                throw new System.ArgumentNullException("style1");
            }

            if (style2 == null)
            {
                throw new System.ArgumentNullException("style2");
            }

            // Note: Need to do this for strong typing to work.  For some reason even after changing the
            // thype of the target style the resulting class / template merge doesn't happen, need to
            // force type change on the target of the style if the style2 is a derived type of style1
            if (style1.TargetType.IsAssignableFrom(style2.TargetType))
            {
                // For example, a first style targeting Control merged with one targeting Button
                // ends up targeting Button; a style whose target is not a subtype leaves
                // TargetType unchanged.
                style1.TargetType = style2.TargetType;
            }

            if (style2.BasedOn != null)
            {
                // Merging BasedOn before style2's own entries puts ancestor setters and triggers
                // earlier in the collections and lets style2's own resources overwrite its
                // ancestors' resources with the same key.
                Merge(style1, style2.BasedOn);
            }

            foreach (SetterBase currentSetter in style2.Setters)
            {
                // The setter and trigger objects themselves are added to the first style's
                // collections, without new instances being built.
                style1.Setters.Add(currentSetter);
            }

            foreach (TriggerBase currentTrigger in style2.Triggers)
            {
                style1.Triggers.Add(currentTrigger);
            }

            foreach (object key in style2.Resources.Keys)
            {
                // On a duplicate key the merged style's resource replaces the existing one in
                // style1.
                style1.Resources[key] = style2.Resources[key];
            }
        }
    }
}
