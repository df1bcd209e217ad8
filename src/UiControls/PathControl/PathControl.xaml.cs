/*
 * A WPF path box built around a text box. Typing a folder path lists the matching subdirectories
 * from the file system in a suggestions popup. A second popup lists recently used paths, most
 * recent first and capped at ten. Key handlers on the text box and on both list boxes move focus
 * between them, copy the highlighted item into the text, and on Return or a click raise
 * OpenDirectoryRequested with the path. Showing one popup through its property closes the other.
 * The shared flag _isPathSelectedByUser decides whether selection changes in either list overwrite
 * the text: keyboard input sets it and hovering the mouse over an item clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using FtpTransferCore.UiControls.TextBoxes;

namespace FtpTransferCore.UiControls.PathControl
{
    public partial class PathControl
    {
        /// <summary>
        /// The default value is null. The constructor assigns an empty collection so that the
        /// Clear, Add and Count calls elsewhere have an instance to work on.
        /// </summary>
        public static readonly DependencyProperty PathSuggestionsProperty =
            DependencyProperty.Register("PathSuggestions", typeof(ObservableCollection<string>), typeof(PathControl), new PropertyMetadata(null));

        public static readonly DependencyProperty RecentPathsProperty =
            DependencyProperty.Register("RecentPaths", typeof(ObservableCollection<string>), typeof(PathControl), new PropertyMetadata(null));

        /// <summary>
        /// Holds the text for which suggestions were last computed. PathTbx_KeyUp skips the
        /// directory lookup when the text still equals it.
        /// </summary>
        private string _previousPath = string.Empty;
        /// <summary>
        /// Holds the cursor saved while the resize grip is dragged, so it can be put back when the
        /// drag completes.
        /// </summary>
        private Cursor _originalCursor;
        /// <summary>
        /// The selection-changed handlers copy the selected item into the text only while this is
        /// true. Key presses in the text box or in either list set it. Mouse hover clears it, so
        /// hovering highlights an item without replacing the typed path.
        /// </summary>
        private bool _isPathSelectedByUser;

        public event EventHandler<OpenDirectoryRequestedEventArgs> OpenDirectoryRequested;

        public ObservableCollection<string> PathSuggestions
        {
            get { return (ObservableCollection<string>) GetValue(PathSuggestionsProperty); }
            set { SetValue(PathSuggestionsProperty, value); }
        }

        public ObservableCollection<string> RecentPaths
        {
            get { return (ObservableCollection<string>)GetValue(RecentPathsProperty); }
            set { SetValue(RecentPathsProperty, value); }
        }

        /// <summary>
        /// Defaults to false. Until it is set, ShowDirectorySuggestions returns at once, but the
        /// recent-paths list for empty text still appears.
        /// </summary>
        public bool IsAutoSuggestEnabled { get; set; }

        public string CurrentPath
        {
            get { return PathTbx.Text; }
            // The caret goes to the end after assignment, so further typing appends to the new
            // path.
            set
            {
                PathTbx.Text = value;
                MoveCaretToEnd();
            }
        }

        private void MoveCaretToEnd()
        {
            PathTbx.SelectionStart = PathTbx.Text.Length;
        }

        /// <summary>
        /// Setting this to true may leave it false: ShowPathSuggestionsPopup opens nothing when
        /// PathSuggestions is empty.
        /// </summary>
        private bool IsPathSuggestionsPopupOpen
        {
            get { return PathSuggestionsPopup.IsOpen; }
            set
            {
                if (value)
                {
                    ShowPathSuggestionsPopup();
                }
                else
                {
                    HidePathSuggestionsPopup();
                }
            }
        }

        private void ShowPathSuggestionsPopup()
        {
            // The recent popup is closed even when there are no suggestions, so at most one popup
            // is open.
            IsRecentPathsPopUpOpen = false;

            if (PathSuggestions.Count != 0)
            {
                PathSuggestionsPopup.IsOpen = true;
                PathSuggestionsLbx.Visibility = Visibility.Visible;
            }
        }

        private void HidePathSuggestionsPopup()
        {
            PathSuggestionsPopup.IsOpen = false;
            PathSuggestionsLbx.Visibility = Visibility.Collapsed;
        }

        private bool IsRecentPathsPopUpOpen
        {
            get { return RecentPathsPopup.IsOpen; }
            set
            {
                if (value)
                {
                    ShowRecentPathsPopup();
                }
                else
                {
                    HideRecentPathsPopup();
                }
            }
        }

        /// <summary>
        /// Setting IsChecked to true raises RecentPathsDropDownBtn_Checked, which calls back into
        /// this method. The second pass does not change IsChecked again, so the recursion stops.
        /// That handler also clears the selection and returns focus to the text box.
        /// </summary>
        protected virtual void ShowRecentPathsPopup()
        {
            IsPathSuggestionsPopupOpen = false;

            RecentPathsPopup.IsOpen = true;
            RecentPathsDropDownBtn.IsChecked = true;
            RecentPathsLbx.Visibility = Visibility.Visible;
        }

        private void HideRecentPathsPopup()
        {
            // Unchecking the button raises RecentPathsDropDownBtn_Unchecked, which calls this
            // method again. The repeat finds IsChecked already false and ends there.
            RecentPathsPopup.IsOpen = false;
            RecentPathsDropDownBtn.IsChecked = false;
            RecentPathsLbx.Visibility = Visibility.Collapsed;
        }

        public PathControl()
        {
            InitializeComponent();
            PathSuggestions = new ObservableCollection<string>();
            RecentPaths = new ObservableCollection<string>();
            // Both popups are anchored to the outer border, so they open beneath the whole control
            // rather than only the text box.
            PathSuggestionsPopup.PlacementTarget = OuterBorder;
            RecentPathsPopup.PlacementTarget = OuterBorder;
        }

        /// <summary>
        /// Used to filter key up's that could trigger path suggestion.
        /// I don't bother about showing path suggestions if a user uses Left/Right arrow keys. They are simply ignored.
        /// </summary>
        private void PathTbx_KeyUp(object sender, KeyEventArgs e)
        {
            // Return has already been acted on in PathTbx_PreviewKeyDown. This only closes the
            // popups once the key is released.
            if (e.Key == Key.Escape || e.Key == Key.Return)
            {
                IsPathSuggestionsPopupOpen = false;
                IsRecentPathsPopUpOpen = false;

                return;
            }

            if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.F4 || e.Key == Key.Right)
                return;

            // Keys that leave the text unchanged, such as Shift or Ctrl, trigger no new lookup.
            if (CurrentPath.Equals(_previousPath))
                return;

            // Empty text is handled by PathTbx_TextChanged, which shows recent paths instead.
            // _previousPath is not updated in that case.
            if (string.IsNullOrEmpty(CurrentPath))
                return;

            ShowDirectorySuggestions(CurrentPath);

            _previousPath = CurrentPath;
        }

        private void ShowDirectorySuggestions(string path)
        {
            if (!IsAutoSuggestEnabled)
                return;

            // The list is cleared before the lookup. If the lookup fails, it stays empty and the
            // popup state is left as it was.
            PathSuggestions.Clear();

            var searchPath = AddMissingBackslash(path);

            var directories = GetSuggestions(searchPath);

            if (directories == null)
                return;

            PopulateDirectoryList(directories);
            SortListItemsAscending();
            IsPathSuggestionsPopupOpen = (PathSuggestionsLbx.Items.Count > 0);
        }

        /// <summary>
        /// The result always ends up with a backslash that splits the folder part from the name
        /// prefix. "C:" becomes "C:\". "Win" has no colon and no leading backslash, so it becomes
        /// "Win\". "C:\Win" and "\\server" are returned unchanged.
        /// </summary>
        private static string AddMissingBackslash(string path)
        {
            if (!path.StartsWith("\\"))
                if (!path.Contains(":"))
                    path = path + @"\";

            if (path.EndsWith(":"))
                path = path + "\\";
            return path;
        }

        /// <summary>
        /// Splits at the last backslash into a folder and a prefix pattern. For "C:\Win" it
        /// searches "C:\" with "Win*". For "C:\Windows\" the pattern is "*", which lists every
        /// subdirectory. Directories marked System are dropped and full paths are returned. ToList
        /// runs the filter inside the try, so any error from a missing folder, bad characters or
        /// denied access becomes a null result.
        /// </summary>
        private static IEnumerable<string> GetSuggestions(string path)
        {
            try
            {
                var sub = GetSearchPattern(path);
                var dir = GetDirectoryToSearch(path);
                var directoryInfos = new DirectoryInfo(dir).GetDirectories(sub);

                var directories =
                    directoryInfos.Where(c => (c.Attributes & FileAttributes.System) != FileAttributes.System);

                return directories.Select(c => c.FullName).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string GetDirectoryToSearch(string path)
        {
            // Keeps everything up to and including the last backslash. With no backslash, for
            // example "C:foo", the index is -1 and the result is empty, so the lookup fails and
            // GetSuggestions returns null.
            return path.Remove(GetLastBackslashIndex(path) + 1);
        }

        private static int GetLastBackslashIndex(string path)
        {
            return path.LastIndexOf(@"\", StringComparison.Ordinal);
        }

        private static string GetSearchPattern(string path)
        {
            // The substring starts at the backslash itself, so Trim removes it before "*" is
            // appended: "\Win" becomes "Win*".
            string sub = path.Substring(GetLastBackslashIndex(path));
            sub = sub.Trim('\\');
            return string.Format("{0}*", sub);
        }

        private void PopulateDirectoryList(IEnumerable<string> directories)
        {
            foreach (string path in directories)
            {
                PathSuggestions.Add(path);
            }
        }

        private void SortListItemsAscending()
        {
            // An empty property name sorts by the string items themselves.
            PathSuggestionsLbx.Items.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
        }

        private void PathTbx_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While the left mouse button is held, every key is swallowed, so the text cannot be
            // edited in the middle of a mouse action.
            if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
            {
                e.Handled = true;
                return;
            }

            _isPathSelectedByUser = true;

            // F4 toggles the recent popup. Clearing the selection lets a later Down press choose
            // the first entry afresh.
            if (e.Key == Key.F4)
            {
                if (IsRecentPathsPopUpOpen)
                {
                    IsRecentPathsPopUpOpen = false;
                }
                else
                {
                    IsRecentPathsPopUpOpen = true;
                    RecentPathsLbx.SelectedIndex = -1;
                }
                e.Handled = true;
                return;
            }

            if (e.Key == Key.Return)
            {
                // The path is trimmed and normalised by GetValidPath. Nothing is raised for blank
                // text. The key is not marked handled, so PathTbx_KeyUp later closes the popups.
                string path = GetValidPath(CurrentPath);

                if (string.IsNullOrWhiteSpace(path))
                    return;

                RequestDirectoryOpening(path);
                return;
            }

            // Only one popup can be open, so at most one of these Up/Down blocks applies. Down
            // enters the suggestions at the top and Up enters them at the bottom.
            if (e.Key == Key.Down && IsPathSuggestionsPopupOpen)
            {
                PathSuggestionsLbx.SelectedIndex = 0;
                ShiftFocusToSelectedSuggestion();
                e.Handled = true;
            }

            if (e.Key == Key.Down && IsRecentPathsPopUpOpen)
            {
                RecentPathsLbx.SelectedIndex = 0;
                ShiftFocusToSelectedRecentPath();
                e.Handled = true;
            }

            if (e.Key == Key.Up && IsPathSuggestionsPopupOpen)
            {
                PathSuggestionsLbx.SelectedIndex = PathSuggestionsLbx.Items.Count - 1;
                ShiftFocusToSelectedSuggestion();
                e.Handled = true;
            }

            if (e.Key == Key.Up && IsRecentPathsPopUpOpen)
            {
                RecentPathsLbx.SelectedIndex = 0;
                ShiftFocusToSelectedRecentPath();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Trailing slashes and backslashes are removed, except that a bare drive keeps its root:
        /// "C:\" trims to "C:" and is returned as "C:\", while "C:\Temp\\" becomes "C:\Temp". If
        /// trimming leaves nothing, as with "\\", the original text is returned.
        /// </summary>
        private static string GetValidPath(string path)
        {
            string validPath = path.TrimEnd(new[] {'/', '\\'});
            if (!validPath.Contains("\\") && validPath.EndsWith(":"))
            {
                return validPath + "\\";
            }

            if (!string.IsNullOrEmpty(validPath))
            {
                return validPath;
            }

            return path;
        }

        private void RequestDirectoryOpening(string path)
        {
            IsPathSuggestionsPopupOpen = false;
            IsRecentPathsPopUpOpen = false; 

            var eventArgs = new OpenDirectoryRequestedEventArgs(path);
            // Copying the delegate to a local means the null check and the call use the same set
            // of subscribers.
            EventHandler<OpenDirectoryRequestedEventArgs> handler = OpenDirectoryRequested;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        private void ShiftFocusToSelectedSuggestion()
        {
            // The container can be null if the list has not generated it yet. In that case only
            // the scroll happens. When the item is found, focusing it makes the list's own
            // PreviewKeyDown receive the next keys.
            var listBoxItem = (ListBoxItem) PathSuggestionsLbx.ItemContainerGenerator.ContainerFromItem(PathSuggestionsLbx.SelectedItem);
            if (listBoxItem != null) listBoxItem.Focus();
            PathSuggestionsLbx.ScrollIntoView(PathSuggestionsLbx.SelectedItem);
        }

        private void ShiftFocusToSelectedRecentPath()
        {
            var listBoxItem = (ListBoxItem)RecentPathsLbx.ItemContainerGenerator.ContainerFromItem(RecentPathsLbx.SelectedItem);
            if (listBoxItem != null) listBoxItem.Focus();
            RecentPathsLbx.ScrollIntoView(RecentPathsLbx.SelectedItem);
        }

        private void PathSuggestionsLbx_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _isPathSelectedByUser = true;

            if (e.Key == Key.F4)
            {
                if (IsRecentPathsPopUpOpen)
                {
                    IsRecentPathsPopUpOpen = false;
                }
                else
                {
                    IsRecentPathsPopUpOpen = true;
                    RecentPathsLbx.SelectedIndex = -1;
                }
                e.Handled = true;
                return;
            }

            // The text already holds the highlighted path from the selection-changed handler. The
            // path is recorded as recent before the open request is raised. Neither the key nor
            // the event is marked handled here.
            if (e.Key == Key.Return)
            {
                IsPathSuggestionsPopupOpen = false;
                AddToRecentPaths(CurrentPath);
                RequestDirectoryOpening(CurrentPath);
            }

            // Moving past either end of the list returns to the text box. The text is replaced by
            // the most recent path when there is one, and the selection is cleared.
            if (e.Key == Key.Up && PathSuggestionsLbx.SelectedIndex == 0)
            {
                if (RecentPaths.Count != 0)
                {
                    CurrentPath = RecentPaths.First();
                }
                PutFocusOnPathTextbox();
                PathSuggestionsLbx.SelectedIndex = -1;
                e.Handled = true;
            }

            if (e.Key == Key.Down && PathSuggestionsLbx.SelectedIndex == PathSuggestionsLbx.Items.Count - 1)
            {
                if (RecentPaths.Count != 0)
                {
                    CurrentPath = RecentPaths.First();
                }
                PutFocusOnPathTextbox();
                PathSuggestionsLbx.SelectedIndex = -1;
                e.Handled = true;
            }

            // Any other key sends focus back to the text box so typing continues there.
            if (e.Key != Key.Up && e.Key != Key.Down && e.Key != Key.Return)
            {
                PutFocusOnPathTextbox();
            }
        }

        private void PutFocusOnPathTextbox()
        {
            if (PathTbx != null)
            {
                PathTbx.Focus();
                PathTbx.SelectionStart = PathTbx.Text.Length;
            }
        }

        private void PathSuggestionsLbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isPathSelectedByUser)
                return;

            // Runs on every selection change, including one set in code. The flag check keeps
            // hover-driven changes from rewriting the text.
            var path = (string) PathSuggestionsLbx.SelectedItem;
            if (!string.IsNullOrEmpty(path))
            {
                CurrentPath = path;
            }
        }

        private void PathSuggestionsLbx_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the mouse after dragging the scrollbar thumb is not treated as choosing an
            // item.
            var clickedThumb = e.OriginalSource as Thumb;
            if (clickedThumb != null && clickedThumb.IsDragging)
            {
                return;
            }

            IsPathSuggestionsPopupOpen = false;

            if (string.IsNullOrWhiteSpace(CurrentPath) && RecentPaths.Count != 0)
            {
                CurrentPath = RecentPaths.First();
            }

            AddToRecentPaths(CurrentPath);
            RequestDirectoryOpening(CurrentPath);
        }

        /// <summary>
        /// Matches are case-insensitive. An existing entry is moved to the front with the new
        /// spelling. When an eleventh item appears, the oldest one at index 10 is dropped, so the
        /// list never holds more than ten.
        /// </summary>
        public void AddToRecentPaths(string path)
        {
            string recentItem = RecentPaths.FirstOrDefault(item => item.ToUpperInvariant().Equals(path.ToUpperInvariant()));
            if (recentItem != null)
            {
                RecentPaths.Remove(recentItem);
            }

            RecentPaths.Insert(0, path);

            if (RecentPaths.Count > 10)
            {
                RecentPaths.RemoveAt(10);
            }
        }

        private void RecentPathsLbx_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _isPathSelectedByUser = true;

            // Return opens whatever the text holds, which the selection handler has already set to
            // the highlighted recent path.
            if (e.Key == Key.Return)
            {
                IsRecentPathsPopUpOpen = false;
                AddToRecentPaths(CurrentPath);
                RequestDirectoryOpening(CurrentPath);
                return;
            }
            if (e.Key == Key.F4 || e.Key == Key.Escape)
            {
                IsRecentPathsPopUpOpen = false;
                // Only focus is moved here. Unlike PutFocusOnPathTextbox, the caret is not
                // repositioned.
                PathTbx.Focus();
                return;
            }

            if (e.Key != Key.Up && e.Key != Key.Down)
            {
                PutFocusOnPathTextbox();
            }
        }

        private void RecentPathsLbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isPathSelectedByUser) 
                return;

            var path = (string) RecentPathsLbx.SelectedItem;
            if (!string.IsNullOrEmpty(path))
            {
                CurrentPath = path;
            }
        }

        private void RecentPathsLbx_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var clickedThumb = e.OriginalSource as Thumb;
            if (clickedThumb != null && clickedThumb.IsDragging)
            {
                return;
            }

            IsRecentPathsPopUpOpen = false;

            AddToRecentPaths(CurrentPath);
            RequestDirectoryOpening(CurrentPath);
        }

        private void ResizeGrip_DragStarted(object sender, DragStartedEventArgs e)
        {
            _originalCursor = Cursor;
            Cursor = Cursors.SizeNWSE;
        }

        private void ResizeGrip_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            Cursor = _originalCursor;
        }

        private void ResizeGrip_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The new size is the list's current rendered size plus the drag offset, clamped below
            // by the minimum. For example, height 200 with a change of -250 gives -50, so
            // MinHeight is used.
            var newHeight = PathSuggestionsLbx.ActualHeight + e.VerticalChange;
            var newWidth = PathSuggestionsLbx.ActualWidth + e.HorizontalChange;

            PathSuggestionsLbx.Width = newWidth > PathSuggestionsLbx.MinWidth ? newWidth : PathSuggestionsLbx.MinWidth;
            PathSuggestionsLbx.Height = newHeight > PathSuggestionsLbx.MinHeight ? newHeight : PathSuggestionsLbx.MinHeight;
        }

        private void PathControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving to any ListBoxItem or TextBox counts as staying inside, which keeps a
            // popup open while the user arrows through its items.
            if (IsPathSuggestionsPopupOpen && IsFocusOutsidePathSuggestions(e.NewFocus))
            {
                IsPathSuggestionsPopupOpen = false;
            }

            if (IsRecentPathsPopUpOpen && IsFocusOutsideRecentPaths(e.NewFocus))
            {
                IsRecentPathsPopUpOpen = false;
            }

            // Once both popups are closed, unsubmitted edits may be reverted by
            // RestoreCurrentPath.
            if (!IsPathSuggestionsPopupOpen && !IsRecentPathsPopUpOpen)
            {
                RestoreCurrentPath();
            }
        }

        protected virtual void RestoreCurrentPath()
        {
            // The text reverts to the most recent path only if it differs and keyboard focus has
            // left the control. With no recent paths, the typed text stays.
            if (RecentPaths.Count != 0 && !RecentPaths.First().Equals(CurrentPath) && !IsKeyboardFocusWithin)
            {
                CurrentPath = RecentPaths.First();
            }
        }

        private bool IsFocusOutsidePathSuggestions(IInputElement newFocus)
        {
            bool isDescended = Equals(newFocus, PathSuggestionsLbx) || newFocus is ListBoxItem || newFocus is TextBox;

            return !isDescended;
        }

        private bool IsFocusOutsideRecentPaths(IInputElement newFocus)
        {
            bool areDescended = Equals(newFocus, RecentPathsLbx) || newFocus is ListBoxItem || newFocus is TextBox;

            return !areDescended;
        }

        private void RecentPathsPopup_Closed(object sender, EventArgs e)
        {
            // Keeps the toggle button in step when the popup closes by some other route.
            // Unchecking raises the Unchecked handler, which runs HideRecentPathsPopup.
            RecentPathsDropDownBtn.IsChecked = false;
        }

        private void RecentPathsDropDownBtn_Checked(object sender, RoutedEventArgs e)
        {
            IsRecentPathsPopUpOpen = true;
            RecentPathsLbx.SelectedIndex = -1;
            // Focus returns to the text box so typing and F4 keep working after the button is
            // clicked.
            PutFocusOnPathTextbox();
        }

        private void RecentPathsDropDownBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            IsRecentPathsPopUpOpen = false;
        }

        private void PathItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover selects and focuses the item without changing the text, because the flag is
            // cleared first. The next key press in the list sets the flag again.
            _isPathSelectedByUser = false;

            var focused = sender as ListBoxItem;
            if (focused != null)
            {
                focused.IsSelected = true;
                focused.Focus();
            }
        }

        private void PathItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This tunnelling handler runs before the list box's MouseLeftButtonUp handlers. The
            // clicked item's text is therefore in CurrentPath before they record it and request
            // the open.
            if (e.ButtonState == MouseButtonState.Released)
            {
                var clickedLbxItem = sender as ListBoxItem;
                if (clickedLbxItem != null)
                {
                    CurrentPath = clickedLbxItem.Content.ToString();
                }
            }
        }

        private void PathTbx_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box replaces directory suggestions with the recent paths.
            if (string.IsNullOrEmpty(CurrentPath))
            {
                ShowLastUsedLocations();
            }
        }

        protected virtual void ShowLastUsedLocations()
        {
            // The ascending sort is removed so recent paths keep their most-recent-first order.
            // Only the first five are shown, and the popup stays closed if there are none.
            PathSuggestionsLbx.Items.SortDescriptions.Clear();
            PathSuggestions.Clear();
            PopulateDirectoryList(RecentPaths.Take(5));
            IsPathSuggestionsPopupOpen = true;
        }

        private void PathTbx_PreviewMouseLeftBtnDown(object sender, MouseButtonEventArgs e)
        {
            // The first click on an unfocused box only focuses it. Marking the click handled stops
            // it from placing the caret and undoing the select-all done in
            // PathTbx_GotKeyboardFocus.
            if (PathTbx.IsKeyboardFocusWithin)
                return;

            PathTbx.Focus();
            e.Handled = true;
        }

        private void PathTbx_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The whole path is selected on focus, so typing replaces it.
            PathTbx.SelectAll();
        }
    }
}
