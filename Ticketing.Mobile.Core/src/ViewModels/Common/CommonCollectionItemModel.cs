/*
 * Extends the non-generic collection item with a typed Value and its own property-change event.
 */
using MvvmHelpers;
using PropertyChanged;
using System.ComponentModel;

namespace Ticketing.Mobile.Core.ViewModels.Common
{
    public class CommonCollectionItemModel<T> : CommonCollectionItemModel, INotifyPropertyChanged
    {
        public T Value { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
