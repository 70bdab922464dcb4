namespace BrivoVia.Messaging
{
    // Marks the handler interfaces that Broadcast.Send delivers to.
    public interface IMessageHandler
    {
    }
}
