/// <summary>
/// Container for Jenkins-related constants.
/// </summary>
public class JenkinsConstants {
    /// <summary>
    /// Every field is public static and not readonly, so any code can reassign these values at run
    /// time.
    /// </summary>
    public static string ANDROID_SDK_PATH = "/Users/Shared/Jenkins/android-sdk/sdk";

    public static string JARS_DIR = "Plugins/Android";

    /// <summary>
    /// These are the signing settings: keystore location, key alias, and the keystore and alias
    /// passwords.
    /// </summary>
    public static string KEYSTORE_PATH = "/Users/Shared/Jenkins/Dropbox/mobile/APK/androidbt.keystore";
    public static string KEYSTORE_ALIAS = "androidbt";
    public static string KEYSTORE_PASS = "<KEYSTORE_PASSWORD>";
    public static string ALIAS_PASS = "<KEY_ALIAS_PASSWORD>";

    public static string DROPBOX_FOLDER = "/Users/Shared/Jenkins/Dropbox/mobile/APK/Unity";

    public static string BUILD_CREATOR = "jenkins1";
}
