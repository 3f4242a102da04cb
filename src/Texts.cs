/*
 * Localised UI and level strings, kept in two dictionaries that share the same 34 keys, one in
 * Russian and one in English. GetText reads the system language on each call and uses the Russian
 * table for Russian and the English table for every other language. When the chosen table has no
 * entry, it returns the key itself.
 */
using UnityEngine;
using System.Collections.Generic;


public static class Texts
{
    /// <summary>
    /// Russian strings. Any key added here needs the same key in engDict, because a missing key
    /// falls back to the key name, not to the other table.
    /// </summary>
    static readonly Dictionary<string, string> rusDict = new Dictionary<string, string>
                {
                    {"Menu_NewGame", "Новая игра"},
                    {"Menu_Continue", "Продолжить"},
                    {"Menu_LevelBoard", "Уровни"},
                    {"Menu_BackButton", "Назад"},
                    {"Menu_RateButton", "Оценить игру"},
                    {"Menu_Stars1", "У вас "},
                    {"Menu_Stars2", " звезд из 225."},
                    {"Menu_Stars3", "Ты еще не заработал ни одной звезды."},
                    {"Menu_Stars4", "Ваша эффективность "},

                    {"Game_Target", "Цель: "},
                    {"Game_Best", "Рекорд: "},
                    {"Game_TryCount", "Попытка: "},
                    {"Game_StartIn", "Старт: "},
                    {"Game_Actions", "Действий: "},
                    {"Game_Level", "Уровень: "},

                    {"Debrifieng_Victory", "Победа!"},
                    {"Debrifieng_Defeat", "Поражение! "},
                    {"Debrifieng_TryAgain", "Попробуй еще!"},                  
                    {"Debrifieng_Menu", "Меню"},                  
                    {"Debrifieng_Restart", "Еще раз!"},                  
                    {"Debrifieng_Next", "Дальше"},

                    {"Rate_Headline", "Оцените нас!"},                  
                    {"Rate_Text", "Понравилась игра? Потратьте минутку своего времени и оцените игру на Google Play!"},                  
                    {"Rate_Rate", "Оценить"},                  
                    {"Rate_NotNow", "Не сейчас"},                  
                   
                    {"Level_1.1", "Твоя цель - позволить поезду финишировать за наименьшее количество действий."},
                    {"Level_1.2", "Перемещай участки с деревянной рамкой."},
                    {"Level_1.3", "Торопись! Поезд ждать не будет!"},
                    {"Level_8", "Прежде чем финишировать, ты должен посетить участок с синей рамкой - если такой есть."},                 
                    {"Level_26", "Почему бы тебе не попробовать передвинуть участок рельс прямо с поездом?"},                  
                    {"Level_51", "Смотри - кажется, эти участки можно поворачивать!"}, 
                    {"Level_61", "Осторожно! Поезд стал быстрее, а времени на раздумья - меньше."}, 
                    {"Level_63", "Участок с поездом можно не только двигать, но еще и поворачивать!"}, 
                    {"End", "Поздравляем! Вы прошли игру. Ваша жизнь стала немного короче."}
                };
                                                    
    /// <summary>
    /// English strings, which also serve every non-Russian system language; the keys match rusDict
    /// one to one.
    /// </summary>
    static readonly Dictionary<string, string> engDict = new Dictionary<string, string>
                {
                    {"Menu_NewGame", "New Game"},
                    {"Menu_Continue", "Continue"},
                    {"Menu_LevelBoard", "Levels"},
                    {"Menu_BackButton", "Back"},
                    {"Menu_RateButton", "Rate the Game"},
                    {"Menu_Stars1", "You've earned "},
                    {"Menu_Stars2", " stars out of 225."},
                    {"Menu_Stars3", "You don't have any stars yet"},
                    {"Menu_Stars4", "Your efficiency is "},

                    {"Game_Target", "Target: "},
                    {"Game_Best", "Best: "},
                    {"Game_TryCount", "Try Count: "},
                    {"Game_StartIn", "Starts in: "},
                    {"Game_Actions", "Actions: "},
                    {"Game_Level", "Level: "},

                    {"Debrifieng_Victory", "Victory!"},
                    {"Debrifieng_Defeat", "Defeat! "},
                    {"Debrifieng_TryAgain", "Try Again!"},                  
                    {"Debrifieng_Menu", "Menu"},                  
                    {"Debrifieng_Restart", "Restart"},                  
                    {"Debrifieng_Next", "Next"},

                    {"Rate_Headline", "Rate Us!"},                  
                    {"Rate_Text", "Enjoying our game? Take a minute to leave a rating on Google Play!"},                  
                    {"Rate_Rate", "Rate"},                  
                    {"Rate_NotNow", "Not now"},                  
                   
                    {"Level_1.1", "Your goal is to lead the train to the finish using as few movements as possible."},
                    {"Level_1.2", "Try moving the blocks with a wooden border."},
                    {"Level_1.3", "Hurry up! The train is not going to wait for you!"},
                    {"Level_8", "Before arriving at the finish you have to lead the train through a block with a blue border if there's one!"},            
                    {"Level_26", "Why don't you try to move a block when the train is right on it?"},                  
                    {"Level_51", "Look! It seems that you can rotate some of these blocks."}, 
                    {"Level_61", "Be careful! The train is now faster and you have even less time to think."}, 
                    {"Level_63", "When the train is on a block, not only can you move it but you can also rotate it. Try it!"}, 
                    {"End", "Congratulations! You've completed the game and your life is just a little bit shorter now."}
                };

    /// <summary>
    /// The incoming value of text is never read, because TryGetValue overwrites it, so callers can
    /// pass null. A null key makes the dictionary lookup throw ArgumentNullException.
    /// </summary>
    public static string GetText(string key, string text)    
    {
        // Read on every call, so a change of system language affects later lookups but not strings
        // already stored elsewhere.
        var language = Application.systemLanguage;
        Dictionary<string, string> dict;
        // Russian is the only language with its own table; every other value picks engDict.
        if (language == SystemLanguage.Russian)
            dict = rusDict;
        else
            dict = engDict;
        // TryGetValue sets text to null when the key is absent.
        dict.TryGetValue(key, out text);
        // Missing keys come back unchanged: GetText("Level_2", null) returns the string Level_2.
        if (text == null) return key;
        return text;
    }
}
