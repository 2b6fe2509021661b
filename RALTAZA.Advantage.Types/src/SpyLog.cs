using System ;
using System.Diagnostics ;
using System.Runtime.InteropServices ;

using ACAV = RALTAZA.Advantage ; 

using Microsoft.Win32 ;

namespace RALTAZA.Advantage
{
 /// <summary>
 /// This is a class that writes out trace messages.
 /// Trace messages are displayed on the debug window of
 /// your development environment.
 /// </summary>
 [ComVisible(  false )]
 public class SpyLog
 {
  /// <summary>
  /// Read from HKEY_CURRENT_USER, so the setting applies to each user separately.
  /// </summary>
  private const string REGKEY_CONFIGURATION                     = @"SOFTWARE\RALTAZA International, Inc.\RALTAZA\Configuration" ;
  private const string REGVAL_RALTAZAADVANTAGE_DISABLETRACEOUTPUT = "DisableRaltazaAdvantageTraceOutput" ;
  
  private string    _objectName ;
  private string    _instanceName ;
  private string    _category ;
  /// <summary>
  /// Tracing is on unless the registry value is present and non-zero.
  /// </summary>
  private bool      _enableTraceOutput  = true ;
  
  /// <summary>
  /// Constructor.
  /// </summary>
  /// <param name="objectName">
  /// The name of the object you want to output trace messages for.
  /// This name will be concatenated with a unique instance name.
  /// </param>
  public SpyLog( string objectName )
  {
   _objectName = objectName ;
   // A new GUID gives each logger its own category, even for objects of the same type.
   _instanceName = System.Guid.NewGuid().ToString() ;
   
   // Must run before any Write, because Write uses _category.
   GenerateCategory() ;

   DetermineTracingOutputFromRegistry() ;
  }

  /// <summary>
  /// Constructor.
  /// </summary>
  /// <PARAM name="obj">
  /// The object that you want to output trace messages for. 
  /// The type name of the object will be used with its unique instance name.
  /// If you're using this object inside a class, pass in "this" for the obj parameter.
  /// </PARAM>
  public SpyLog( object obj )
  {
   // With a null obj the name stays null, and the category is just the instance GUID.
   if( obj != null )
   {
    _objectName = obj.GetType().FullName ;
   }
   
   _instanceName = System.Guid.NewGuid().ToString() ;
   
   GenerateCategory() ;
   
   DetermineTracingOutputFromRegistry() ;
  }

  private void GenerateCategory()
  {
   if( _objectName != null && _objectName.Length > 0 )
   {
    // Example: "MyApp.Order 3f2a…" is the object name, a space, then the instance name.
    _category = String.Format( "{0} {1}", _objectName, _instanceName ) ;
   }
   else
   {
    _category = _instanceName ;
   }
  }

  /// <summary>
  /// Gets/sets the name of the instance that is part of the category
  /// that trace messages are get output with.
  /// Each instance of this class will have its own instance name.
  /// This property lets you set the instance name in case you want to
  /// use the same one for several objects.
  /// </summary>
  public string InstanceName
  {
   get
   {
    return _instanceName ;
   }
   set
   {
    _instanceName = value ;
    // The category is rebuilt so that later messages use the new instance name.
    GenerateCategory() ;
   }
  }
  
  /// <summary>
  /// Writes a single message while considering tracing.
  /// </summary>
  /// <PARAM name="message">
  /// The message to print.
  /// </PARAM>
  public void Write( string message )
  {
   // The flag is read only at construction. A registry change affects only loggers created after
   // it.
   if( _enableTraceOutput )
   {
    Trace.WriteLine( message, _category ) ;
   }
   
   return ;
  }

  /// <summary>
  /// Writes a single message while considering tracing.
  /// </summary>
  /// <PARAM name="format">
  /// The format to use for the trace.
  /// </PARAM>
  /// <PARAM name="arg0">
  /// The argument to output.
  /// </PARAM>
  public void Write( string format, object arg0 )
  {
   // The string is formatted even when tracing is off, so a bad format throws either way.
   string message = string.Format( format, arg0 ) ;

   Write( message ) ;
  }

  /// <summary>
  /// Writes a single message while considering tracing.
  /// </summary>
  /// <PARAM name="format">
  /// The format to use for the trace.
  /// </PARAM>
  /// <PARAM name="arg0">
  /// An argument to output.
  /// </PARAM>
  /// <PARAM name="arg1">
  /// An argument to output.
  /// </PARAM>
  public void Write( string format, object arg0, object arg1 )
  {
   string message = string.Format( format, arg0, arg1 ) ;

   Write( message ) ;
  }
  
  /// <summary>
  /// Writes a single message while considering tracing.
  /// </summary>
  /// <PARAM name="format">
  /// The format to use for the trace.
  /// </PARAM>
  /// <PARAM name="arg0">
  /// An argument to output.
  /// </PARAM>
  /// <PARAM name="arg1">
  /// An argument to output.
  /// </PARAM>
  /// <PARAM name="arg2">
  /// An argument to output.
  /// </PARAM>
  public void Write( string format, object arg0, object arg1, object arg2 )
  {
   string message = string.Format( format, arg0, arg1, arg2 ) ;

   Write( message ) ;
  }

  /// <summary>
  /// Writes a single message while considering tracing.
  /// </summary>
  /// <PARAM name="format">
  /// The format to use for the trace.
  /// </PARAM>
  /// <PARAM name="args">
  /// The arguments to output.
  /// </PARAM>
  public void Write( string format, params object[] args )
  {
   string message = string.Format( format, args ) ;

   Write( message ) ;
  }

  private void DetermineTracingOutputFromRegistry()
  {
   // If the key is missing, tracing stays enabled.
   RegistryKey  key = Registry.CurrentUser.OpenSubKey( REGKEY_CONFIGURATION ) ;
   if( key != null )
   {
    object   val = key.GetValue( REGVAL_RALTAZAADVANTAGE_DISABLETRACEOUTPUT ) ;
    
    if( val != null )
    {
     // A value that is not an integer makes Int32.Parse throw out of the constructor, and the key
     // is then left open.
     int     ret = Int32.Parse( val.ToString() ) ;
     
     // Only 0 enables output. Any other integer, such as 1 or -1, disables it.
     _enableTraceOutput = ret == 0 ;
    }
    
    key.Close() ;
   }
   
   return ;
  }
 }
}
