/*
 * Wraps a value with a selection flag for MvvmCross binding, raising change notifications for the
 * item, the flag and a colour string derived from the flag. The single-argument constructor also
 * attaches SelectedAction, a command that flips IsSelected. The two-argument constructor sets the
 * initial flag and leaves SelectedAction null.
 */
using System;
using MvvmCross.ViewModels;

namespace Ticketing.Mobile.Core.ViewModels.Common
{
    public class SelectableViewModel<T> : MvxViewModel
    {
        private T item;

        public T Item
        {
            get => item;
            set
            {
                if (object.Equals(item, value))
                {
                    return;
                }

                item = value;
                RaisePropertyChanged(() => Item);
            }
        }

        /// <summary>
        /// Used only when isSelected is passed explicitly; a one-argument call binds to the other
        /// constructor, which has no optional parameter.
        /// </summary>
        public SelectableViewModel(T item, bool isSelected = false)
        {
            this.Item = item;
            this.IsSelected = isSelected;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
                // ColorSelectionState is computed from IsSelected, so it is announced whenever the
                // flag changes.
                RaisePropertyChanged(() => ColorSelectionState);
            }
        }

        private bool _isSelected;

        private System.Windows.Input.ICommand selectedAction;

        public System.Windows.Input.ICommand SelectedAction
        {
            get
            {
                return selectedAction;
            }

            set
            {
                if (object.Equals(selectedAction, value))
                {
                    return;
                }

                selectedAction = value;
                RaisePropertyChanged(() => SelectedAction);
            }
        }

        /// <summary>
        /// Selected gives "#173BE6", unselected "#1F1F1F".
        /// </summary>
        public string ColorSelectionState => IsSelected? "#173BE6" : "#1F1F1F";

        public SelectableViewModel(T item)
        {
            this.Item = item;

            this.SelectedAction = new MvvmHelpers.Commands.Command(() =>
            {
                this.IsSelected = !IsSelected;
                RaisePropertyChanged(() => ColorSelectionState);
            });
        }
    }
}
