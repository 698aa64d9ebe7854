/*
 * Provides bindable row models for expandable lists and group containers for grouped lists.
 * CommonItemViewModel carries a title, a description and an expand flag, and derives a row height
 * and a colour from that flag; its ExpandCell command toggles the flag. The generic subclass adds
 * a typed Item and CommonImageViewModel adds an image, each setter skipping notification when the
 * value is unchanged. The two group classes are ObservableCollections of these rows with a
 * GroupName. Adding or removing rows notifies the list, while a name change is notified
 * separately.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Ticketing.Mobile.Core.ViewModels.CommonItemViewModels
{
    public class CommonGroupViewModel : ObservableCollection<CommonItemViewModel>
    {
        private string _groupName;

        public CommonGroupViewModel(string groupName, IEnumerable<CommonItemViewModel> source) : base(source)
        {
            this.GroupName = groupName;
        }

        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                // The comparison is ordinal, so names that differ only by letter case still count
                // as a change and are announced.
                if (String.Equals(_groupName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _groupName = value;
                // ObservableCollection has no RaisePropertyChanged, so the event is raised through
                // its protected OnPropertyChanged, with the name built by nameof.
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(GroupName)));
            }
        }
    }

    /// <summary>
    /// Same as the non-generic group but holds typed rows, so bindings can reach Item on each
    /// entry.
    /// </summary>
    public class CommonGroupViewModel<T> : ObservableCollection<CommonItemViewModel<T>>
    {
        private string _groupName;

        public CommonGroupViewModel(string groupName, IEnumerable<CommonItemViewModel<T>> source) : base(source)
        {
            this.GroupName = groupName;
        }

        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                if (String.Equals(_groupName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _groupName = value;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(GroupName)));
            }
        }

    }

    public class CommonImageViewModel<T> : CommonItemViewModel<T>
    {
        private Xamarin.Forms.ImageSource image;

        public Xamarin.Forms.ImageSource Image
        {
            get => image;
            set
            {
                if (object.Equals(value, image))
                {
                    return;
                }

                image = value;
                RaisePropertyChanged(() => Image);
            }
        }
    }

    public class CommonItemViewModel<T> : CommonItemViewModel
    {
        private T item;

        public T Item
        {
            get => item;
            set
            {
                if (object.Equals(value, item))
                {
                    return;
                }

                item = value;
                RaisePropertyChanged(() => Item);
            }
        }
    }

    public class CommonItemViewModel : MvvmCross.ViewModels.MvxViewModel
    {
        private System.Windows.Input.ICommand expandCell;
        private string title;
        private string description;

        public System.Windows.Input.ICommand ExpandCell
        {
            get => expandCell;
            set
            {
                if (object.Equals(value, expandCell))
                {
                    return;
                }

                expandCell = value;
                RaisePropertyChanged(() => ExpandCell);
            }
        }

        /// <summary>
        /// Rows start expanded, so the details row stays shown until the command first runs.
        /// </summary>
        private bool expand = true;

        public CommonItemViewModel()
        {
            // Xamarin.Forms Command wrapping HandleExpand; each execution flips Expand.
            this.ExpandCell = new Command(HandleExpand);
        }

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public bool Expand
        {
            get => expand;
            set
            {
                if (expand == value)
                {
                    return;
                }

                expand = value;
                // Both derived properties read Expand, so they are announced along with it.
                RaisePropertyChanged(() => ExpandableRowHeight);
                RaisePropertyChanged(() => ExpandColor);
                RaisePropertyChanged(() => Expand);
            }
        }

        public GridLength ExpandableRowHeight
        {
            get
            {
                // The 0 converts implicitly to an absolute GridLength of zero, collapsing the row;
                // Auto sizes the row to its content.
                return Expand ? GridLength.Auto : 0;
            }
        }

        public string ExpandColor
        {
            get
            {
                // Expanded gives "#898989", collapsed "#ffffff".
                return Expand ? "#898989" : "#ffffff";
            }
        }

        private void HandleExpand()
        {
            Expand = !Expand;
            RaisePropertyChanged(() => ExpandableRowHeight);
            RaisePropertyChanged(() => ExpandColor);
        }
    }
}
