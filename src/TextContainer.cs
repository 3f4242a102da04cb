/*
 * Static message lines for the text panel. Most arrays are filled through Texts.GetText once, when
 * the class is first used, so their language is fixed at that moment. text stays null and serves
 * only as GetText's second argument. level6start and gameover hold fixed strings, and levelEnd
 * holds one empty line.
 */
using UnityEngine;



public static class TextContainer  
{
    static string text;
    static public string[] level1start = { Texts.GetText("Level_1.1", text), Texts.GetText("Level_1.2", text), Texts.GetText("Level_1.3", text) };
    static public string[] level8start = { Texts.GetText("Level_8", text) };
    static public string[] level26start = { Texts.GetText("Level_26", text) };
    static public string[] level51start = { Texts.GetText("Level_51", text) };
    static public string[] level61start = { Texts.GetText("Level_61", text) };
    static public string[] level63start = { Texts.GetText("Level_63", text) };


    static public string[] level6start = new string[2] { "Вы очень вовремя! Ваша следующая станция Хрючево, отправляйтесь.",
                                                              "Что? Новичок? В каком смысле, только отогнать состав? Ничего не знаю, мы выбиваемся из графика. Счастливого пути."};

    static public string[] gameover = new string[2] { "Defeat!", "Try again!" };
    static public string[] levelEnd = new string[1] { string.Empty };
    static public string[] End = { Texts.GetText("End", text) };
}
