// Stand-in for DevExpress MVVM (DevExpress.Mvvm): view models with a property store, services
// and commands, and the POCO view models that ViewModelSource builds. It touches no WPF type.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    /// <summary>
    /// Holds the services that the view attaches to this view model.
    /// </summary>
    public class ServiceContainer
    {
        private readonly List<object> services = new List<object>();

        public void RegisterService(object service)
        {
            if (!services.Contains(service))
            {
                services.Add(service);
            }
        }

        public object GetService(Type type)
        {
            return services.LastOrDefault(type.IsInstanceOfType);
        }
    }

    /// <summary>
    /// Property store with change notification, the attached services and the commands of a
    /// POCO view model.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>();

        public event PropertyChangedEventHandler PropertyChanged;

        public ServiceContainer ServiceContainer { get; } = new ServiceContainer();

        protected T GetProperty<T>(Expression<Func<T>> expression)
        {
            return values.TryGetValue(GetPropertyName(expression), out object value) ? (T)value : default(T);
        }

        protected bool SetProperty<T>(Expression<Func<T>> expression, T value)
        {
            string name = GetPropertyName(expression);
            if (values.TryGetValue(name, out object old) && Equals(old, value))
            {
                return false;
            }
            values[name] = value;
            RaisePropertyChanged(name);
            return true;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called by the service properties of a POCO view model.
        /// </summary>
        protected object GetService(Type type)
        {
            return ServiceContainer.GetService(type);
        }

        /// <summary>
        /// Called by the command properties of a POCO view model: runs the public method of that
        /// name, with the command's parameter when the method takes one.
        /// </summary>
        protected ICommand GetCommand(string methodName)
        {
            if (!commands.TryGetValue(methodName, out ICommand command))
            {
                MethodInfo method = GetType().GetMethod(methodName);
                command = new DelegateCommand<object>(parameter =>
                    method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { parameter }));
                commands[methodName] = command;
            }
            return command;
        }

        private static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }

    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter is T value ? value : default(T));
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute) : base(parameter => execute())
        {
        }
    }

    /// <summary>
    /// What a splash screen shows.
    /// </summary>
    public class DXSplashScreenViewModel : ViewModelBase
    {
        public string Title { get => GetProperty(() => Title); set => SetProperty(() => Title, value); }
        public string Subtitle { get => GetProperty(() => Subtitle); set => SetProperty(() => Subtitle, value); }
        public string Copyright { get => GetProperty(() => Copyright); set => SetProperty(() => Copyright, value); }
        public string Status { get => GetProperty(() => Status); set => SetProperty(() => Status, value); }
        public Uri Logo { get => GetProperty(() => Logo); set => SetProperty(() => Logo, value); }
        public double Progress { get => GetProperty(() => Progress); set => SetProperty(() => Progress, value); }
        public bool IsIndeterminate { get => GetProperty(() => IsIndeterminate); set => SetProperty(() => IsIndeterminate, value); }

        public DXSplashScreenViewModel()
        {
            IsIndeterminate = true;
        }
    }
}

namespace DevExpress.Mvvm.POCO
{
    /// <summary>
    /// Builds the runtime subclass of a POCO view model: each virtual property of an interface
    /// type returns the attached service of that type, and each public void method with at most
    /// one parameter gets a read-only property &lt;Method&gt;Command.
    /// </summary>
    public static class ViewModelSource
    {
        private static readonly ModuleBuilder module = AssemblyBuilder
            .DefineDynamicAssembly(new AssemblyName("DevExpress.Mvvm.POCO.Types"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("DevExpress.Mvvm.POCO.Types");
        private static readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();

        public static T Create<T>() where T : ViewModelBase
        {
            return (T)Create(typeof(T));
        }

        public static object Create(Type type)
        {
            return Activator.CreateInstance(GetPOCOType(type));
        }

        public static Type GetPOCOType(Type type)
        {
            lock (types)
            {
                if (!types.TryGetValue(type, out Type poco))
                {
                    poco = BuildType(type);
                    types[type] = poco;
                }
                return poco;
            }
        }

        private static Type BuildType(Type type)
        {
            TypeBuilder builder = module.DefineType(type.FullName + "_" + types.Count, TypeAttributes.Public, type);
            builder.DefineDefaultConstructor(MethodAttributes.Public);
            const MethodAttributes getter = MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            MethodInfo getService = typeof(ViewModelBase).GetMethod("GetService", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (PropertyInfo property in type.GetProperties())
            {
                MethodInfo baseGetter = property.GetGetMethod();
                if (property.PropertyType.IsInterface && baseGetter != null && baseGetter.IsVirtual && !baseGetter.IsFinal && !property.CanWrite)
                {
                    MethodBuilder method = builder.DefineMethod(baseGetter.Name, getter, property.PropertyType, Type.EmptyTypes);
                    ILGenerator il = method.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldtoken, property.PropertyType);
                    il.Emit(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle"));
                    il.Emit(OpCodes.Call, getService);
                    il.Emit(OpCodes.Castclass, property.PropertyType);
                    il.Emit(OpCodes.Ret);
                    builder.DefineMethodOverride(method, baseGetter);
                }
            }

            MethodInfo getCommand = typeof(ViewModelBase).GetMethod("GetCommand", BindingFlags.Instance | BindingFlags.NonPublic);
            var commandMethods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.ReturnType == typeof(void) && !m.IsSpecialName && m.GetParameters().Length <= 1
                            && !m.IsGenericMethod && m.DeclaringType != typeof(object) && m.DeclaringType != typeof(ViewModelBase));
            var names = new HashSet<string>(type.GetProperties().Select(p => p.Name));
            foreach (MethodInfo commandMethod in commandMethods)
            {
                string name = commandMethod.Name + "Command";
                if (!names.Add(name))
                {
                    continue;
                }
                MethodBuilder method = builder.DefineMethod("get_" + name, getter, typeof(ICommand), Type.EmptyTypes);
                ILGenerator il = method.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, commandMethod.Name);
                il.Emit(OpCodes.Call, getCommand);
                il.Emit(OpCodes.Ret);
                builder.DefineProperty(name, PropertyAttributes.None, typeof(ICommand), Type.EmptyTypes).SetGetMethod(method);
            }

            return builder.CreateType();
        }
    }
}
