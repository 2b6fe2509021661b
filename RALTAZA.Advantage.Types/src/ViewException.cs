/*
 * Defines the exception for view failures, which carries an integer return code, and a class that
 * holds named return-code constants. A ViewException keeps the code passed to either public
 * constructor and hands it back through Reason. Reason is a plain int, so it can hold any value,
 * not only the ViewReturnCode constants. The exception is serializable: GetObjectData writes the
 * code under "viewreturncode" and the protected constructor reads it back under the same key.
 * Among the constants, zero is success, positive values are errors and negative values are
 * warnings.
 */
using System;
using System.Runtime.InteropServices ;

using ACAV = RALTAZA.Advantage ; 

namespace RALTAZA.Advantage
{
 /// <summary>
 /// Thrown when a View has an error.
 /// </summary>
 [System.Serializable]
 [ComVisible(  false )]
 public class ViewException : ApplicationException
 {
  /// <summary>
  /// Set once by a constructor and never changed; Reason returns it as is, and serialization
  /// carries it across.
  /// </summary>
  private int _viewReturnCode ;
  
  /// <summary>
  /// Constructor
  /// </summary>
  /// <REMARKS>This constructor is normally used by the DBLink object.</REMARKS>
  public ViewException( int viewReturnCode )
  {
   // No message is passed to the base here, so only the code identifies the failure.
   _viewReturnCode = viewReturnCode ;
  }
          
  /// <summary>
  /// Constructor with 2 arguments.
  /// </summary>
  /// <REMARKS>This constructor is normally used by the DBLink object.</REMARKS>
  public ViewException( int viewReturnCode, Exception innerException ) : base( "", innerException )
  {
   // The base gets an empty string as its message, so the cause is carried by Reason and the inner
   // exception, not by Message.
   _viewReturnCode = viewReturnCode ;
  }

  /// <summary>
  /// Returns the reason for the exception.
  /// </summary>
  public int Reason
  {
   get
   {
    return _viewReturnCode ;
   }
  }

  /// <summary>
  /// Needed for serialization.
  /// </summary>
  protected ViewException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
         : base( info, context )
  {
   // The key must match the one written in GetObjectData; if it is absent, GetValue throws a
   // SerializationException.
   _viewReturnCode = (int) info.GetValue( "viewreturncode", typeof( System.Int32 ) ) ;         
  }

  /// <summary>
  /// Needed for serialization.
  /// </summary>
  public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
  {
   // Stores the code before the base fields; renaming this key without changing the deserializing
   // constructor would break round-trips.
   info.AddValue( "viewreturncode", _viewReturnCode ) ;                  
   base.GetObjectData (info, context);
  }
 }
 
 /// <summary>
 /// View return codes.
 /// </summary>
 [ComVisible(  false )]
 public class ViewReturnCode
 {
  /// <summary>
  /// Load and open failures use 100 to 103 and 500 to 501, below the runtime error blocks that
  /// start at 1000.
  /// </summary>
  public const int Success                          = 0 ;
  public const int LoadFailed                       = 100 ;
  public const int OpenFailed                       = 101 ;
  public const int ComposeFailed                    = 102 ;
  public const int RotoEntryFailed                  = 103 ;
  public const int OpenFailedProcessServer          = 500 ;
  public const int OpenFailedProcessServerConnect   = 501 ;
  /// <summary>
  /// Warning and WarningGeneral are both -1, so a switch can use only one of them as a case label.
  /// </summary>
  public const int Warning                          = -1 ;

  /// <summary>
  /// Runtime errors come in blocks of twenty starting at 1000, for example records at 1020 to 1027,
  /// keys at 1120 to 1122 and fields at 1140 to 1144.
  /// </summary>
  public const int General                          = 1000 ;
  public const int RecordNotFound                   = 1020 ;
  public const int RecordNoMoreData                 = 1021 ;
  public const int RecordExists                     = 1022 ;
  public const int RecordDuplicate                  = 1023 ;
  public const int RecordInvalid                    = 1024 ;
  public const int RecordLocked                     = 1025 ;
  public const int RecordConflict                   = 1026 ;
  public const int RecordNotLocked                  = 1027 ;
  public const int TableExists                      = 1040 ;
  public const int TableNotFound                    = 1041 ;
  public const int PermissionNone                   = 1060 ;
  public const int MemoryNoMore                     = 1080 ;
  public const int MemoryBufferLimit                = 1081 ;
  public const int FilterSyntax                     = 1100 ;
  public const int FilterOther                      = 1101 ;
  public const int KeyInvalid                       = 1120 ;
  public const int KeyNumber                        = 1121 ;
  public const int KeyChanged                       = 1122 ;
  public const int FieldInvalid                     = 1140 ;
  public const int FieldNumber                      = 1141 ;
  public const int FieldIndex                       = 1142 ;
  public const int FieldDisabled                    = 1143 ;
  public const int FieldReadonly                    = 1144 ;
  public const int TransactionNone                  = 1160 ;
  public const int TransactionOpen                  = 1161 ;
  public const int RevisionProtocol                 = 1180 ;
  public const int DatabaseParameter                = 1200 ;
  public const int DatabaseLimit                    = 1201 ;
  public const int DatabaseOther                    = 1202 ;
  public const int DatabaseDictionary               = 1203 ;
  public const int RPCFailed						= 1220 ;
  public const int OperationCancelled               = 2000 ;
  public const int NonViewError                     = 2001 ;
  /// <summary>
  /// ApplicationDefinedBase and ApplicationDefinedEnd mark off 9000 to 9999 for codes that an
  /// application defines.
  /// </summary>
  public const int ApplicationDefinedBase           = 9000 ;
  public const int ApplicationDefinedEnd            = 9999 ;

  public const int WarningGeneral                   = -1 ;
  /// <summary>
  /// The warning counterpart runs from -1999 to -1000, so here Base is numerically lower than End.
  /// </summary>
  public const int WarningApplicationDefinedBase    = -1999 ;
  public const int WarningApplicationDefinedEnd     = -1000 ;
  
  /// <summary>
  /// The private constructor stops anything outside the class from creating an instance, so the
  /// class only serves its constants.
  /// </summary>
  private ViewReturnCode(){}
 }
}
