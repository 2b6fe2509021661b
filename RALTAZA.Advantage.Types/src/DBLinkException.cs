using System ;
using System.Runtime.InteropServices ;

using ACAV = RALTAZA.Advantage ; 

namespace RALTAZA.Advantage
{
 /// <summary>
 /// Thrown when a DBLinkCmd has an error.
 /// </summary>
 [System.Serializable]
 [ComVisible(  false )]
 public class DBLinkException : ApplicationException
 {
  /// <summary>
  /// Stays 0 when the instance is built from an inner exception, so DBSError then reads 0 rather
  /// than a real code.
  /// </summary>
  private int   _dbsError ;

  /// <summary>
  /// Constructor
  /// </summary>
  /// <REMARKS>This constructor is normally used by the DBLinkCmd object.</REMARKS>
  public DBLinkException( int dbsError )
  {
   _dbsError = dbsError ;
  }
          
  /// <summary>
  /// Constructor with 1 argument.
  /// </summary>
  /// <REMARKS>This constructor is normally used by the DBLinkCmd object.</REMARKS>
  public DBLinkException( Exception innerException ) : base( "", innerException )
  {
  }

  /// <summary>
  /// Returns the DBS error code.
  /// </summary>
  public int DBSError
  {
   get
   {
    return _dbsError ;
   }
  }

  /// <summary>
  /// Needed for serialization.
  /// </summary>
  protected DBLinkException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
         : base( info, context )
  {
   // The "dbserror" key must match the one written in GetObjectData, or deserializing throws.
   _dbsError = (int) info.GetValue( "dbserror", typeof( System.Int32 ) ) ;         
  }

  /// <summary>
  /// Needed for serialization.
  /// </summary>
  public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
  {
   // The custom field is added before the base data. Renaming this key breaks reading of streams
   // written earlier.
   info.AddValue( "dbserror", _dbsError ) ;                  
   base.GetObjectData (info, context);
  }
 }
}
