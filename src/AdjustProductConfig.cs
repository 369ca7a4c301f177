/*
 * Holds one serializable string for each named event: launch, signup, sales, game start, purchase
 * intent, level-up milestones and a buy button. Unity can edit and save these strings.
 */
using UnityEngine;

[System.Serializable]
public class AdjustProductConfig 
{    
    public string app_launched = "token";
    public string sales_count = "token";
    public string signup = "token";
    public string sales_value = "token";
    public string game_initiated = "token";
    public string purchase_intent = "token";
    public string level_up_2 = "token";
    public string level_up_3 = "token";
    public string level_up_5 = "token";
    public string level_up_10 = "token";
    public string buy_button = "token";
}
