// Stand-in for DevExpress MVVM's WPF part (DevExpress.Mvvm.UI): behaviors attached with
// Interaction.Behaviors, services that register with their view's view model, EventToCommand and
// the ViewModelSource markup extension.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Mvvm.UI.Interactivity
{
    /// <summary>
    /// A Freezable, so that bindings on it see its element's DataContext.
    /// </summary>
    public abstract class Behavior : Freezable
    {
        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        internal BehaviorCollection(DependencyObject owner)
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (sender, e) =>
            {
                foreach (Behavior item in e.NewItems ?? new Behavior[0])
                {
                    // Only added behaviors are attached here. A removed one is never detached in
                    // this stub, unlike DevExpress, which detaches it.
                    item.Attach(owner);
                }
            };
        }
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using DevExpress.Mvvm.POCO;
    using DevExpress.Mvvm.UI.Interactivity;

    /// <summary>
    /// A service registers itself with the view model in its control's DataContext.
    /// </summary>
    public abstract class ServiceBase : Behavior
    {
        protected override void OnAttached()
        {
            if (AssociatedObject is FrameworkElement element)
            {
                Register(element.DataContext);
                element.DataContextChanged += (sender, e) => Register(e.NewValue);
            }
        }

        /// <summary>
        /// Registers only with a ViewModelBase in this stub, unlike DevExpress, which registers
        /// with any view model that supports services, POCO ones included.
        /// </summary>
        private void Register(object dataContext)
        {
            (dataContext as ViewModelBase)?.ServiceContainer.RegisterService(this);
        }
    }

    /// <summary>
    /// Runs Command with CommandParameter when the control raises the event named EventName.
    /// </summary>
    public class EventToCommand : Behavior
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EventToCommand));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(EventToCommand));

        public string EventName { get; set; }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected override void OnAttached()
        {
            EventInfo eventInfo = AssociatedObject.GetType().GetEvent(EventName);
            MethodInfo handler = typeof(EventToCommand).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
            eventInfo.AddEventHandler(AssociatedObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }

    /// <summary>
    /// Creates the POCO view model of Type, for a DataContext set in XAML.
    /// </summary>
    public class ViewModelSourceExtension : MarkupExtension
    {
        public Type Type { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ViewModelSource.Create(Type);
        }
    }
}
