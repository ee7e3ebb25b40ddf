using System;
using monster;
using tframework;

/// <summary>
/// Marks a MessageHandlerController method as the handler of one server message id. The SFPID and
/// ServerProtoID ranges do not overlap, so both share one int key space.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class MessageHandlerAttribute : Attribute
{
    public readonly int id;

    public MessageHandlerAttribute(SFPID id)
    {
        this.id = (int)id;
    }

    public MessageHandlerAttribute(ServerProtoID id)
    {
        this.id = (int)id;
    }
}
