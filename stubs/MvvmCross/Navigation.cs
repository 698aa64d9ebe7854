// Stand-in for MvvmCross (no registry here serves it): navigation between view models and commands.
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Shows and closes the view of a view model; the Forms presenter implements it.
    /// </summary>
    public interface IMvxViewPresenter
    {
        Task Show(IMvxViewModel viewModel, IMvxBundle presentationBundle);
        Task Close(IMvxViewModel viewModel);
    }

    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task<bool> Close(IMvxViewModel viewModel);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        readonly IMvxViewPresenter _presenter;

        public MvxNavigationService(IMvxViewPresenter presenter)
        {
            _presenter = presenter;
        }

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel =>
            Navigate(typeof(TViewModel), null, presentationBundle);

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter> =>
            Navigate(typeof(TViewModel), vm => ((TViewModel)vm).Prepare(param), presentationBundle);

        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var closed = new TaskCompletionSource<object>();
            await Navigate(typeof(TViewModel), vm =>
            {
                ((TViewModel)vm).CloseCompletionSource = closed;
                ((TViewModel)vm).Prepare(param);
            }, presentationBundle);
            try
            {
                return (TResult)await closed.Task;
            }
            catch (TaskCanceledException)
            {
                return default;
            }
        }

        /// <summary>
        /// Builds the view model (constructor injection), prepares and initializes it, then shows it.
        /// </summary>
        public async Task<bool> Navigate(Type viewModelType, Action<IMvxViewModel> prepare, IMvxBundle presentationBundle)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            prepare?.Invoke(viewModel);
            // Initialize is awaited before the view is shown. MvvmCross instead starts Initialize
            // and shows the view without waiting for it to finish.
            await viewModel.Initialize();
            await _presenter.Show(viewModel, presentationBundle);
            return true;
        }

        public async Task<bool> Close(IMvxViewModel viewModel)
        {
            await _presenter.Close(viewModel);
            return true;
        }

        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            viewModel.CloseCompletionSource?.TrySetResult(result);
            return await Close(viewModel);
        }
    }
}

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand
    {
        Task ExecuteAsync(T parameter);
    }

    public class MvxCommand : IMvxCommand
    {
        readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();
    }

    public class MvxAsyncCommand : MvxAsyncCommand<object>
    {
        public MvxAsyncCommand(Func<Task> execute) : base(_ => execute())
        {
        }
    }

    public class MvxAsyncCommand<T> : IMvxAsyncCommand<T>
    {
        readonly Func<T, Task> _execute;

        public MvxAsyncCommand(Func<T, Task> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// This is always true, even while a run is still in progress. By default, MvvmCross's
        /// async command reports false until the running task ends, so in this stub a second tap
        /// starts a second run.
        /// </summary>
        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter) => await ExecuteAsync((T)parameter);

        public Task ExecuteAsync(T parameter) => _execute(parameter);
    }
}
