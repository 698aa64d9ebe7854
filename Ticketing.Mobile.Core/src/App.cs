/*
 * Registers creatable types whose names end in Service as lazy singletons behind their interfaces,
 * and makes the splash screen view model the start.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using Ticketing.Mobile.Core.ViewModels;
using MvvmCross.IoC;

namespace Ticketing.Mobile.Core
{
    public class App : MvxApplication
    {

        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            RegisterAppStart<SplashScreenViewModel>();
        }
    }
}
