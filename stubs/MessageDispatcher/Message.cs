// Stand-in for MessageDispatcherNamespace (MessageDispatcher package): the message class behind IMessage.

namespace MessageDispatcherNamespace
{
    public class Message : IMessage
    {
        public string Type { get; set; }
        public object Data { get; set; }
    }
}
