/*
 * Adds a keychain access group setting to ProductConfig's serializable fields.
 */
using UnityEngine;

[System.Serializable]
public class IosConfig : ProductConfig
{
    public string KEYCHAIN_ACCESS_GROUP = "(PROG) YOUR_TEAM_ID";
}
