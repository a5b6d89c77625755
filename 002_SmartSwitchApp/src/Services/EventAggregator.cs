/*
 * Routes messages to subscribers by the compile-time type argument, keeping one list of Events<T>
 * subscriptions per type in a shared dictionary. Subscribe wraps the action together with
 * UnSubscribe<T> so the returned subscription can remove itself, and Publish invokes every action
 * registered under typeof(T). Because the key is typeof(T) and not the runtime type, a derived
 * message published as its base type reaches only base-type subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Services.Interfaces;
using SmartSwitchApp.Events;

namespace SmartSwitchApp.Services
{
    public class EventAggregator : IEventAggregator, IDependencyInjection
    {
        #region Constructor
        public EventAggregator()
        {
            _subscriber = new Dictionary<Type, IList>();
        }
        #endregion

        #region Api Function
        public bool Publish<T>(T message)
        {
            var type = typeof(T);

            if (_subscriber.ContainsKey(type) == true)
            {
                // Publish iterates a copy, so an action that subscribes or unsubscribes during the
                // call does not change the list being enumerated.
                var listOfEvents = new List<Events<T>>(_subscriber[type].Cast<Events<T>>());

                foreach (Events<T>? subscription in listOfEvents)
                {
                    subscription?.Action.Invoke(message);
                }

                // Returns true whenever the type was ever subscribed, even if every subscription
                // has since been removed and nothing ran.
                return true;
            }

            return false;
        }

        public Events<T> Subscribe<T>(Action<T> action)
        {
            var listOfSubscription = new List<Events<T>>();
            var type = typeof(T);
            var events = new Events<T>(action, UnSubscribe<T>);

            // check the type key is existed
            if (_subscriber.ContainsKey(type) == true)
            {
                // This cast holds because Subscribe is the only place that adds lists, and it
                // always stores a List<Events<T>> under typeof(T).
                listOfSubscription = (List<Events<T>>)_subscriber[type];
            }
            else
            {
                _subscriber.Add(type, listOfSubscription);
            }

            listOfSubscription.Add(events);

            return events;
        }

        public void UnSubscribe<T>(Events<T> subscription)
        {
            var type = typeof(T);
            // check the type key is existed
            if (_subscriber.ContainsKey(type) == true)
            {
                // Only the matching entry is removed; the type key stays, so later Publish calls
                // for this type still return true.
                _subscriber[type].Remove(subscription);
            }
        }
        #endregion

        #region Member Variable
        private readonly Dictionary<Type, IList> _subscriber;
        #endregion
    }
}
