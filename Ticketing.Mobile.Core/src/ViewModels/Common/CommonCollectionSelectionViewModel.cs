/*
 * A pick list that returns one item to the screen that opened it. Prepare wraps each source item
 * in a SelectableViewModel, marks the one whose Id matches the passed selection, and sets the
 * title. Picking an item moves the IsSelected flag to it and closes the screen with that item as
 * the result. The file also holds the item model and the parameter types passed in.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Navigation;
using Xamarin.Forms;

namespace Ticketing.Mobile.Core.ViewModels.Common
{
	public class CommonCollectionItemModel
	{
		public string Title { get; set; }
		public string Id { get; set; }
		public IDictionary<string, string> ExtraParams { get; set; }
		public System.Uri ImageUri { get; set; }

		/// <summary>
		/// Reserves a 40-unit column for the image only when ImageUri is set; otherwise the column
		/// is 0.
		/// </summary>
		public GridLength ImageGap => (ImageUri == null ? 0 : 40);

		public override string ToString() => Title;
	}

	public class CommonCollectionSelectionViewModel :
		BaseViewModel<CommonCollectionSelectionViewModelParam, CommonCollectionItemModel>
	{
		#region Fields

		private string mTitle;

		#endregion Fields

		public CommonCollectionSelectionViewModel()
		{
		}

		public string Title
		{
			get => mTitle;
			set
			{
				if (string.Equals(mTitle, value))
					return;

				mTitle = value;
				RaisePropertyChanged(() => Title);
			}
		}

		private SelectableViewModel<CommonCollectionItemModel> _selectedItem;
		public SelectableViewModel<CommonCollectionItemModel> SelectedItem
		{
			get => _selectedItem;
			set
			{
				if (Equals(SelectedItem, value))
					return;

				// Assigning null raises the notification but keeps the previous selection in
				// place.
				if (value != null)
				{
					if (_selectedItem != null)
						_selectedItem.IsSelected = false;
					
					_selectedItem = value;
					value.IsSelected = true;
					// One tap ends the screen. Prepare sets _selectedItem directly, so the
					// preselection does not close it.
					ProcessSelection(value);
				}
				
				RaisePropertyChanged(() => SelectedItem);
			}
		}

		private void ProcessSelection(SelectableViewModel<CommonCollectionItemModel> value)
		{
			Navigation.Close(this, value.Item);
		}

		public override void Prepare(CommonCollectionSelectionViewModelParam parameter)
		{
			// A null Source leaves Items null. ToArray keeps the same wrapper instances, so later
			// IsSelected changes stick.
			Items = parameter.Source?.Select(x => new SelectableViewModel<CommonCollectionItemModel>(x))?.ToArray();
			// Matches by Id. With no SelectedItem the compared Id is null, so the first item whose
			// Id is null gets preselected.
			_selectedItem = Items?.FirstOrDefault(x => x.Item.Id == parameter?.SelectedItem?.Id);
			if (_selectedItem != null)
				_selectedItem.IsSelected = true;
			Title = parameter.ItemTypeTitle;
		}

		private IEnumerable<SelectableViewModel<CommonCollectionItemModel>> _items;
		public IEnumerable<SelectableViewModel<CommonCollectionItemModel>> Items
		{
			get => _items;
			set
			{
				if (Equals(Items, value))
					return;

				_items = value;
				RaisePropertyChanged(() => Items);
			}
		}
	}
	public class CommonCollectionSelectionViewModelParam

	{
		public IEnumerable<CommonCollectionItemModel> Source { get; set; }
		public CommonCollectionItemModel SelectedItem { get; set; }
		public string ItemTypeTitle { get; set; }
	}

	public class CommonCollectionSelectionViewModelParam<T>
	{
		public IEnumerable<SelectableViewModel<T>> GenericSelectableSource { get; set; }
		public IEnumerable<T> GenericSource { get; set; }
		public CommonCollectionItemModel SelectedItem { get; set; }
		public string ItemTypeTitle { get; set; }
	}
}
