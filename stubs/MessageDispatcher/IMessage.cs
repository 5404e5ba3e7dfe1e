// Stand-in for IMessage and MessageHandler (MessageDispatcher package): what a listener receives.

/// <summary>A message as delivered to listeners.</summary>
public interface IMessage
{
    object Data { get; }
}

public delegate void MessageHandler(IMessage message);
