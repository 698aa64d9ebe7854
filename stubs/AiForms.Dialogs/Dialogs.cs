// Stand-in for AiForms.Dialogs (no registry here serves it): dialogs shown over the page and awaited.
using System.Collections.Generic;
using System.Threading.Tasks;
using AiForms.Dialogs.Abstractions;
using Xamarin.Forms;

namespace AiForms.Dialogs.Abstractions
{
    public interface IDialog
    {
        Task<bool> ShowAsync<TView>(object viewModel = null) where TView : DialogView, new();
    }

    public interface IDialogNotifier
    {
        void Complete();
        void Cancel();
    }

    public interface ILoading
    {
        void Show(string message = null, bool isCurrentScope = false);
        void Hide();
    }
}

namespace AiForms.Dialogs
{
    public class DialogView : ContentView
    {
        public IDialogNotifier DialogNotifier { get; internal set; }
    }

    public class Dialog : IDialog
    {
        public static Dialog Instance { get; } = new Dialog();

        /// <summary>
        /// The dialogs now open, the newest last.
        /// </summary>
        public List<DialogView> OpenDialogs { get; } = new List<DialogView>();

        public Task<bool> ShowAsync<TView>(object viewModel = null) where TView : DialogView, new()
        {
            // AiForms puts the dialog on screen; this stub only lists the view in OpenDialogs
            // until Complete or Cancel is called.
            var view = new TView { BindingContext = viewModel };
            var notifier = new Notifier(this, view);
            view.DialogNotifier = notifier;
            OpenDialogs.Add(view);
            return notifier.Result.Task;
        }

        class Notifier : IDialogNotifier
        {
            readonly Dialog _dialog;
            readonly DialogView _view;
            public readonly TaskCompletionSource<bool> Result = new TaskCompletionSource<bool>();

            public Notifier(Dialog dialog, DialogView view)
            {
                _dialog = dialog;
                _view = view;
            }

            public void Complete() => Close(true);

            public void Cancel() => Close(false);

            void Close(bool result)
            {
                _dialog.OpenDialogs.Remove(_view);
                Result.TrySetResult(result);
            }
        }
    }

    public class Loading : ILoading
    {
        public static Loading Instance { get; } = new Loading();

        public string Message { get; private set; }

        public bool IsShowing { get; private set; }

        public void Show(string message = null, bool isCurrentScope = false)
        {
            // Records state only and ignores isCurrentScope, whereas AiForms shows an overlay.
            Message = message;
            IsShowing = true;
        }

        public void Hide() => IsShowing = false;
    }
}
