/*
 * Wraps Xamarin.Forms MessagingCenter so that callers publish and subscribe by message type alone,
 * with the type's short name as the message key. Message is a base class that records its sender.
 */
using System;
using Xamarin.Forms;

namespace zalletro.Services
{
    public abstract class Message
    {
        public object Sender { get; private set; }

        protected Message(object sender)
        {
            Sender = sender;
        }
    }



    public class MessengerService : IMessenger
    {
       
        public MessengerService()
        {
            
        }

        
        public void Publish<TMessage>(TMessage message) where TMessage : class
        {
            // Name omits the namespace, so two message types with the same name share one key.
            string typeName = typeof(TMessage).Name;

            // The message is passed as MessagingCenter's sender with TMessage as the sender type,
            // which pairs it with Subscribe<TMessage> below.
            MessagingCenter.Send<TMessage>(message, typeName);
        }

        public void Subscribe<TMessage>(object subscriber, Action<TMessage> deliveryAction) where TMessage : class
        {
            string typeName = typeof(TMessage).Name;

            MessagingCenter.Subscribe<TMessage>(subscriber, typeName, deliveryAction);
        }

        public void SubscribeOnUIThread<TMessage>(object subscriber, Action<TMessage> deliveryAction) where TMessage : class
        {
            var delivery = deliveryAction;
            string typeName = typeof(TMessage).Name;
            MessagingCenter.Subscribe<TMessage>(subscriber, typeName, s =>
            {
                // The handler is queued to the main thread, so it runs after Publish returns
                // rather than during it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    delivery.Invoke(s);
                });
            });

        }

        public void Unsubscribe<TSender>(object subscriber) where TSender : class
        {
            // Must be called with the same type used to subscribe, so that type and key both
            // match.
            string typeName = typeof(TSender).Name;

            MessagingCenter.Unsubscribe<TSender>(subscriber, typeName);
        }
    }
}
