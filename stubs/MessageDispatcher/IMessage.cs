// Stand-in for IMessage and MessageHandler (MessageDispatcher package): what a listener receives.

/// <summary>A message as delivered to listeners.</summary>
public interface IMessage
{
    string Type { get; }
    object Sender { get; }
    object Data { get; }
    float Delay { get; }
}

public delegate void MessageHandler(IMessage message);
