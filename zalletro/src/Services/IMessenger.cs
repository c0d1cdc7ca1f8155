/*
 * Publish and subscribe keyed by message type: subscribers register a delivery action for each
 * type, optionally run on the UI thread, and unsubscribe by type and subscriber object.
 */
using System;
namespace zalletro.Services
{
    public interface IMessenger
    {
        void Publish<TMessage>(TMessage message) where TMessage : class;
        void Subscribe<TMessage>(object subscriber, Action<TMessage> deliveryAction) where TMessage : class;
        void SubscribeOnUIThread<TMessage>(object subscriber, Action<TMessage> deliveryAction) where TMessage : class;
        void Unsubscribe<TSender>(object subscriber) where TSender : class;
    }
}
