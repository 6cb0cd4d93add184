/*
 * Picks the Visibility of one wizard page button from two bound values: the wizard's own button
 * Visibility and the page's WizardPageButtonVisibility setting. The page setting wins, except
 * Inherit, which passes the wizard's value through. It is a one-way multi-binding converter, and
 * converting back always throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
namespace FA.UIFrameShared.CustomControls.Wizard
{
    /// <summary>
    /// Interface for value converter for the wizard page buttons visibility
    /// </summary>
    public class WizardPageButtonVisibilityConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Converts for visibility
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>object.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must supply exactly these two values in this order; an unset or mistyped
            // value makes the unboxing cast throw InvalidCastException.
            Visibility wizardVisibility = (Visibility)values[0];
            WizardPageButtonVisibility visibility = (WizardPageButtonVisibility)values[1];

            //default to Visible
            Visibility ret = Visibility.Visible;

            // An enum value with no case here falls through and leaves the Visible default in
            // place.
            switch (visibility)
            {
                case WizardPageButtonVisibility.Inherit:
                    // For example, a page set to Inherit on a wizard whose button is Collapsed
                    // also yields Collapsed.
                    ret = wizardVisibility;
                    break;
                case WizardPageButtonVisibility.Collapsed:
                    ret = Visibility.Collapsed;
                    break;
                case WizardPageButtonVisibility.Hidden:
                    ret = Visibility.Hidden;
                    break;
                case WizardPageButtonVisibility.Visible:
                    ret = Visibility.Visible;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>object[].</returns>
        /// <exception cref="NotSupportedException"></exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must therefore be one-way, because any write back from
            // the target throws.
            throw new NotSupportedException();
        }
    }
}
