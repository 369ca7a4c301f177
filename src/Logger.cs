/*
 * Static logging facade. Exception, Warn and Log write to Unity's console only while the Enabled
 * flag set through Setup is true. The lower-case w, d, e, describe and DebugLogEnabled forward to
 * the Google Play Games logger and ignore that flag.
 */
using System;
using UnityEngine;

public class Logger  {

    public Logger ()
    {
    }

    // <---- GLOBAL LOGGING CONTROL
    // To turn off all debug printing for testing,
    // call Logger.Setup( false )
    static bool Enabled = true;
    public static void Setup( bool val ) {
        Enabled = val;
    }


    public  static void Exception( Exception ex )
    {
        if (!Enabled) {
            return;
        }
        // If logging itself throws, the failure is logged as an exception instead of reaching the
        // caller.
        try {
            UnityEngine.Debug.LogException(ex);
        } catch( Exception y ) {
            UnityEngine.Debug.LogException(y);
        }
    }

    public  static void Warn( object message )
    {
        if (!Enabled) {
            return;
        }
        try {
            // A null message throws on ToString, and the catch turns that into a logged exception.
            UnityEngine.Debug.LogWarning( message.ToString() );
        } catch( Exception y ) {
            UnityEngine.Debug.LogException(y);
        }
    }

    public  static void Log (object message )
    {
        if (!Enabled) {
            return;
        }
        try {
            UnityEngine.Debug.Log(message.ToString());
        } catch( Exception y ) {
            UnityEngine.Debug.LogException(y);
        }
    }

    public static void w(string msg) {
        GooglePlayGames.OurUtils.Logger.w(msg);
    }
    public static void d(string msg) {
        GooglePlayGames.OurUtils.Logger.d(msg);
    }
    public static void e(string msg) {
        GooglePlayGames.OurUtils.Logger.e(msg);
    }
    public static bool DebugLogEnabled {
        get { return GooglePlayGames.OurUtils.Logger.DebugLogEnabled; }
        set { GooglePlayGames.OurUtils.Logger.DebugLogEnabled = value; }
    }

    public static string describe(byte[] b) {
        return GooglePlayGames.OurUtils.Logger.describe(b);
    }
}
