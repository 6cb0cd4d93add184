/*
 * Extension methods that reach the generated row and cell containers of a WPF DataGrid by index.
 * GetRow and GetCell scroll the grid when a container has not been generated yet, then try again.
 * GetCell finds the row's cells presenter through a recursive visual-tree search and asks its
 * generator for the cell at the column index.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace FA.UIFrameShared.EventViewer
{
    /// <summary>
    /// static Data Grid Helper
    /// </summary>
    public static class DataGridHelper
    {
        /// <summary>
        /// Get the Visual child
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent">Media Visual</param>
        /// <returns>visual object</returns>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search: each child is tested and then its whole subtree is searched
            // before the next sibling, so the first match in that order is returned, or null when
            // there is none.
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // The recursion descends through template parts, for example a border that
                    // wraps the cells presenter inside a row.
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Gets the cell.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <returns>DataGridCell object</returns>
        public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int column)
        {
            if (row != null)
            {
                // The presenter is missing while the row's template has not been applied yet, for
                // instance for a row that is not laid out.
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    // Scrolling the row and the requested column into view forces layout so the
                    // presenter exists for the second search.
                    grid.ScrollIntoView(row.Item, grid.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                // ContainerFromIndex returns null for a column whose cell container has not been
                // generated, so callers can receive a null cell.
                return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }
            return null;
        }

        /// <summary>
        /// Gets the cell.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <returns>DataGridCell object.</returns>
        public static DataGridCell GetCell(this DataGrid grid, int row, int column)
        {
            // The index is first turned into a row container, scrolling if needed, then handed to
            // the row-based overload; a null row gives a null cell.
            DataGridRow rowContainer = grid.GetRow(row);
            return grid.GetCell(rowContainer, column);
        }

        /// <summary>
        /// Gets the row.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="index">The index.</param>
        /// <returns>DataGridRow object.</returns>
        public static DataGridRow GetRow(this DataGrid grid, int index)
        {
            // A virtualized row that is out of view has no container yet, so ContainerFromIndex
            // returns null.
            DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                grid.UpdateLayout();
                // Items[index] throws for an index outside the items, and after scrolling the
                // container can still be null if it was not generated.
                grid.ScrollIntoView(grid.Items[index]);
                row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// Applies a grid's selection change to a view model's collection of selected items.
        /// </summary>
        /// <param name="selectedItems">The view model's selected items.</param>
        /// <param name="e">The grid's selection change.</param>
        public static void ApplySelectionChange<T>(this ICollection<T> selectedItems, SelectionChangedEventArgs e)
        {
            foreach (T item in e.RemovedItems)
            {
                selectedItems.Remove(item);
            }
            foreach (T item in e.AddedItems)
            {
                selectedItems.Add(item);
            }
        }

        /// <summary>
        /// Gets the selected row.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>DataGridRow object</returns>
        public static DataGridRow GetSelectedRow(this DataGrid grid)
        {
            // There is no scrolling here, so the result is null whenever the selected item has no
            // generated row, including when nothing is selected.
            return (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);
        }
    }
}
