// Stand-in for MvvmCross (no registry here serves it): the IoC container with constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross
{
    public static class Mvx
    {
        public static MvvmCross.IoC.IMvxIoCProvider IoCProvider { get; set; } = new MvvmCross.IoC.MvxIoCProvider();
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        void RegisterSingleton<T>(T instance) where T : class;
        void RegisterLazySingleton(Type interfaceType, Type implementationType);
        object IoCConstruct(Type type);
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        readonly Dictionary<Type, Lazy<object>> _singletons = new Dictionary<Type, Lazy<object>>();
        readonly Dictionary<Type, Lazy<object>> _instances = new Dictionary<Type, Lazy<object>>();

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Lazy<object> lazy;
            lock (_singletons)
            {
                if (!_singletons.TryGetValue(type, out lazy))
                    throw new InvalidOperationException($"No registration for {type.FullName}");
            }
            return lazy.Value;
        }

        public void RegisterSingleton<T>(T instance) where T : class
        {
            lock (_singletons)
                _singletons[typeof(T)] = new Lazy<object>(instance);
        }

        /// <summary>
        /// The implementation is built on the first resolve of any of its interfaces and then shared.
        /// </summary>
        public void RegisterLazySingleton(Type interfaceType, Type implementationType)
        {
            lock (_singletons)
            {
                if (!_instances.TryGetValue(implementationType, out var lazy))
                    _instances[implementationType] = lazy = new Lazy<object>(() => IoCConstruct(implementationType));
                _singletons[interfaceType] = lazy;
            }
        }

        public object IoCConstruct(Type type)
        {
            var constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix) =>
            types.Where(t => t.Name.EndsWith(suffix, StringComparison.Ordinal));

        public static IEnumerable<KeyValuePair<Type, Type[]>> AsInterfaces(this IEnumerable<Type> types) =>
            types.Select(t => new KeyValuePair<Type, Type[]>(t, t.GetInterfaces()));

        public static void RegisterAsLazySingleton(this IEnumerable<KeyValuePair<Type, Type[]>> pairs)
        {
            foreach (var pair in pairs)
                foreach (var interfaceType in pair.Value)
                    Mvx.IoCProvider.RegisterLazySingleton(interfaceType, pair.Key);
        }
    }
}
