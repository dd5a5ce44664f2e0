/*
 * Collects the game's shared string keys: PlayerPrefs names prefixed with GAME_NAME, scene names,
 * store product IDs and their price keys. It also holds the Tool enum and two helpers that compare
 * beard entries by name and type. The fields are plain mutable statics whose initializers run in
 * textual order, so each composite key is built from fields declared above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Utility
{
    #region PREFS_VERIABLE 
    //pref string name for savinfg game
    public static String GAME_NAME = "BarberShop3D_";
    public static String COIN = GAME_NAME + "coin";
    public static String LEVEL_NUMBER = GAME_NAME + "Level_Number_";
    public static string LAST_STATE = GAME_NAME + "Last_State";
    public static string COMPLETE = GAME_NAME + "Complete";
    public static string FAILED = GAME_NAME + "Failed";
    #endregion

    #region GUI Variables
    //sound and music pref string
    public static String Sound = GAME_NAME + "Sound";
    public static String Music = GAME_NAME + "Music";
    #endregion

    #region SCENE_STRING
    //name string for scenes
    public static String MAIN_MENU = "MainMenu";
    public static String LEVEL_SELECTION = "LevelSelection";
    public static String SHOP = "Shop";
    /// <summary>
    /// Not readonly: LevelForFreeMode assigns FREE_MODE's value here, so later readers such as
    /// ShopItem, when saving LAST_STATE, get the free-mode string.
    /// </summary>
    public static String GAME_PLAY = "GamePlay";
    public static String LEVEL_TASK = "LevelTask";
    public static String TASK_COMPLETE = "Task Complete";
    public static String ANIMATION = "Animation";
    public static String Firsttime = "Firsttime";
    public static String FirsttimeDate = "FirsttimeDate";
    public static String FirsttimeHour = "FirsttimeHour";
    public static String DAYOF_YEAR = "Day_Of_Year";
    public static String FREE_MODE = "UpdateFreeMode";
    public static String WELLDONE_SCENE = "WelDoneScene";
    #endregion

    #region inapppurchaseid
    //coin pack purchase
    public static string COIN_PACK_1 = "co.elsalio.barber.shop.simulator.3d.200coins";
    public static string COIN_PACK_2 = "co.elsalio.barber.shop.simulator.3d.500coins";
    public static string COIN_PACK_3 = "co.elsalio.barber.shop.simulator.3d.1000coins";
    #endregion

    #region Pack_Currency
    //Pack for dollar currency
    public static string PACK_1_CURRENCY = "Currency " + COIN_PACK_1;
    public static string PACK_2_CURRENCY = "Currency " + COIN_PACK_2;
    public static string PACK_3_CURRENCY = "Currency " + COIN_PACK_3;
    #endregion

    public static string LAST_UNLOCKED_LEVEL = GAME_NAME + "LastUnlockedLevel";

    public static string NEXT_FACE = GAME_NAME + "NextFace";

    public static string LAST_BEARD_STYLE = GAME_NAME + "LastBeardStyle";

    public static string GAMECOMPLETE = GAME_NAME + "GameComplete";

    #region tool enum
    /// <summary>
    /// ToolDetails passes the integer values to GameManager and uses the names, via ToString, as
    /// unlock flag keys, so renaming or renumbering a member changes both.
    /// </summary>
    [Serializable]
    public enum Tool
    {
        RAZOR_1 = 0,
        RAZOR_2 = 1,
        RAZOR_3 = 2,
        TRIMMER_1 = 3,
        TRIMMER_2 = 4,
        TRIMMER_3 = 5,
        SCISSOR = 6,
        COMB_1 = 7,
        COMB_2 = 8,
        SHAVING_LOTION = 9,
        SHOWER = 10,
        TOWEL = 11,
        PERFUME = 12,
        NONE = 13,
        SCISSORFORBEARD = 14,
        COLORTOOL = 15,
        HEMOSTATIC_PENCIL = 16,
        FOAM_BRUSH = 17,
    }
    #endregion

    #region droppedcolor
    /// <summary>
    /// Nested loops compare every pair; an element of list1 is added once per match in list2, so
    /// two matching entries in list2 add it twice.
    /// </summary>
    public static List<BeardDetails> FindCommon(List<BeardDetails> list1, List<BeardDetails> list2)
    {
        List<BeardDetails> common = new List<BeardDetails>();  // List to hold result

        for (int i = 0; i < list1.Count; i++)   // Iterate through List1
        {
            for (int j = 0; j < list2.Count; j++)  // If any element of List1 is in List2, add it to result
            {
                if ((list1[i].name == list2[j].name) && (list1[i].type == list2[j].type))
                {
                    common.Add(list1[i]);
                }
            }
        }
        return common;  // Return the result
    }

    public static List<BeardDetails> Difference(List<BeardDetails> list1, List<BeardDetails> list2)
    {
        var common = FindCommon(list1, list2);
        // Copies list1 so the input stays unmodified and its order is kept.
        List<BeardDetails> diff = list1.ToList();  // List to hold result

        // common holds list1's own references, so this drops every element that had a
        // name-and-type match; with an empty list2 the full copy comes back.
        diff.RemoveAll(item => common.Contains(item));

        return diff;  // Return this result
    }
    #endregion

    public static String FREEMODE_RANDOMNUMBER = "FreeMode";
    public static String IsRestartFreeMode = "IsRestartFreeMode";
    public static String FreeMode1stTime = "FreeMode1stTime";
}
