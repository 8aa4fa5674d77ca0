using System.Collections.Generic;
using UnityEngine;

public class CONST
{
    //Sizes in design pixels, RATIO turns them into world units
    public static float RATIO = 1f;
    public static float PLAYER_WIDTH = 120f;
    public static float PLAYER_HEIGHT = 150f;
    public static float CARD_SIZE_WIDTH = 100f;
    public static float CARD_SIZE_HEIGHT = 140f;
    //Table games one can be invited to
    public static List<int> GAME_AVAILABLE = new List<int> { 0, 1, 2, 3, 4, 5, 6, 8, 9 };
    //Chat emos that pulse (1) or swing (2); the others bounce
    public static List<string> CHAT_ANIMATION_1 = new List<string> { "emo1", "emo2", "emo3", "emo4", "emo5" };
    public static List<string> CHAT_ANIMATION_2 = new List<string> { "emo6", "emo7", "emo8", "emo9", "emo10" };

    public static void DeoLog(string message)
    {
        Debug.Log(message);
    }
}
