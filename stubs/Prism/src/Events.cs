// Stand-in for Prism 4 Microsoft.Practices.Prism.Events: the event aggregator and its events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Thread on which a subscriber is called.</summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    /// <summary>Identifies one subscription of an event.</summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other)
        {
            return other != null && token == other.token;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return token.GetHashCode();
        }
    }

    /// <summary>Holds a delegate strongly or, like Prism, only through a weak reference to its target.</summary>
    internal class DelegateReference
    {
        private readonly Delegate strong;
        private readonly WeakReference weakTarget;
        private readonly MethodInfo method;
        private readonly Type delegateType;

        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null) throw new ArgumentNullException("delegate");
            if (keepReferenceAlive || @delegate.Target == null)
            {
                strong = @delegate;
            }
            else
            {
                weakTarget = new WeakReference(@delegate.Target);
                method = @delegate.Method;
                delegateType = @delegate.GetType();
            }
        }

        /// <summary>The delegate, or null once its target has been collected.</summary>
        public Delegate Target
        {
            get
            {
                if (strong != null) return strong;
                object target = weakTarget.Target;
                return target == null ? null : Delegate.CreateDelegate(delegateType, target, method);
            }
        }

        public bool Refers(Delegate @delegate)
        {
            if (strong != null) return strong.Equals(@delegate);
            return @delegate != null && ReferenceEquals(weakTarget.Target, @delegate.Target) && method.Equals(@delegate.Method);
        }
    }

    /// <summary>One subscriber of an event.</summary>
    public interface IEventSubscription
    {
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>The action that delivers the payload, or null when the subscriber is gone.</summary>
        Action<object[]> GetExecutionStrategy();
    }

    internal class EventSubscription<TPayload> : IEventSubscription
    {
        private readonly DelegateReference action;
        private readonly DelegateReference filter;
        private readonly ThreadOption threadOption;

        public EventSubscription(DelegateReference action, DelegateReference filter, ThreadOption threadOption)
        {
            this.action = action;
            this.filter = filter;
            this.threadOption = threadOption;
        }

        public SubscriptionToken SubscriptionToken { get; set; }

        public DelegateReference Action
        {
            get { return action; }
        }

        public Action<object[]> GetExecutionStrategy()
        {
            var act = (Action<TPayload>)action.Target;
            var pred = filter == null ? null : (Predicate<TPayload>)filter.Target;
            if (act == null || (filter != null && pred == null)) return null;
            return arguments =>
            {
                TPayload payload = arguments != null && arguments.Length > 0 && arguments[0] != null ? (TPayload)arguments[0] : default(TPayload);
                if (pred != null && !pred(payload)) return;
                switch (threadOption)
                {
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(state => act(payload));
                        break;
                    case ThreadOption.UIThread:
                        UIDispatch.Invoke(() => act(payload));
                        break;
                    default:
                        act(payload);
                        break;
                }
            };
        }
    }

    /// <summary>
    /// Runs an action on the WPF application's dispatcher, as Prism does; with no Application
    /// (tests, or no WPF at all as under Mono) the action runs at once on the calling thread.
    /// </summary>
    internal static class UIDispatch
    {
        public static void Invoke(Action action)
        {
            bool posted;
            try
            {
                posted = TryPost(action);
            }
            catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException || e is MissingMethodException)
            {
                posted = false;
            }
            if (!posted) action();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryPost(Action action)
        {
            var application = System.Windows.Application.Current;
            if (application == null) return false;
            application.Dispatcher.BeginInvoke(action);
            return true;
        }
    }

    /// <summary>Base of all events: the list of subscriptions.</summary>
    public abstract class EventBase
    {
        private readonly List<IEventSubscription> subscriptions = new List<IEventSubscription>();

        protected ICollection<IEventSubscription> Subscriptions
        {
            get { return subscriptions; }
        }

        protected virtual SubscriptionToken InternalSubscribe(IEventSubscription eventSubscription)
        {
            // A null subscription fails here with a NullReferenceException. Prism's EventBase
            // checks for it first and throws ArgumentNullException.
            eventSubscription.SubscriptionToken = new SubscriptionToken();
            lock (subscriptions)
            {
                subscriptions.Add(eventSubscription);
            }
            return eventSubscription.SubscriptionToken;
        }

        protected virtual void InternalPublish(params object[] arguments)
        {
            foreach (var strategy in PruneAndReturnStrategies())
            {
                strategy(arguments);
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.SubscriptionToken.Equals(token));
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (subscriptions)
            {
                return subscriptions.Any(s => s.SubscriptionToken.Equals(token));
            }
        }

        private List<Action<object[]>> PruneAndReturnStrategies()
        {
            var strategies = new List<Action<object[]>>();
            lock (subscriptions)
            {
                // Subscribers run oldest first here, because each strategy is inserted at the
                // front while the list is walked backwards. Prism appends each one instead, so its
                // subscribers run newest first.
                for (int i = subscriptions.Count - 1; i >= 0; i--)
                {
                    var strategy = subscriptions[i].GetExecutionStrategy();
                    if (strategy == null)
                        subscriptions.RemoveAt(i);
                    else
                        strategies.Insert(0, strategy);
                }
            }
            return strategies;
        }
    }

    /// <summary>An event carrying a payload of type TPayload.</summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            var actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            var filterReference = filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive);
            return InternalSubscribe(new EventSubscription<TPayload>(actionReference, filterReference, threadOption));
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                var found = Subscriptions.OfType<EventSubscription<TPayload>>().FirstOrDefault(s => s.Action.Refers(subscriber));
                if (found != null) Subscriptions.Remove(found);
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                return Subscriptions.OfType<EventSubscription<TPayload>>().Any(s => s.Action.Refers(subscriber));
            }
        }
    }

    /// <summary>Gives out one instance of each event type.</summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}
