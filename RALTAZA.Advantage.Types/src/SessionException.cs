/*
 * Carries a SessionExceptionReason with a session error. The message is the reason's name, except
 * when wrapping a COMException, which keeps the COM message and uses NotSpecified. The reason
 * survives serialization under the "reason" key.
 */
using System ;
using System.Runtime.InteropServices ;

namespace RALTAZA.Advantage
{
 /// <summary>
 /// Thrown when a Session has an error.
 /// </summary>
 [System.Serializable]
 [ComVisible(  false )]
 public class SessionException : ApplicationException
 {
  private SessionExceptionReason _reason ;

  public SessionException( SessionExceptionReason reason ) : base( reason.ToString() )
  {
   _reason = reason ;
  }

  public SessionException( COMException innerException ) : base( innerException.Message, innerException )
  {
   _reason = SessionExceptionReason.NotSpecified ;
  }

  public SessionException( SessionExceptionReason reason, Exception innerException ) : base( reason.ToString(), innerException )
  {
   _reason = reason ;
  }

  /// <summary>
  /// Returns the reason for the exception.
  /// </summary>
  public SessionExceptionReason Reason
  {
   get
   {
    return _reason ;
   }
  }

  protected SessionException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
         : base( info, context )
  {
   // Reads the same key that GetObjectData writes; renaming it on one side makes deserialization
   // throw.
   _reason = (SessionExceptionReason) info.GetValue( "reason", typeof( SessionExceptionReason ) ) ;
  }

  public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
  {
   info.AddValue( "reason", _reason ) ;
   // Base data is added too, so the message and inner exception also serialize.
   base.GetObjectData (info, context);
  }
 }
}
