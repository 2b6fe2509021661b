/*
 * Defines a distinct exception type that callers can catch separately. It adds no members of its
 * own and only forwards the usual constructors to Exception.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class OrderTotalsDoNotMatchException : Exception
{
    public OrderTotalsDoNotMatchException()
    {
    }

    public OrderTotalsDoNotMatchException(string message) : base(message)
    {
    }

    public OrderTotalsDoNotMatchException(string message, Exception inner) : base(message, inner)
    {
    }

    /// <summary>
    /// Serializable exceptions need this constructor so the base class can restore its state from
    /// SerializationInfo.
    /// </summary>
    protected OrderTotalsDoNotMatchException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
