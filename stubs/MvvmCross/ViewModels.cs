// Stand-in for MvvmCross (no registry here serves it): the application, view models and bundles.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel : INotifyPropertyChanged
    {
        Task Initialize();
        void ViewAppeared();
        void ViewDestroy(bool viewFinishing = true);
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }

    public interface IMvxViewModel<in TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }

    public abstract class MvxViewModel : IMvxViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual Task Initialize() => Task.CompletedTask;

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDestroy(bool viewFinishing = true)
        {
        }

        /// <summary>
        /// The event is raised on the calling thread. By default, MvvmCross marshals property
        /// change notifications to the UI thread.
        /// </summary>
        public void RaisePropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void RaisePropertyChanged<T>(Expression<Func<T>> property) =>
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    public abstract class MvxApplication
    {
        public Type AppStartViewModel { get; private set; }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// The application assembly's classes that can be built through a public constructor.
        /// </summary>
        protected IEnumerable<Type> CreatableTypes() =>
            GetType().Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel =>
            AppStartViewModel = typeof(TViewModel);
    }
}
